using System.Windows.Controls;

namespace WizardCtrl
{
    /// <summary>
    /// View of the wizard step "Configuration wizard"; its controller is WizardPageWelcome.
    /// </summary>
    public partial class PageWelcome : UserControl
    {
        public PageWelcome()
        {
            InitializeComponent();
        }
    }
}
