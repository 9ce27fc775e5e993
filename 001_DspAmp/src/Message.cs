/*
 * Device messages. Each call builds 64-byte packets: byte 0 the opcode (Defines.OPCODES), then the
 * call's arguments in order, multi-byte values little-endian (floats as IEEE single, int settings
 * as one signed byte). An array argument that does not fit one packet (equalizer filters,
 * pinpoints) is sent one element per packet, the element's index standing in the array's place.
 * A request that reads (serial number, AD converters, input clip) carries only its opcode, and
 * the reply carries the values after the echoed opcode. Every packet is written through the
 * USBDevice handed to Init and answered by one reply read back; a call succeeds when every reply
 * echoes its opcode.
 */
using System;
using Defines;
using TelteZo;
using USBCommLib;

namespace DspAmp
{
    public static partial class Message
    {
        private const int PACKET_SIZE = 64;

        private static USBDevice usbdev;
        private static readonly object sync = new object();

        /// <summary>
        /// Sets the device every later call talks through.
        /// </summary>
        public static void Init(USBDevice dev)
        {
            usbdev = dev;
        }

        public static bool MsgChannelMute(byte channel, byte value)
        {
            return Send(OPCODES.MSG_CHANNEL_MUTE, channel, value) != null;
        }

        public static bool MsgChannelSolo(byte channel, byte value)
        {
            return Send(OPCODES.MSG_CHANNEL_SOLO, channel, value) != null;
        }

        public static bool MsgChannelLevel(byte preset, byte channel, float level)
        {
            return Send(OPCODES.MSG_CHANNEL_LEVEL, preset, channel, level) != null;
        }

        public static bool MsgMasterVolume(float volume)
        {
            return Send(OPCODES.MSG_MASTER_VOLUME, volume) != null;
        }

        public static bool MsgSubwooferVolume(float volume)
        {
            return Send(OPCODES.MSG_SUBWOOFER_VOLUME, volume) != null;
        }

        public static bool MsgSource(byte source)
        {
            return Send(OPCODES.MSG_SOURCE_SWITCH, source) != null;
        }

        /// <summary>
        /// One packet per filter: preset, channel, filter index, type, P1..P3, bypass.
        /// </summary>
        public static bool MsgEq(byte preset, byte channel, BiquadParams[] filters, byte bypass)
        {
            bool ok = true;
            for (int i = 0; i < filters.Length; i++)
                ok &= Send(OPCODES.MSG_EQ, preset, channel, (byte)i, (sbyte)filters[i].Type,
                    filters[i].P1, filters[i].P2, filters[i].P3, bypass) != null;
            return ok;
        }

        /// <summary>
        /// One packet per pinpoint: preset, channel, pinpoint index, x, y, bandwidth, type, link.
        /// </summary>
        public static bool MsgEqInfo(byte preset, byte channel, Pinpoint[] pinpoints, int eqLinkLR)
        {
            bool ok = true;
            for (int i = 0; i < pinpoints.Length; i++)
                ok &= Send(OPCODES.MSG_EQ_INFO, preset, channel, (byte)i, (float)pinpoints[i].Position.X,
                    (float)pinpoints[i].Position.Y, pinpoints[i].Bandwidth, pinpoints[i].PinpointType, (sbyte)eqLinkLR) != null;
            return ok;
        }

        /// <summary>
        /// Preset, channel, the eight settings of the crossover, then its six low-pass and six
        /// high-pass coefficients (59 bytes in all).
        /// </summary>
        public static bool MsgXo(byte preset, byte channel, XOSettings xo)
        {
            object[] args = new object[] { preset, channel, (sbyte)xo.FilterType, (sbyte)xo.FilterModel,
                (sbyte)xo.LpFr, (sbyte)xo.LpSl, (sbyte)xo.HpFr, (sbyte)xo.HpSl, xo.InvertPhase, (sbyte)xo.XOLinkLR,
                xo.LpParams[0], xo.LpParams[1], xo.LpParams[2], xo.LpParams[3], xo.LpParams[4], xo.LpParams[5],
                xo.HpParams[0], xo.HpParams[1], xo.HpParams[2], xo.HpParams[3], xo.HpParams[4], xo.HpParams[5] };
            return Send(OPCODES.MSG_XO, args) != null;
        }

        public static bool MsgFinalize()
        {
            return Send(OPCODES.MSG_FINALIZE) != null;
        }

        public static bool MsgPing()
        {
            return Send(OPCODES.MSG_PING) != null;
        }

