/*
 * Unit tests for DeviceConfiguration that need no device. They cover the output layout per model
 * and extension code, left/right and bridge lookups, copying and equality, copying presets between
 * slots and from a loaded file, resetting a preset, and loading serialized data that lacks later
 * fields. Most tests start from Model3(), so their expected indexes assume that layout and its
 * type codes. The first index of ChannelXo, ChannelEq, ChannelDl and Level, and the only index of
 * ChannelBb, is the preset.
 */
using System.Linq;
using System.Runtime.Serialization;
using TelteZo;
using Xunit;

namespace DspAmp.Tests
{
    public class DeviceConfigurationTests
    {
        // Model 3 with the output codes MainWindow's offline configuration writes.
        static DeviceConfiguration Model3()
        {
            var dc = new DeviceConfiguration();
            dc.SetDeviceOutput(3, 0);
            // Nine type codes, one per output slot, with slot 8 left at 0.
            int[] types = { 0x2B, 0x33, 0x29, 0x31, 0x2C, 0x34, 0x48, 0x50, 0 };
            // SetDeviceOutput builds OutChannels first, so the codes are set after it.
            for (int i = 0; i < 9; i++) dc.DeviceIO.OutChannels[i].ChannelType = types[i];
            return dc;
        }

        // L1: one row per SetIOConfig branch: logical index per slot, enabled slots, sub External.
        [Theory]
        [InlineData(3, 0, "0,1,2,3,4,5,6,7,8", 9, 0)]
        [InlineData(1, 0, "0,1,2,3,-1,-1,-1,-1,4", 5, 0)]
        [InlineData(1, 3, "0,1,2,3,4,5,6,7,8", 9, 1)]
        [InlineData(2, 2, "0,1,2,3,5,6,7,8,4", 9, 0)]
        public void SetDeviceOutput_LaysOutModel(byte model, byte ext, string index, int enabled, int subExt)
        {
            var dc = Model3();           // a model-3 layout first: the next call must overwrite it
            dc.SetDeviceOutput(model, ext);
            var o = dc.DeviceIO.OutChannels;
            // ChannelIndex of all nine slots, joined with commas. A -1 marks a slot with no
            // logical channel: model 1 with extension 0 leaves slots 4..7 at -1 and maps slot 8 to
            // 4.
            Assert.Equal(index, string.Join(",", o.Select(c => c.ChannelIndex)));
            // Only slots with an index count as enabled, so 5 for the model-1/ext-0 row and 9
            // elsewhere.
            Assert.Equal(enabled, o.Count(c => c.Enabled));
            // External on slot 8 is 1 only for model 1 with extension code 3.
            Assert.Equal(subExt, o[8].External);
            Assert.True(o[8].SubOnly);
        }

        // L2
        [Fact]
        public void ChannelTopology()
        {
            var dc = Model3();
            // Get_LR_ChannelIndex returns the other side of a left/right pair: 0 and 1 pair, 4
            // pairs with 5, and 7 pairs with 6.
            Assert.Equal(new[] { 1, 0, 5, 6 }, new[] { 0, 1, 4, 7 }.Select(dc.Get_LR_ChannelIndex));
            Assert.Equal(-1, dc.Get_LR_ChannelIndex(8));                        // mono
            // Bridged pairs: 2+3 (MD), 4+5 (left WF), 6+7 (right WF); secondaries have CanBridge -1.
            var o = dc.DeviceIO.OutChannels;
            int[] types = { 0x29, 0x29, 0x2C, 0x2C, 0x34, 0x34 };
            // Slots 2..7 are flagged bridged, and each pair gets equal type codes.
            for (int i = 2; i < 8; i++) { o[i].Bridged = true; o[i].ChannelType = types[i - 2]; }
            Assert.Equal(new[] { 4, 2, 0 }, dc.Get_Front_ChannelsIndexes(0));  // WF, MD, TW; 3 skipped
            // Once bridged, secondaries 6 and 7 report the primaries 4 and 5 instead of each
            // other.
            Assert.Equal(new[] { 4, 5 }, new[] { 6, 7 }.Select(dc.Get_LR_ChannelIndex));
            dc.SetDeviceOutput(2, 2);
            // In the model-2/ext-2 layout, slot 8 holds logical 4 and slot 4 holds logical 5, so
            // GetPhysicalIndex maps 4 to 8 and 5 to 4. Logical 9 has no slot and gives -1.
            Assert.Equal(new[] { 8, 4, -1 }, new[] { 4, 5, 9 }.Select(dc.DeviceIO.GetPhysicalIndex));
        }

        // L3
        [Fact]
        public void CopyEqualsUntilChanged()
        {
            var dc = Model3();
            var copy = DeviceConfiguration.CreateCopyFrom(dc);
            Assert.True(DeviceConfiguration.Equals(dc, copy));
            // Changing one EQ word in the copy makes Equals false and leaves the source's word
            // unchanged, so the copy does not share the EQ filters.
            copy.ChannelEq[1, 3].Filters[4].P1++;
            Assert.False(DeviceConfiguration.Equals(dc, copy));
            Assert.NotEqual(copy.ChannelEq[1, 3].Filters[4].P1, dc.ChannelEq[1, 3].Filters[4].P1);
        }

