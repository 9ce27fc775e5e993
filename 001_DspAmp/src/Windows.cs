/*
 * Dialogs the main window closes by name in CloseAllWindows; no line asks more of them than being
 * a window.
 */
using System.Windows;

namespace DspAmp
{
    public class WndDeviceSelect : Window { }
    public class WndAbout : Window { }
    public class WndDiagnostic : Window { }
    public class WndManufacturer : Window { }
    public class WndSettings : Window { }
}
