using System.Windows.Controls;

namespace WizardCtrl
{
    /// <summary>
    /// View of the wizard step "Amplifier output setup"; its controller is WizardPageAmplifierOutputSetup.
    /// </summary>
    public partial class PageAmplifierOutputSetup : UserControl
    {
        public PageAmplifierOutputSetup()
        {
            InitializeComponent();
        }
    }
}
