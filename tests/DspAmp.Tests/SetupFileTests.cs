using System;
using System.IO;
using System.Linq;
using TelteZo;
using Xunit;

namespace DspAmp.Tests
{
    // P25/P26 through the TelteZo calls the File and Memories menus make (MainWindow.Files.cs).
    public class SetupFileTests : IDisposable
    {
        private readonly string path = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(path);
        }

        static DeviceConfiguration Model3()
        {
            var dc = new DeviceConfiguration();
            dc.DeviceModel = 3;
            dc.SetDeviceOutput(3, 0);
            return dc;
        }

        [Fact]
        public void SavedFileLoadsEqualAndIsCheckedAgainstTheDeviceInUse()
        {
            var dc = Model3();
            dc.SoftwareVersion[0]--;                        // an older loaded file saved again
            dc.ChannelXo[1, 7].LpFr = 12;
            dc.SaveToFile(path);
            var back = DeviceConfiguration.LoadFromFile(path);
            Assert.True(DeviceConfiguration.Equals(dc, back));
            Assert.Equal(0, dc.VerifySetupFile(back, true));  // saved with the running version

            back.SoftwareVersion[0]--;
            Assert.Equal(1, dc.VerifySetupFile(back, true));  // older software: warned, used
            back.DeviceIO.OutChannels[2].Bridged = true;
            Assert.Equal(-2, dc.VerifySetupFile(back, true)); // other output settings: refused
            back.DeviceModel = 1;
            Assert.Equal(-1, dc.VerifySetupFile(back, true)); // other model: refused
            Assert.Equal(1, dc.VerifySetupFile(back, false)); // no device in use: only the version

            File.WriteAllBytes(path, new byte[] { 0, 1, 0, 0, 0, 255 });
            Assert.Null(DeviceConfiguration.LoadFromFile(path)); // not a setup file
        }

        // Preset p as text: levels, crossover, EQ, delays and bass boost.
        static string Preset(DeviceConfiguration dc, int p)
        {
            return string.Join(",", Enumerable.Range(0, 9).Select(j =>
                $"{dc.Level[p, j]} {dc.ChannelXo[p, j].LpFr} {dc.ChannelXo[p, j].HpParams[1]} " +
                $"{dc.ChannelEq[p, j].Filters[2].P1} {dc.ChannelDl[p, j].Delay}")) +
                dc.ChannelBb[p].Filters[0].P1;
        }

        static DeviceConfiguration TwoPresets(int seed)
        {
            var dc = Model3();
            for (int p = 0; p < 2; p++)
                for (int j = 0; j < 9; j++)
                {
                    int v = seed + 10 * p + j;
                    dc.Level[p, j] = v; dc.ChannelXo[p, j].LpFr = v; dc.ChannelXo[p, j].HpParams[1] = (uint)v;
                    dc.ChannelEq[p, j].Filters[2] = new BiquadParams(0, (uint)v, 0, 0);
                    dc.ChannelDl[p, j].Delay = (uint)v;
                    dc.ChannelBb[p].Filters[0] = new BiquadParams(0, (uint)v, 0, 0);
                }
            return dc;
        }

        [Fact]
        public void EachMemoryOperationChangesTheTargetPresetOnly()
        {
            var file = TwoPresets(100);
            foreach (var (src, dst, fromFile) in new[] { (0, 1, false), (1, 0, false), (0, 0, true), (0, 1, true), (1, 0, true), (1, 1, true) })
            {
                var dc = TwoPresets(0);
                var from = fromFile ? file : dc;
                string source = Preset(from, src), kept = Preset(dc, 1 - dst), fileBefore = Preset(file, src);
                if (fromFile) dc.CopyMemoryFromFile(src, dst, file); else dc.CopyMemory(src, dst);
                Assert.Equal(source, Preset(dc, dst));
                Assert.Equal(kept, Preset(dc, 1 - dst));
                Assert.Equal(fileBefore, Preset(file, src));
            }
        }
    }
}
