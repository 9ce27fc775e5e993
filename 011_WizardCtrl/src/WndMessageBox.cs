/*
 * The program's message box: WizardCtrl's WndWizardMessageBox (one, two or three buttons, result
 * 1..3 in MessageBoxResult) plus Persistent, which keeps the box open when CloseAllWindows runs.
 * It stays in the assembly of its base's XAML: WPF loads that XAML only into a type of the same one.
 */
using System.Windows;
using Language;
using WizardCtrl;

namespace DspAmp
{
    public class WndMessageBox : WndWizardMessageBox
    {
        public bool Persistent;

        public WndMessageBox(Window owner, LabelItem header, LabelItem message, LabelItem caption1, WND_MESSAGE_TYPE type, bool persistent)
            : base(owner, header, message, caption1, type)
        {
            Persistent = persistent;
        }

        public WndMessageBox(Window owner, LabelItem header, LabelItem message, LabelItem caption1, LabelItem caption2, WND_MESSAGE_TYPE type, bool persistent)
            : base(owner, header, message, caption1, caption2, type)
        {
            Persistent = persistent;
        }

        public WndMessageBox(Window owner, LabelItem header, LabelItem message, LabelItem caption1, LabelItem caption2, LabelItem caption3, WND_MESSAGE_TYPE type, bool persistent)
            : base(owner, header, message, caption1, caption2, caption3, type)
        {
            Persistent = persistent;
        }
    }
}
