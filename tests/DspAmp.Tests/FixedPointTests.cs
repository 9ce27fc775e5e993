using TelteZo;
using Xunit;

namespace DspAmp.Tests
{
    // L6: Qi.d words as the device takes them (two's complement, d fractional bits).
    public class FixedPointTests
    {
        [Fact]
        public void Words32()
        {
            Assert.Equal(0x40000000u, Utils.Float2UInt_32(1, 31, 0.5f));
            Assert.Equal(0xC0000000u, Utils.Float2UInt_32(1, 31, -0.5f));
            Assert.Equal(536870912u, Utils.Float2UInt_32(3, 29, 1f));            // EQ flat gain word
            Assert.Equal(0xFFFFFFFFu, Utils.Float2UInt_32(0, 32, -1.7f));         // i = 0: plain integer
            Assert.Equal(-0.5f, Utils.UInt2Float_32(1, 31, 0xC0000000u));
            float g = 1.9952623f;
            Assert.Equal(g, Utils.UInt2Float_32(3, 29, Utils.Float2UInt_32(3, 29, g)), 6);
        }

        [Fact]
        public void Words16()
        {
            Assert.Equal((ushort)0x4000, Utils.Float2UInt_16(1, 31, 0.5f));   // upper half of the Q1.31 word
            Assert.Equal((ushort)0xC000, Utils.Float2UInt_16(1, 31, -0.5f));
            Assert.Equal(-0.5f, Utils.UInt2Float_16(1, 31, 0xC000));
            Assert.Equal(0.3f, Utils.UInt2Float_16(1, 31, Utils.Float2UInt_16(1, 31, 0.3f)), 4);
        }
    }
}
