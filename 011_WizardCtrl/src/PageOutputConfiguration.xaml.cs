using System.Windows.Controls;

namespace WizardCtrl
{
    /// <summary>
    /// View of the wizard step "Output configuration"; its controller is WizardPageOutputConfiguration.
    /// </summary>
    public partial class PageOutputConfiguration : UserControl
    {
        public PageOutputConfiguration()
        {
            InitializeComponent();
        }
    }
}
