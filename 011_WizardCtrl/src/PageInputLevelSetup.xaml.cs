using System.Windows.Controls;

namespace WizardCtrl
{
    /// <summary>
    /// View of the wizard step "Input level setup"; its controller is WizardPageInputLevelSetup.
    /// </summary>
    public partial class PageInputLevelSetup : UserControl
    {
        public PageInputLevelSetup()
        {
            InitializeComponent();
        }
    }
}
