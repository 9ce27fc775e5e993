/*
 * Wraps a drawing board: it copies caller curves into the board's arrays, toggles which curves
 * show, and requests a redraw after each change.
 */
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

        public void SetAnalysisCurve(double[] curve)
        {
            Board.ShowAnalysis = true;
            for (int i = 0; i < DrawingBoard.Npoints; i++)
            {
                // Analysis values are stored negated, so they plot mirrored about zero; the curve
                // needs at least Npoints (61) entries.
                Board.analysis_curve[i] = -curve[i]; 
            }
            Board.DrawControl();
        }

        public void SetSynthesisCurve(double[] curve)
        {
            Board.ShowSynthesis = true;
            Array.Copy(curve, Board.synthesis_curve, DrawingBoard.Npoints);
            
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
