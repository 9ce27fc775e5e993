/*
 * These tests call the wizard's static helpers on DESettings, SpeakerOutConfig and
 * DeviceConfiguration objects without any device. They cover de-equalizer analysis and filter
 * synthesis, applying speaker roles to outputs, input layouts, copying a wizard result into a live
 * configuration, and sensitivity steps from a measured level.
 */
using System;
using System.Linq;
using Defines;
using TelteZo;
using WizardCtrl;
using Xunit;

namespace DspAmp.Tests
{
    public class WizardTests
    {
        [Fact]
        public void DeEqualizerSynthesisCancelsTheHeadUnitEq()
        {
            var de = new DESettings();
            // a head unit boosting 8 dB around 1 kHz (band 34) on a flat track at -20 dBFS
            double[] meter = Enumerable.Range(0, DESettings.DEEQ_METER_LEN).Select(i => -20 + 8 * Math.Exp(-Math.Pow(i - 34, 2) / 8)).ToArray();
            double mean = WizardSetup.AnalyseFront(meter, de);
            Assert.InRange(mean, -20, -19);
            Assert.True(WizardSetup.IsEqualized(de));

            WizardSetup.Synthesize(de);
            double fc, gdb;
            de.GetSynthParams(2, out fc, out gdb);
            Assert.InRange(fc, 950, 1050);
            Assert.InRange(gdb, -8.5, -6.5);
            Assert.Equal(1, de.Filters[0].Type); // shelving stages stay flat
            double before = de.Analysis.Max(Math.Abs);
            // Synthesis is expected to mirror Analysis, so their sum per band must stay under a
            // third of the largest deviation.
            double after = de.Analysis.Select((a, i) => Math.Abs(a + de.Synthesis[i])).Max();
            Assert.True(after < before / 3, "residual " + after + " dB of " + before);

            // a flat response is not equalized and needs no filter
            var flat = new DESettings();
            WizardSetup.AnalyseFront(Enumerable.Repeat(-30.0, DESettings.DEEQ_METER_LEN).ToArray(), flat);
            Assert.False(WizardSetup.IsEqualized(flat));
            WizardSetup.Synthesize(flat);
            Assert.Equal(2147483648u, flat.Filters[2].P2);
            Assert.All(flat.Synthesis, s => Assert.Equal(0, s));
        }

        [Fact]
        public void SpeakerConfigurationIsAppliedToTheOutputs()
        {
            var dc = new DeviceConfiguration();
            dc.SetDeviceOutput(1, 0); // AP4.9bit: outputs 1-4 (two bridgeable pairs) and the sub
            var spk = new SpeakerOutConfig();
            CHANNEL_TYPE[] types = { CHANNEL_TYPE.CH_FL_TW, CHANNEL_TYPE.CH_FR_TW, CHANNEL_TYPE.CH_FL_WF, CHANNEL_TYPE.CH_NC };
            for (int i = 0; i < 4; i++)
            {
                spk.PhysicalIndex[i] = i;
                // Output i gets channel 3 - i, so output 0 carries channel 3.
                spk.ChannelIndex[i] = 3 - i;
                spk.ChannelType[i] = types[i];
                spk.LoudspeakerType[i] = i < 2 ? LOUDSPEAKER_TYPE.LS_TW : LOUDSPEAKER_TYPE.LS_WF;
            }
            spk.IsBridged[2] = true;
            spk.PhysicalIndex[8] = 8;
            spk.ChannelIndex[8] = 4;
            spk.ChannelType[8] = CHANNEL_TYPE.CH_SB;
            spk.ApplyTo(dc);

            var outs = dc.DeviceIO.OutChannels;
            // The sub on physical output 8 keeps channel 4.
            Assert.Equal(new[] { 3, 2, 1, 0, 4 }, new[] { 0, 1, 2, 3, 8 }.Select(i => outs[i].ChannelIndex));
            Assert.Equal((int)CHANNEL_TYPE.CH_FL_TW, outs[0].ChannelType);
            // The links hold output positions, not channel indices. Output 1 is the right tweeter
            // beside output 0, and output 2 holds the left woofer.
            Assert.Equal(1, outs[0].LeftRightChannelIndex);
            Assert.Equal(2, outs[0].LowerBandChannelIndex); // the front left woofer below its tweeter
            Assert.Equal(0, outs[2].HigherBandChannelIndex);
            // IsBridged was set only for output 2, yet both outputs of the pair end up bridged and
            // share one channel type.
            Assert.True(outs[2].Bridged && outs[3].Bridged); // output 4 is driven with output 3
            Assert.Equal(outs[2].ChannelType, outs[3].ChannelType);
            Assert.False(outs[0].Bridged);
            Assert.Equal(0, outs[4].ChannelType); // disabled, untouched
            // Channel 4 maps back to physical output 8, where it was assigned.
            Assert.Equal(8, dc.DeviceIO.GetPhysicalIndex(4));
        }