        /// <summary>
        /// Reply: length byte, then that many serial-number bytes. sn is null when the device
        /// does not answer.
        /// </summary>
        public static bool MsgReadSerialNumber(out byte[] sn)
        {
            sn = null;
            byte[] reply = Send(OPCODES.MSG_SERIAL_NUMBER);
            if (reply == null)
                return false;
            sn = new byte[Math.Min((int)reply[1], PACKET_SIZE - 2)];
            Array.Copy(reply, 2, sn, 0, sn.Length);
            return true;
        }

        /// <summary>
        /// Reply: four 16-bit readings, then two floats. All are 0 when the device does not
        /// answer.
        /// </summary>
        public static bool MsgAdConverters(out UInt16 ad0, out UInt16 ad1, out UInt16 ad2, out UInt16 ad3, out float f0, out float f1)
        {
            byte[] reply = Send(OPCODES.MSG_AD_CONVERTERS) ?? new byte[PACKET_SIZE];
            ad0 = BitConverter.ToUInt16(reply, 1);
            ad1 = BitConverter.ToUInt16(reply, 3);
            ad2 = BitConverter.ToUInt16(reply, 5);
            ad3 = BitConverter.ToUInt16(reply, 7);
            f0 = BitConverter.ToSingle(reply, 9);
            f1 = BitConverter.ToSingle(reply, 13);
            return reply[0] == (byte)OPCODES.MSG_AD_CONVERTERS;
        }

        /// <summary>
        /// Reply: the RMS level of the six inputs as floats; zeros when the device does not
        /// answer.
        /// </summary>
        public static bool GetInputClip(out float[] rms)
        {
            byte[] reply = Send(OPCODES.MSG_INPUT_CLIP) ?? new byte[PACKET_SIZE];
            rms = new float[6];
            for (int i = 0; i < rms.Length; i++)
                rms[i] = BitConverter.ToSingle(reply, 1 + 4 * i);
            return reply[0] == (byte)OPCODES.MSG_INPUT_CLIP;
        }

        /// <summary>
        /// The six input sensitivity steps (0..20), one byte each.
        /// </summary>
        public static bool MsgSensitivity(byte[] sensitivity)
        {
            return Send(OPCODES.MSG_SENSITIVITY, System.Array.ConvertAll(sensitivity, b => (object)b)) != null;
        }

        /// <summary>
        /// Routes front 1..8 (FL, FR, RL, RR, CN, SB, SL, SR) to the de-equalizer meter; 0 ends
        /// the analysis.
        /// </summary>
        public static bool MsgAnalysisSetup(byte front)
        {
            return Send(OPCODES.MSG_ANALYSIS_SETUP, front) != null;
        }

        /// <summary>
        /// Reply: the meter's 61 band levels (DESettings.Fc) in dB, one signed byte each; meter is
        /// null when the device does not answer.
        /// </summary>
        public static bool MsgDeeqCurveMeter(out double[] meter)
        {
            meter = null;
            byte[] reply = Send(OPCODES.MSG_DEEQ_CURVE_METER);
            if (reply == null)
                return false;
            meter = new double[DESettings.DEEQ_METER_LEN];
            for (int i = 0; i < meter.Length; i++)
                meter[i] = unchecked((sbyte)reply[1 + i]);
            return true;
        }

        /// <summary>
        /// Builds the packet, writes it and reads the reply. Returns the reply, or null when there
        /// is no device, it is busy, or the reply does not echo the opcode.
        /// </summary>
        private static byte[] Send(OPCODES opcode, params object[] args)
        {
            byte[] packet = new byte[PACKET_SIZE];
            packet[0] = (byte)opcode;
            int pos = 1;
            foreach (object arg in args)
            {
                byte[] bytes;
                if (arg is float)
                    bytes = BitConverter.GetBytes((float)arg);
                else if (arg is uint)
                    bytes = BitConverter.GetBytes((uint)arg);
                else if (arg is sbyte)
                    bytes = new byte[] { unchecked((byte)(sbyte)arg) };
                else
                    bytes = new byte[] { Convert.ToByte(arg) };
                bytes.CopyTo(packet, pos);
                pos += bytes.Length;
            }

            lock (sync)
            {
                if (usbdev == null)
                    return null;
                usbdev.WR_PACKET = packet;
                if (usbdev.WriteRequest(true) != 0)
                    return null;
                // A stale reply must not pass for this one.
                if (usbdev.RD_PACKET != null)
                    Array.Clear(usbdev.RD_PACKET, 0, usbdev.RD_PACKET.Length);
                usbdev.ReadRequest(true);
                byte[] reply = usbdev.RD_PACKET;
                if (reply == null || reply[0] != packet[0])
                    return null;
                return (byte[])reply.Clone();
            }
        }
    }
}
