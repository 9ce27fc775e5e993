/*
 * The two synchronize jobs WndProgress runs, outside the window so they can run on any thread:
 * Write sends every setting of a configuration through Message, Read builds a new configuration
 * from what the device answers (its identity from the USBDevice). Both report each of STEPS steps
 * done through the step callback and stop at the first message the device does not answer.
 */
using System;
using TelteZo;
using USBCommLib;

namespace DspAmp
{
    public static class DeviceSync
    {
        private const int N_PRESETS = 2;

        /// <summary>
        /// General, inputs, outputs, one step per preset channel, de-equalizer and presets.
        /// </summary>
        public const int STEPS = 5 + N_PRESETS * IOSettings.NOMAX;

        public static bool Write(DeviceConfiguration dc, Action<int> step)
        {
            int n = 0;
            bool ok = Message.MsgMiscSettings(dc) && Message.MsgOemSettings(dc) && Message.MsgWorkingMode(dc.WorkingMode)
                && Message.MsgSource(dc.Source) && Message.MsgSensitivity(dc.Sensitivity)
                && Message.MsgMasterVolume(dc.MasterVolume) && Message.MsgSubwooferVolume(dc.SubwooferVolume);
            step(++n);
            for (byte i = 0; ok && i < IOSettings.NIMAX; i++)
                ok = Message.MsgConfigIn(i, dc.DeviceIO.InChannels[i], dc.DeviceIO.AuxInputEnable);
            step(++n);
            for (byte i = 0; ok && i < IOSettings.NOMAX; i++)
                ok = Message.MsgConfigOut(i, dc.DeviceIO.OutChannels[i]) && Message.MsgChannelMute(i, dc.Mute[i])
                    && Message.MsgChannelSolo(i, dc.Solo[i]);
            step(++n);
            for (byte p = 0; ok && p < N_PRESETS; p++)
            {
                for (byte ch = 0; ok && ch < IOSettings.NOMAX; ch++)
                {
                    EQSettings eq = dc.ChannelEq[p, ch];
                    ok = Message.MsgChannelLevel(p, ch, dc.Level[p, ch]) && Message.MsgXo(p, ch, dc.ChannelXo[p, ch])
                        && Message.MsgDl(p, ch, dc.ChannelDl[p, ch]) && Message.MsgEq(p, ch, eq.Filters, dc.EqBypass[ch])
                        && Message.MsgEqInfo(p, ch, eq.Pinpoints, eq.EQLinkLR);
                    step(++n);
                }
                ok = ok && Message.MsgDlPosition(p, dc.DelayReferencePosition[p]) && Message.MsgBb(p, dc.ChannelBb[p]);
            }
            for (byte f = 0; ok && f < IOSettings.NFMAX; f++)
                ok = Message.MsgDeeq(f, dc.FrontDeeq[f].Filters);
            step(++n);
            step(++n);
            return ok;
        }

        /// <summary>
        /// Returns the configuration the device holds, or null when it does not answer.
        /// </summary>
        public static DeviceConfiguration Read(USBDevice dev, Action<int> step)
        {
            int n = 0;
            DeviceConfiguration dc = new DeviceConfiguration();
            dc.DeviceModel = (byte)dev.DEVICE_MODEL;
            string[] version = (dev.FirmwareVersion ?? "").Split('.');
            for (int i = 0; i < version.Length && i < dc.FirmwareVersion.Length; i++)
                byte.TryParse(version[i], out dc.FirmwareVersion[i]);

            byte[] sn;
            bool ok = Message.MsgReadSerialNumber(out sn);
            if (ok)
                Array.Copy(sn, dc.SerialNumber, Math.Min(sn.Length, dc.SerialNumber.Length));
            ok = ok && Message.MsgReadMiscSettings(dc) && Message.MsgReadOemSettings(dc)
                && Message.MsgReadWorkingMode(out dc.WorkingMode) && Message.MsgReadSource(out dc.Source)
                && Message.MsgReadSensitivity(dc.Sensitivity)
                && Message.MsgReadMasterVolume(out dc.MasterVolume) && Message.MsgReadSubwooferVolume(out dc.SubwooferVolume);
            step(++n);
            for (byte i = 0; ok && i < IOSettings.NIMAX; i++)
                ok = Message.MsgReadConfigIn(i, dc.DeviceIO.InChannels[i], out dc.DeviceIO.AuxInputEnable);
            step(++n);
            for (byte i = 0; ok && i < IOSettings.NOMAX; i++)
                ok = Message.MsgReadConfigOut(i, dc.DeviceIO.OutChannels[i]) && Message.MsgReadChannelMute(i, out dc.Mute[i])
                    && Message.MsgReadChannelSolo(i, out dc.Solo[i]);
            step(++n);
            for (byte p = 0; ok && p < N_PRESETS; p++)
            {
                for (byte ch = 0; ok && ch < IOSettings.NOMAX; ch++)
                {
                    EQSettings eq = dc.ChannelEq[p, ch];
                    byte bypass = 0;
                    ok = Message.MsgReadChannelLevel(p, ch, out dc.Level[p, ch]) && Message.MsgReadXo(p, ch, dc.ChannelXo[p, ch])
                        && Message.MsgReadDl(p, ch, dc.ChannelDl[p, ch]) && Message.MsgReadEq(p, ch, eq.Filters, out bypass)
                        && Message.MsgReadEqInfo(p, ch, eq.Pinpoints, out eq.EQLinkLR);
                    // The bypass is one per channel, sent with the equalizer of the current preset.
                    if (p == dc.Preset)
                        dc.EqBypass[ch] = bypass;
                    step(++n);
                }
                ok = ok && Message.MsgReadDlPosition(p, out dc.DelayReferencePosition[p]) && Message.MsgReadBb(p, dc.ChannelBb[p]);
            }
            for (byte f = 0; ok && f < IOSettings.NFMAX; f++)
                ok = Message.MsgReadDeeq(f, dc.FrontDeeq[f].Filters);
            step(++n);
            for (byte i = 0; ok && i < HardwarePreset.N_HW_PRESETS; i++)
                ok = Message.MsgReadHwPreset(i, dc.HardwarePresets[i]);
            step(++n);
            return ok ? dc : null;
        }
    }
}
