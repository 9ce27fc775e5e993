/*
 * Tests Message's packet encoding and decoding against libusbdevice.so, which stores written
 * settings by opcode and index bytes. Each test gets a new USBDevice: the constructor plugs it
 * with usbdevice_plug(1), initialises it and hands it to Message.Init, and Dispose releases it.
 * Writes are checked by Received, which asks the library for the stored packet and compares it
 * byte for byte with one built by Packet. Reads are checked by setting the reply with
 * usbdevice_measure and comparing what Message decodes. The last test unplugs the device and
 * expects failures.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Defines;
using TelteZo;
using USBCommLib;
using Xunit;

namespace DspAmp.Tests
{
    /// <summary>Message against the amplifier's stand-in (stubs/usbdevice), which stores each
    /// setting written under its opcode and index bytes and hands it back to a read request.</summary>
    [Collection("UsbDevice")]
    public class MessageTests : IDisposable
    {
        /// <summary>
        /// Mode 1 plugs the device in; the last test passes 0 to unplug it.
        /// </summary>
        [DllImport("libusbdevice.so")] private static extern void usbdevice_plug(int mode);
        /// <summary>
        /// Sets the packet the next read hands back.
        /// </summary>
        [DllImport("libusbdevice.so")] private static extern void usbdevice_measure(byte[] packet);

        private readonly USBDevice dev = new USBDevice();

        public MessageTests()
        {
            usbdevice_plug(1);
            dev.Init(IntPtr.Zero);
            Message.Init(dev);
        }

        public void Dispose()
        {
            dev.Final();
            dev.Dispose();
        }

        /// <summary>The packet the stand-in holds for this opcode and index bytes.</summary>
        private byte[] Received(OPCODES op, params byte[] key)
        {
            // The request carries the opcode and key bytes, zero padding and 0xFF in the last
            // byte. The reply is copied out of RD_PACKET.
            dev.WR_PACKET = Packet(op, key);
            dev.WR_PACKET[63] = 0xFF;
            dev.WriteRequest(true);
            dev.ReadRequest(true);
            return dev.RD_PACKET.ToArray();
        }

        private static byte[] Packet(OPCODES op, params object[] parts)
        {
            // Byte arrays are appended as they are, and any other part goes through
            // Convert.ToByte. Convert.ToByte throws outside 0..255, so -1 fields are written as
            // 0xFF.
            var bytes = new[] { (byte)op }.Concat(parts.SelectMany(p => p is byte[] ? (byte[])p : new[] { Convert.ToByte(p) }));
            // The packet is zero-padded to 64 bytes, so the content must not exceed 64 bytes.
            return bytes.Concat(new byte[64 - bytes.Count()]).ToArray();
        }

        /// <summary>
        /// BitConverter uses the host's byte order, the same as the library's stored words.
        /// </summary>
        private static byte[] F(float f) { return BitConverter.GetBytes(f); }
        private static byte[] U(uint u) { return BitConverter.GetBytes(u); }

        [Fact]
        public void WritesArriveAsTheirPackets()
        {
            Assert.True(Message.MsgChannelMute(2, 1));
            Assert.Equal(Packet(OPCODES.MSG_CHANNEL_MUTE, 2, 1), Received(OPCODES.MSG_CHANNEL_MUTE, 2));
            Assert.True(Message.MsgChannelSolo(3, 1));
            Assert.Equal(Packet(OPCODES.MSG_CHANNEL_SOLO, 3, 1), Received(OPCODES.MSG_CHANNEL_SOLO, 3));
            Assert.True(Message.MsgChannelLevel(1, 4, 0.5f));
            Assert.Equal(Packet(OPCODES.MSG_CHANNEL_LEVEL, 1, 4, F(0.5f)), Received(OPCODES.MSG_CHANNEL_LEVEL, 1, 4));
            Assert.True(Message.MsgMasterVolume(0.25f));
            Assert.Equal(Packet(OPCODES.MSG_MASTER_VOLUME, F(0.25f)), Received(OPCODES.MSG_MASTER_VOLUME));
            Assert.True(Message.MsgSubwooferVolume(0.75f));
            Assert.Equal(Packet(OPCODES.MSG_SUBWOOFER_VOLUME, F(0.75f)), Received(OPCODES.MSG_SUBWOOFER_VOLUME));
            Assert.True(Message.MsgSource(1));
            Assert.Equal(Packet(OPCODES.MSG_SOURCE_SWITCH, 1), Received(OPCODES.MSG_SOURCE_SWITCH));

            var xo = new XOSettings { FilterType = 3, FilterModel = 1, LpFr = 20, LpSl = 2, HpFr = -1, HpSl = 1, InvertPhase = true, XOLinkLR = -1 };
            Assert.True(Message.MsgXo(1, 5, xo));
            // Preset 1, channel 5, then type 3, model 1, LpFr 20, LpSl 2, HpFr -1 as 0xFF, HpSl 1,
            // the phase flag as 1 and XOLinkLR -1 as 0xFF, followed by all LpParams and HpParams
            // words.
            Assert.Equal(Packet(OPCODES.MSG_XO, 1, 5, 3, 1, 20, 2, 0xFF, 1, 1, 0xFF,
                xo.LpParams.SelectMany(U).ToArray(), xo.HpParams.SelectMany(U).ToArray()), Received(OPCODES.MSG_XO, 1, 5));

            var eq = new EQSettings();
            Assert.True(Message.MsgEq(0, 2, eq.Filters, 1));
            BiquadParams last = eq.Filters[9];
            // The key includes the filter index, so this fetches filter 9's packet; the trailing 1
            // is MsgEq's last argument.
            Assert.Equal(Packet(OPCODES.MSG_EQ, 0, 2, 9, last.Type, U(last.P1), U(last.P2), U(last.P3), 1), Received(OPCODES.MSG_EQ, 0, 2, 9));
            Assert.True(Message.MsgEqInfo(1, 3, eq.Pinpoints, 1));
            // the flat curve's pinpoint 9: 1 kHz, 0 dB, bandwidth 2, type -1
            Assert.Equal(Packet(OPCODES.MSG_EQ_INFO, 1, 3, 9, F((float)Math.Log10(1000)), F(0f), 2, 0xFF, 1),
                Received(OPCODES.MSG_EQ_INFO, 1, 3, 9));

            Assert.True(Message.MsgDl(1, 4, new DLSettings(12, 3, 2, 14)));
            // The four DLSettings values go out as 32-bit words in constructor order.
            Assert.Equal(Packet(OPCODES.MSG_DL, 1, 4, U(12), U(3), U(2), U(14)), Received(OPCODES.MSG_DL, 1, 4));
            Assert.True(Message.MsgLimiterBassboost(1));
            Assert.Equal(Packet(OPCODES.MSG_LIMITER_BASSBOOST, 1), Received(OPCODES.MSG_LIMITER_BASSBOOST));
            // the last packet: the woofer's filter (index 1) and pinpoint
            Assert.True(Message.MsgBb(0, new BBSettings()));
            // Preset 0, filter index 1, the type, three words, then the pinpoint's x, y, bandwidth
            // and type.
            Assert.Equal(Packet(OPCODES.MSG_BB, 0, 1, BBSettings.DEF_TYPE, U(BBSettings.DEF_WF_P1), U(BBSettings.DEF_WF_P2), U(BBSettings.DEF_WF_P3),
                F(BBSettings.DEF_WF_X), F(BBSettings.DEF_WF_Y), BBSettings.DEF_WF_BW, BBSettings.DEF_TYPE), Received(OPCODES.MSG_BB, 0, 1));
        }

        [Fact]
        public void ReadsDecodeTheReply()
        {
            // Serial reply: a count of 5, then the five ASCII characters.
            usbdevice_measure(Packet(OPCODES.MSG_SERIAL_NUMBER, 5, Encoding.ASCII.GetBytes("SN123")));
            byte[] sn;
            Assert.True(Message.MsgReadSerialNumber(out sn));
            Assert.Equal("SN123", Encoding.UTF8.GetString(sn));

            // Four 16-bit values and two floats, in the order MsgAdConverters returns them.
            usbdevice_measure(Packet(OPCODES.MSG_AD_CONVERTERS, BitConverter.GetBytes((ushort)1000), BitConverter.GetBytes((ushort)2),
                BitConverter.GetBytes((ushort)300), BitConverter.GetBytes((ushort)40000), F(1.5f), F(-3f)));
            ushort a, b, c, d;
            float scale, att;
            Assert.True(Message.MsgAdConverters(out a, out b, out c, out d, out scale, out att));
            Assert.Equal(new object[] { (ushort)1000, (ushort)2, (ushort)300, (ushort)40000, 1.5f, -3f }, new object[] { a, b, c, d, scale, att });

            float[] levels = { 0.1f, 0.2f, 0.3f, 0.4f, 0.5f, 0.6f };
            // Six floats, one per input.
            usbdevice_measure(Packet(OPCODES.MSG_INPUT_CLIP, levels.SelectMany(F).ToArray()));
            float[] rms;
            Assert.True(Message.GetInputClip(out rms));
            Assert.Equal(levels, rms);

            Assert.True(Message.MsgFinalize());
            // Both succeed while the device is plugged in.
            Assert.True(Message.MsgPing());
        }

        [Fact]
        public void WithoutTheDeviceCallsFail()
        {
            // Unplugged, every call below must report failure.
            usbdevice_plug(0);
            byte[] sn;
            float[] rms;
            Assert.False(Message.MsgFinalize());
            Assert.False(Message.MsgReadSerialNumber(out sn));
            // On failure sn is null while rms is six zeros rather than null.
            Assert.Null(sn);
            Assert.False(Message.GetInputClip(out rms));
            Assert.Equal(new float[6], rms);
            // Writes fail too.
            Assert.False(Message.MsgChannelMute(0, 1));
        }
    }
}
