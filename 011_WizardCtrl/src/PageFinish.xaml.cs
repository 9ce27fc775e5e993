using System.Windows.Controls;

namespace WizardCtrl
{
    /// <summary>
    /// View of the wizard step "Finish"; its controller is WizardPageFinish.
    /// </summary>
    public partial class PageFinish : UserControl
    {
        public PageFinish()
        {
            InitializeComponent();
        }
    }
}
