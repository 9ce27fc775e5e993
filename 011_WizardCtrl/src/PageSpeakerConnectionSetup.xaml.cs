using System.Windows.Controls;

namespace WizardCtrl
{
    /// <summary>
    /// View of the wizard step "Speaker connection setup"; its controller is WizardPageSpeakerConnectionSetup.
    /// </summary>
    public partial class PageSpeakerConnectionSetup : UserControl
    {
        public PageSpeakerConnectionSetup()
        {
            InitializeComponent();
        }
    }
}
