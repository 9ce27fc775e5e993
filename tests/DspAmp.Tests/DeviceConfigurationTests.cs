using TelteZo;
using Xunit;

namespace DspAmp.Tests
{
    public class DeviceConfigurationTests
    {
        [Fact]
        public void CopyEqualsOriginal()
        {
            var cfg = new DeviceConfiguration();
            cfg.SetDeviceOutput(3, 0);
            Assert.True(DeviceConfiguration.Equals(cfg, DeviceConfiguration.CreateCopyFrom(cfg)));
        }
    }
}