        // L4/P26: copy A->B, and B from a loaded file after the compatibility check; the other
        // preset is kept.
        [Fact]
        public void CopyMemory()
        {
            var dc = Model3();
            dc.ChannelXo[0, 2].LpFr = 23; dc.Level[0, 2] = 0.5f; dc.ChannelDl[0, 2].Delay = 7;
            dc.ChannelEq[0, 2].Filters[2] = new BiquadParams(0, 5, 0, 0); dc.ChannelBb[0].Filters[0] = new BiquadParams(0, 6, 0, 0);
            // CopyMemory(source, target) copies crossover, level, delay, EQ and bass-boost from
            // preset 0 into preset 1.
            dc.CopyMemory(0, 1);
            Assert.Equal(23, dc.ChannelXo[1, 2].LpFr);
            Assert.Equal(0.5f, dc.Level[1, 2]);
            Assert.Equal(7u, dc.ChannelDl[1, 2].Delay);
            Assert.Equal(new[] { 5u, 6u }, new[] { dc.ChannelEq[1, 2].Filters[2].P1, dc.ChannelBb[1].Filters[0].P1 });
            dc.ChannelXo[0, 2].LpParams[0] = 1;                                 // deep copy
            Assert.Equal(0u, dc.ChannelXo[1, 2].LpParams[0]);
            dc.CopyMemory(0, 2);                                                 // no preset 2: ignored

            var file = Model3();
            file.ChannelXo[1, 5].HpSl = 3; file.ChannelBb[1].Filters[1] = new BiquadParams(0, 0, 9, 0);
            // A file with the same Model3 layout passes the compatibility check.
            Assert.True(dc.VerifyDeviceConfigurationCompatibility(file));
            // CopyMemoryFromFile(1, 0, file) takes the file's preset 1 into this object's preset
            // 0, as the asserts on ChannelXo[0, 5] and ChannelBb[0] show.
            dc.CopyMemoryFromFile(1, 0, file);
            Assert.Equal(3, dc.ChannelXo[0, 5].HpSl);
            Assert.Equal(9u, dc.ChannelBb[0].Filters[1].P2);
            Assert.Equal(23, dc.ChannelXo[1, 2].LpFr);                           // preset 1 kept
            // A bridge flag on an output that is enabled in the file but not bridged here makes
            // the file incompatible.
            file.DeviceIO.OutChannels[4].Bridged = true;
            Assert.False(dc.VerifyDeviceConfigurationCompatibility(file));
            file.DeviceIO.OutChannels[4].Enabled = false;                        // unused there: accepted
            Assert.True(dc.VerifyDeviceConfigurationCompatibility(file));
        }

        [Fact]
        public void ResetCurrentPresetAndDelays()
        {
            var dc = Model3();
            // Preset 1 is current, so ResetCurrentPreset must change only preset 1.
            dc.Preset = 1; dc.WorkingMode = 0;
            dc.ChannelDl[1, 0].AbsoluteDelay = 9; dc.ChannelDl[0, 0].AbsoluteDelay = 9;
            dc.ChannelEq[1, 0].Filters[3].P1 = 5;
            var rf = new int[9, 6]; var lp = new float[9, 6]; var hp = new float[9, 6];
            // As the asserts trace, rf[0, 2] becomes channel 0's LpFr (40), and lp[0, k] becomes
            // LpParams[k]. For example, 0.5 becomes the Q1.31 word 0x40000000.
            rf[0, 2] = 40; lp[0, 0] = 0.5f; lp[0, 2] = -1f;
            dc.ResetCurrentPreset(rf, lp, hp);
            Assert.Equal(40, dc.ChannelXo[1, 0].LpFr);
            Assert.Equal(new uint[] { 0x40000000, 0, 0xFFFFFFFF }, dc.ChannelXo[1, 0].LpParams.Take(3));
            // After the reset, channel 0 is linked (1) and the sub channel 8 is unlinked (-1), for
            // both EQ and crossover.
            Assert.Equal(new[] { 1, -1 }, new[] { 0, 8 }.Select(i => dc.ChannelEq[1, i].EQLinkLR));
            Assert.Equal(new[] { 1, -1 }, new[] { 0, 8 }.Select(i => dc.ChannelXo[1, i].XOLinkLR));
            Assert.Equal(1957634339u, dc.ChannelEq[1, 0].Filters[3].P1);         // flat again
            Assert.Equal(0, dc.ChannelDl[1, 0].AbsoluteDelay);
            Assert.Equal(9, dc.ChannelDl[0, 0].AbsoluteDelay);                  // other preset kept
            // ResetDelays(0) clears the preset that ResetCurrentPreset left alone.
            dc.ResetDelays(0);
            Assert.Equal(0, dc.ChannelDl[0, 0].AbsoluteDelay);
        }

        // A file from an older version lacks the later fields: it still loads, with their defaults.
        [Fact]
        public void OlderSetupFileGetsDefaults()
        {
            var conv = new FormatterConverter();
            var full = new SerializationInfo(typeof(DeviceConfiguration), conv);
            var old = new SerializationInfo(typeof(DeviceConfiguration), conv);
            // GetObjectData fills full. The loop copies every entry except the four later names
            // into old, so the serialization constructor has to supply those members itself.
            Model3().GetObjectData(full, default);
            string[] later = { "master_priority", "preferential_presets", "LimiterBassboostStatus", "ChannelBb" };
            foreach (SerializationEntry e in full)
                if (!later.Contains(e.Name)) old.AddValue(e.Name, e.Value, e.ObjectType);
            var back = new DeviceConfiguration(old, default);
            // The defaults are three 0xFF bytes for preferential_presets and two bass-boost
            // entries, one per preset.
            Assert.Equal(new byte[] { 0xFF, 0xFF, 0xFF }, back.preferential_presets);
            Assert.Equal(2, back.ChannelBb.Length);
        }
    }
}