        [Fact]
        public void InputLayoutAndResultCopy()
        {
            var wiz = new DeviceConfiguration();
            WizardSetup.ApplyInputLayout(wiz, 8, 2, true);
            Assert.Equal(8, WizardSetup.FindInputLayout(wiz.DeviceIO));
            // The layout is written to the top two bits of ExternalAmplifiers.
            Assert.Equal(0x80, wiz.ExternalAmplifiers & 0xC0);
            Assert.True(WizardSetup.FrontPresent(wiz.DeviceIO, 1) && WizardSetup.FrontPresent(wiz.DeviceIO, 8));
            Assert.False(WizardSetup.FrontPresent(wiz.DeviceIO, 5));
            wiz.DeviceIO.AuxInputEnable = true;
            // With the aux input enabled, the inputs no longer match a known layout, so 0 is
            // returned.
            Assert.Equal(0, WizardSetup.FindInputLayout(wiz.DeviceIO));

            // the short path keeps the live inputs, SUB source and de-equalizer
            var live = new DeviceConfiguration { ExternalAmplifiers = 0x40, FlattenerStatus = 1 };
            var deeq = live.FrontDeeq;
            wiz.ExternalAmplifiers = 0x82;
            WizardSetup.CopyResult(wiz, live, false);
            // The live value keeps its top two bits and takes the low six from the wizard: 0x40 |
            // (0x82 & 0x3F) = 0x42.
            Assert.Equal(0x42, live.ExternalAmplifiers);
            Assert.Equal(0, live.DeviceIO.InChannels[0].ChannelType);
            // Outputs are taken by reference, not copied.
            Assert.Same(wiz.DeviceIO.OutChannels, live.DeviceIO.OutChannels);
            // the full path takes them, the de-equalizer only once analysed
            WizardSetup.CopyResult(wiz, live, true);
            Assert.Equal(43, live.DeviceIO.InChannels[0].ChannelType);
            Assert.Equal(1, live.spk_in_enable);
            // The live de-equalizer is kept until the wizard's FlattenerStatus is set to 0.
            Assert.Same(deeq, live.FrontDeeq);
            wiz.FlattenerStatus = 0;
            WizardSetup.CopyResult(wiz, live, true);
            Assert.Same(wiz.FrontDeeq, live.FrontDeeq);
        }

        [Fact]
        public void SensitivityFollowsTheMeasuredLevel()
        {
            InputLevelResult r;
            // A full-scale sine has an RMS of 1/√2, about -3 dBFS, so 10^(-13/20) ≈ 0.224 sits 10
            // dB below it.
            double rms = Math.Pow(10, -13.0 / 20); // 10 dB below a full-scale sine
            Assert.Equal(20, WizardSetup.SensitivityStep(10, rms, false, out r));
            Assert.Equal(InputLevelResult.OK, r);
            Assert.Equal(20, WizardSetup.SensitivityStep(10, rms, true, out r)); // 6 dB more is out of reach
            Assert.Equal(InputLevelResult.LOW, r);
            // A full-scale RMS of 1.0 clips and lowers the step from 10 to 7.
            Assert.Equal(7, WizardSetup.SensitivityStep(10, 1.0, false, out r));
            Assert.Equal(InputLevelResult.CLIP, r);
            Assert.Equal(7, WizardSetup.SensitivityStep(7, 0.0, false, out r)); // silence: unchanged, lamp off
            Assert.Equal(InputLevelResult.LOW, r);
        }
    }
}
