using System.Windows.Controls;

namespace WizardCtrl
{
    /// <summary>
    /// View of the wizard step "De-equalization"; its controller is WizardPageDeEqualizationAnalysis.
    /// </summary>
    public partial class PageDeEqualizationAnalysis : UserControl
    {
        public PageDeEqualizationAnalysis()
        {
            InitializeComponent();
        }
    }
}
