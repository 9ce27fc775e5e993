using System;
using System.IO;
using TelteZo;
using Xunit;

namespace DspAmp.Tests
{
    // P25 through the TelteZo calls the File menu makes (MainWindow.Files.cs).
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
    }
}
