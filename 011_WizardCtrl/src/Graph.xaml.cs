using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WizardCtrl
{
    public partial class Graph : UserControl
    {

        public Graph()
        {
            InitializeComponent();

        }

        public void SetAnalysisCurve(double[] array)
        {
            Board.ShowAnalysis = true;
            for (int i = 0; i < DrawingBoard.Npoints; i++)
            {
                Board.analysis_curve[i] = -array[i]; 
            }
            Board.DrawControl();
        }

        public void SetSynthesisCurve(double[] array)
        {
            Board.ShowSynthesis = true;
            Array.Copy(array, Board.synthesis_curve, DrawingBoard.Npoints);
            
            Board.DrawControl();
        }
        public void HideCurve()
        {
            Board.ShowAnalysis = false;
            Board.ShowSynthesis = false;
            Board.DrawControl();
        }
    }
}
