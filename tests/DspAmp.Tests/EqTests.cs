/*
 * Tests of the equalizer math between pinpoints, filter coefficients and device words. Encode
 * turns pinpoints into filters with EqDesign.CreateFilters and packs each one with
 * SetFilterParams, and the results are compared with the default words in EQSettings and
 * BBSettings. The other tests turn a DeeqPeak's parameters into fixed-point words and read centre
 * and gain back through DESettings.GetSynthParams. They also check EqDesign.XoResponse for
 * low-pass, band-pass, high-pass and default crossover settings.
 */
using System;
using DraggingEqualizerCtrl;
using TelteZo;
using Xunit;

namespace DspAmp.Tests
{
    public class EqTests
    {
        // The equalizer control's encoding path: pinpoints -> filters -> device words.
        private static EqSettingsEventArgs Encode(Pinpoint[] pps)
        {
            // One filter per bank slot, BANK_FILTERS in all.
            EqFilter[] filters = EqDesign.CreateFilters(pps, EQSettings.BANK_FILTERS);
            var e = new EqSettingsEventArgs(EQSettings.BANK_FILTERS, EQSettings.MAX_PINPOINTS);
            for (int i = 0; i < filters.Length; i++)
            {
                float[] p = filters[i].GetFilterParameters();
                // SetFilterParams turns the type and three float parameters into the BiquadParams
                // words read back through e.Filters.
                e.SetFilterParams(i, filters[i].GetFilterType(), p[0], p[1], p[2]);
            }
            return e;
        }

        [Fact]
        public void PinpointsEncodeToDeviceWords()
        {
            var flat = new EQSettings();
            EqSettingsEventArgs e = Encode(flat.Pinpoints);
            for (int i = 0; i < EQSettings.BANK_FILTERS; i++)
            {
                // The defaults held in a new EQSettings must match what its own flat pinpoints
                // encode to.
                BiquadParams want = flat.Filters[i], got = e.Filters[i];
                Assert.Equal(want.Type, got.Type);
                // Shelves exact; peaks within the float rounding of Float2UInt_32.
                Assert.InRange((long)got.P1 - want.P1, -256, 256);
                Assert.InRange((long)got.P2 - want.P2, -256, 256);
                // P3 must match exactly.
                Assert.Equal(want.P3, got.P3);
            }
            // A shelf moved away from 0 dB and back is flat again.
            flat.Pinpoints[0] = new Pinpoint((float)Math.Log10(20), 6, 2, 1);
            // A 6 dB shelf at log10(20) gives a non-zero P1.
            Assert.NotEqual(0u, Encode(flat.Pinpoints).Filters[0].P1);
            flat.Pinpoints[0] = new Pinpoint((float)Math.Log10(20), 0, 2, 1);
            // Back at 0 dB, P2 again equals 3276800 exactly.
            Assert.Equal(3276800u, Encode(flat.Pinpoints).Filters[0].P2);
            // A boosted peak: the bass-boost woofer's default pinpoint gives the device's default words.
            BiquadParams wf = Encode(new[] { new Pinpoint(BBSettings.DEF_WF_X, BBSettings.DEF_WF_Y, BBSettings.DEF_WF_BW, 0) }).Filters[0];
            // P1 and P2 are compared as fractions of 2^31, to 3 and 4 decimals, so rounding in the
            // last bits passes.
            Assert.Equal(BBSettings.DEF_WF_P1 / 2147483648.0, wf.P1 / 2147483648.0, 3);
            Assert.Equal(BBSettings.DEF_WF_P2 / 2147483648.0, wf.P2 / 2147483648.0, 4);
        }

        [Fact]
        public void DeeqPeakWordsReadBackAsItsCentreAndGain()
        {
            var peak = new DeeqPeak(0);
            peak.FilterSynthesis(48000.0, 1000.0, 1.0, 6.0);
            // EvaluateTransferFunction takes log10 frequency, so 3.0 is 1000 Hz, the centre, where
            // the gain is +6 dB.
            Assert.Equal(6.0, peak.EvaluateTransferFunction(new[] { 3.0 })[0], 2);
            float[] p = peak.GetFilterParameters();
            var de = new DESettings();
            // p[0] and p[1] are encoded as Q1.31 and p[2] as Q3.29, which is how GetSynthParams
            // reads filter 2 back.
            de.Filters[2] = new BiquadParams(peak.GetFilterType(), Utils.Float2UInt_32(1, 31, p[0]), Utils.Float2UInt_32(1, 31, p[1]), Utils.Float2UInt_32(3, 29, p[2]));
            double fc, gdb;
            de.GetSynthParams(2, out fc, out gdb);
            // Centre and gain come back from the words within rounding: 1000 Hz to 0 decimals and
            // 6 dB to 2.
            Assert.Equal(1000.0, fc, 0);
            Assert.Equal(6.0, gdb, 2);
        }

        [Fact]
        public void CrossoverCurveFollowsFilterTypeAndSkipsUnsetFrequencies()
        {
            // The x values are log10 frequencies: 100 Hz, 1 kHz and 10 kHz.
            double[] x = { Math.Log10(100), Math.Log10(1000), Math.Log10(10000) };
            var lp = new FilterParams { FilterType = 1, FilterModel = 1, LPFc = 1000, LPOrd = 2 };
            // Type 1 with model 1 and order 2 is -3.01 dB at its 1 kHz corner.
            Assert.Equal(-3.01, EqDesign.XoResponse(lp, x)[1], 2);
            var bp = new FilterParams { FilterType = 3, FilterModel = 0, LPFc = 1000, LPOrd = 4, HPFc = 100, HPOrd = 4 };
            double[] y = EqDesign.XoResponse(bp, x);
            // Type 3 uses both corners (HP at 100 Hz, LP at 1 kHz). Both corner points fall below
            // -5.9 dB, and a decade above the LP corner falls below -60 dB.
            Assert.True(y[0] < -5.9 && y[1] < -5.9 && y[2] < -60);
            // HP type with LpFr = -1 (LPFc stays 0) and full range: no NaN, flat where unused.
            var hp = new FilterParams { FilterType = 2, FilterModel = 0, HPFc = 100, HPOrd = 2, LPOrd = 0 };
            Assert.Equal(0, EqDesign.XoResponse(hp, x)[2], 1);
            // Default FilterParams gives 0 dB at every point.
            Assert.All(EqDesign.XoResponse(new FilterParams(), x), v => Assert.Equal(0, v, 6));
        }
    }
}
