/*
 * Device jobs of the main window: DeviceWrite and DeviceRead run
 * a WndProgress job, the status-bar button opens WndSensitivity, and CloseAllWindows closes the
 * open dialogs before a job.
 */
using System.Windows;
using WizardCtrl;

namespace DspAmp
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Writes device_config to the device through a modal progress window, then restores the
        /// idle status.
        /// </summary>
        private void DeviceWrite()
        {
            // Other dialogs are closed first, so none of them stays open while the job runs.
            CloseAllWindows();

            WndProgress win = new WndProgress(JOBTYPE.JOB_WRITE_DEVICE, usbdev, device_config, langpack);
            win.Owner = this;

            // Pinging is stopped for the whole job and restarted after both outcomes; the status
            // label and cursor are also reset on both paths.
            StopPing();
            SetBusyStatus(true, langpack.GetItem("08", "1008"));
            // Only a false dialog result counts as a failed write. A successful write leaves
            // read_device_config unchanged, so OnExit still compares against the last read.
            if (win.ShowDialog() == false)
            {
                WndMessageBox box = new WndMessageBox(this,
                    langpack.GetItem("08", "03"),
                    langpack.GetItem("08", "0306"),
                    langpack.GetItem("99", "9901"),
                    WND_MESSAGE_TYPE.WND_MESSAGE_ERROR, false);
                box.ShowDialog();
            }
            else
            {
                // device successfully written
            }
            SetBusyStatus(false, langpack.GetItem("08", "1001"));
            StartPing();
        }
        /// <summary>
        /// Reads the configuration from the device through the progress window; null is passed
        /// instead of a configuration because the job produces one.
        /// </summary>
        private void DeviceRead()
        {
            CloseAllWindows();

            WndProgress win = new WndProgress(JOBTYPE.JOB_READ_DEVICE, usbdev, null, langpack);
            win.Owner = this;

            StopPing();

            SetBusyStatus(true, langpack.GetItem("08", "1009"));

            if (win.ShowDialog() == false)
            {
                WndMessageBox box = new WndMessageBox(this,
                    langpack.GetItem("08", "03"),
                    langpack.GetItem("08", "0307"),
                    langpack.GetItem("99", "9901"),
                    WND_MESSAGE_TYPE.WND_MESSAGE_ERROR, false);
                box.ShowDialog();
            }
            else
            {
                // Both fields change only on success; a failed read keeps the previous
                // device_config and its snapshot.
                device_config = win.GetDeviceConfiguration(); // get configuration from read job
                // The snapshot made here is the baseline that OnExit compares the live
                // configuration against.
                read_device_config = TelteZo.DeviceConfiguration.CreateCopyFrom(device_config);
                ShowConfiguration();
            }

            SetBusyStatus(false, langpack.GetItem("08", "1001"));
            StartPing();
        }
        /// <summary>
        /// Settings > Configuration wizard: on Finish the wizard's result is already in
        /// device_config; the panels show it and a connected device is then written with it.
        /// </summary>
        private void SettingsMenu_ConfigurationWizardItem_Click(object sender, RoutedEventArgs e)
        {
            CloseAllWindows();
            WndWizard win = new WndWizard(usbdev, device_config, langpack);
            win.Owner = this;
            SetBusyStatus(true, langpack.GetItem("08", "1005"));
            bool finished = win.ShowDialog() == true;
            SetBusyStatus(false, langpack.GetItem("08", "1001"));
            if (finished)
                ShowConfiguration();
            if (finished && usbdev.IsDeviceAttached)
                DeviceWrite();
        }
        /// <summary>
        /// Opens the sensitivity window modally with the current usbdev, device_config and
        /// langpack; nothing follows after it closes, whatever its result.
        /// </summary>
        private void MainStatusBar_InputLevelFineSettings_Click(object sender, RoutedEventArgs e)
        {
            WndSensitivity win = new WndSensitivity(usbdev, device_config, langpack, true);
            win.Owner = this;

            win.ShowDialog();
        }
        /// <summary>
        /// Closes every open dialog whose type name is listed, setting DialogResult to false first
        /// so a modal caller gets a cancelled result. Matching uses the short type Name string, so
        /// a window class missing from this list stays open.
        /// </summary>
        private void CloseAllWindows()
        {
            foreach (Window item in Application.Current.Windows) // close all open windows
            {
                switch (item.GetType().Name)
                {
                    case "WndDeviceSelect":
                        (item as WndDeviceSelect).DialogResult = false;
                        item.Close();
                        break;
                    case "WndWizard":
                        (item as WndWizard).DialogResult = false;
                        item.Close();
                        break;
                    case "WndAbout":
                        (item as WndAbout).DialogResult = false;
                        item.Close();
                        break;
                    case "WndDiagnostic":
                        (item as WndDiagnostic).DialogResult = false;
                        item.Close();
                        break;
                    case "WndLiveMonitor":
                        (item as WndLiveMonitor).DialogResult = false;
                        item.Close();
                        break;
                    case "WndManufacturer":
                        (item as WndManufacturer).DialogResult = false;
                        item.Close();
                        break;
                    case "WndOptions":
                        (item as WndOptions).DialogResult = false;
                        item.Close();
                        break;
                    case "WndSensitivity":
                        (item as WndSensitivity).DialogResult = false;
                        item.Close();
                        break;
                    case "WndInputConfiguration":
                        (item as WndInputConfiguration).DialogResult = false;
                        item.Close();
                        break;
                    case "WndSettings":
                        (item as WndSettings).DialogResult = false;
                        item.Close();
                        break;
                    // Message boxes marked Persistent stay open; all others are closed like the
                    // dialogs above.
                    case "WndMessageBox":
                        if ((item as WndMessageBox).Persistent == false)
                        {
                            (item as WndMessageBox).DialogResult = false;
                            item.Close();
                        }
                        break;
                    // Windows of any other type, including this main window, are left open.
                    default:
                        break;
                }
            }
        }
    }
}
