/*
 * Integration tests that run DeviceSync and Message against StubAmplifier, which keeps what is
 * written and hands it back to reads. Each test gives the stub its status packet through Next,
 * calls Message.Init on its device, and reads the identity with DeviceSync.Read. It then writes a
 * configuration built by Changed and compares a fresh Read through DeviceConfiguration.Equals. The
 * collection attribute puts these tests in the UsbDevice xUnit collection with MessageTests, so
 * they run one at a time, not in parallel.
 */
using TelteZo;
using Xunit;

namespace DspAmp.Tests
{
    /// <summary>The synchronize, preset and sensitivity jobs (DeviceSync, Message) against the
    /// amplifier's stand-in.</summary>
    [Collection("UsbDevice")]
    public class DeviceJobsTests
    {
        /// <summary>A configuration unlike the defaults, with the device's own identity.</summary>
        private static DeviceConfiguration Changed(DeviceConfiguration identity, byte sensitivity)
        {
            // This starts from defaults with the model-3 layout and then copies model, firmware
            // and serial from the device that was read.
            var dc = new DeviceConfiguration();
            dc.SetDeviceOutput(3, 0);
            dc.DeviceModel = identity.DeviceModel;
            dc.FirmwareVersion = identity.FirmwareVersion;
            dc.SerialNumber = identity.SerialNumber;
            dc.WorkingMode = 0;
            // The sensitivity argument lets two calls give configurations that differ: 3 for the
            // saved one and 17 for the overwrite.
            dc.Sensitivity[0] = sensitivity;
            dc.Sensitivity[2] = 0;
            dc.Level[1, 3] = 0.5f;
            dc.ChannelXo[1, 4].LpFr = 12;
            dc.ChannelXo[1, 4].HpParams[5] = 123456789;
            dc.ChannelEq[0, 2].Filters[5] = new BiquadParams(1, 11, 22, 33);
            dc.ChannelEq[1, 8].Pinpoints[3] = new Pinpoint(2.5f, -3f, 4, 1);
            dc.ChannelEq[1, 8].EQLinkLR = -1;
            dc.ChannelDl[0, 6] = new DLSettings(120, -4, 3, 77);
            dc.ChannelBb[1].Filters[1].P2 = 99;
            dc.FrontDeeq[7].Filters[3] = new BiquadParams(0, 1, 2, 3);
            dc.DelayReferencePosition[1] = 2;
            dc.DeviceIO.AuxInputEnable = true;
            dc.preferential_presets[1] = 4;
            dc.curr_average_time = 1500;
            dc.FlattenerStatus = 1;
            dc.MasterVolume = 0.25f;
            dc.SubwooferVolume = 0.5f;
            // Mute, Solo, EqBypass and the two volumes are set too. Equals leaves them out, so the
            // first test compares them one by one.
            dc.Mute[4] = 1;
            dc.Solo[8] = 1;
            dc.EqBypass[2] = 1;
            dc.EqBypass[5] = 1;
            return dc;
        }

        [Fact]
        public void WrittenConfigurationReadsBackEqual()
        {
            using (var amp = new StubAmplifier(1))
            {
                // The status packet is handed to Next before Message.Init, the order both tests
                // keep.
                amp.Next(amp.Status);
                Message.Init(amp.Dev);
                var dc = Changed(DeviceSync.Read(amp.Dev, s => { }), 3);
                int steps = 0;
                // The callback receives progress steps. The last value seen must equal
                // DeviceSync.STEPS, for Write here and for Read below.
                Assert.True(DeviceSync.Write(dc, s => steps = s));
                Assert.Equal(DeviceSync.STEPS, steps);
                Assert.True(DeviceConfiguration.Equals(dc, DeviceSync.Read(amp.Dev, s => steps = s)));
                Assert.Equal(DeviceSync.STEPS, steps);

                // Sensitivity window: one input changed, the six sent; working mode expert, then
                // standard (0) again; equalizer panel: channel 2's bypass off in the current preset.
                dc.Sensitivity[5] = 0;
                Assert.True(Message.MsgSensitivity(dc.Sensitivity));
                Assert.True(Message.MsgWorkingMode(1));
                Assert.True(Message.MsgWorkingMode(0));
                dc.EqBypass[2] = 0;
                // The arguments are preset, channel, that channel's filters and the bypass flag,
                // now 0 for channel 2.
                Assert.True(Message.MsgEq(dc.Preset, 2, dc.ChannelEq[dc.Preset, 2].Filters, 0));
                var read = DeviceSync.Read(amp.Dev, s => { });
                // The read-back must still equal dc, so each single message changed the device the
                // same way the edits changed dc.
                Assert.True(DeviceConfiguration.Equals(dc, read));
                // Fields the setup file (and so Equals) leaves out.
                Assert.Equal(new[] { dc.MasterVolume, dc.SubwooferVolume }, new[] { read.MasterVolume, read.SubwooferVolume });
                Assert.Equal(dc.Mute, read.Mute);
                Assert.Equal(dc.Solo, read.Solo);
                Assert.Equal(dc.EqBypass, read.EqBypass);
            }
        }

        [Fact]
        public void PresetLoadBringsBackTheSavedConfiguration()
        {
            using (var amp = new StubAmplifier(1))
            {
                amp.Next(amp.Status);
                Message.Init(amp.Dev);
                var identity = DeviceSync.Read(amp.Dev, s => { });
                var saved = Changed(identity, 3);
                Assert.True(DeviceSync.Write(saved, s => { }));
                // A raw packet is written outside Message: opcode byte 0xD7, slot 4, then the name
                // bytes. Its reply is read so the exchange completes.
                amp.Dev.WR_PACKET = new byte[64];                                   // the device saves preset 5
                new byte[] { 0xD7, 4, (byte)'C', (byte)'i', (byte)'t', (byte)'y' }.CopyTo(amp.Dev.WR_PACKET, 0);
                amp.Dev.WriteRequest(true);
                amp.Dev.ReadRequest(true);
                // A second configuration replaces the live one, so only a working preset load can
                // bring back saved.
                Assert.True(DeviceSync.Write(Changed(identity, 17), s => { }));

                // Loading hardware slot 4 must restore the configuration written before the save,
                // not the later one.
                Assert.True(Message.MsgLoadHwPreset(4));
                var read = DeviceSync.Read(amp.Dev, s => { });
                Assert.True(DeviceConfiguration.Equals(saved, read));
                Assert.Equal("City", read.HardwarePresets[4].PresetName);
                // Slot 5 was never saved and reads back with PresetIndex -1.
                Assert.Equal(-1, read.HardwarePresets[5].PresetIndex);
            }
        }
    }
}
