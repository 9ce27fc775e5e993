/*
 * Device messages. Every call builds 64-byte packets: byte 0 the opcode (Defines.OPCODES), then
 * the call's arguments in order, multi-byte values little-endian (floats as IEEE single, int
 * values as four bytes, small settings as one byte); the reply echoes the opcode in byte 0, and a call
 * succeeds when every reply does. An array argument that does not fit one packet (equalizer
 * filters, pinpoints, bass-boost and de-equalizer stages) is sent one element per packet, the
 * element's index after the other index bytes.
 * Three kinds of packet, one helper each:
 * - a write (Send): the device stores the packet under its opcode and leading index bytes
 *   (preset, channel, filter ...; none for a global setting) and echoes it;
 * - a read of a setting (Read): opcode, the same index bytes as the write, READ_REQUEST in byte 63;
 *   the reply is the packet stored for them, laid out as the write (zeros when never written);
 * - a measurement (Measure: serial number, AD converters, input clip, de-eq meter; ping): the
 *   bare opcode, whose reply the device fills from what it holds. The hardware-preset commands
 *   (load, factory default, read a preset's name) are written like settings; the device acts on
 *   them instead of storing them.
 * Every packet goes through the USBDevice handed to Init and is answered by one reply read back.
 */
using System;
using System.Text;
using Defines;
using TelteZo;
using USBCommLib;

namespace DspAmp
{
    public static class Message
    {
        private const int PACKET_SIZE = 64;
        private const byte READ_REQUEST = 0xFF;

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

        public static bool MsgReadChannelMute(byte channel, out byte value)
        {
            Fields f = Read(OPCODES.MSG_CHANNEL_MUTE, channel);
            value = f.Byte();
            return f.Ok;
        }

        public static bool MsgChannelSolo(byte channel, byte value)
        {
            return Send(OPCODES.MSG_CHANNEL_SOLO, channel, value) != null;
        }

        public static bool MsgReadChannelSolo(byte channel, out byte value)
        {
            Fields f = Read(OPCODES.MSG_CHANNEL_SOLO, channel);
            value = f.Byte();
            return f.Ok;
        }

        public static bool MsgChannelLevel(byte preset, byte channel, float level)
        {
            return Send(OPCODES.MSG_CHANNEL_LEVEL, preset, channel, level) != null;
        }

        public static bool MsgMasterVolume(float volume)
        {
            return Send(OPCODES.MSG_MASTER_VOLUME, volume) != null;
        }

        public static bool MsgReadMasterVolume(out float volume)
        {
            Fields f = Read(OPCODES.MSG_MASTER_VOLUME);
            volume = f.Float();
            return f.Ok;
        }

        public static bool MsgSubwooferVolume(float volume)
        {
            return Send(OPCODES.MSG_SUBWOOFER_VOLUME, volume) != null;
        }

        public static bool MsgReadSubwooferVolume(out float volume)
        {
            Fields f = Read(OPCODES.MSG_SUBWOOFER_VOLUME);
            volume = f.Float();
            return f.Ok;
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
            Fields f = Measure(OPCODES.MSG_SERIAL_NUMBER);
            sn = f.Ok ? f.Bytes(Math.Min((int)f.Byte(), PACKET_SIZE - 2)) : null;
            return f.Ok;
        }

        /// <summary>
        /// Reply: four 16-bit readings, then two floats. All are 0 when the device does not
        /// answer.
        /// </summary>
        public static bool MsgAdConverters(out UInt16 ad0, out UInt16 ad1, out UInt16 ad2, out UInt16 ad3, out float f0, out float f1)
        {
            Fields f = Measure(OPCODES.MSG_AD_CONVERTERS);
            ad0 = f.UShort(); ad1 = f.UShort(); ad2 = f.UShort(); ad3 = f.UShort();
            f0 = f.Float(); f1 = f.Float();
            return f.Ok;
        }

        /// <summary>
        /// Reply: the RMS level of the six inputs as floats; zeros when the device does not
        /// answer.
        /// </summary>
        public static bool GetInputClip(out float[] rms)
        {
            Fields f = Measure(OPCODES.MSG_INPUT_CLIP);
            rms = new float[IOSettings.NIMAX];
            for (int i = 0; i < rms.Length; i++)
                rms[i] = f.Float();
            return f.Ok;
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
            Fields f = Measure(OPCODES.MSG_DEEQ_CURVE_METER);
            meter = null;
            if (!f.Ok)
                return false;
            meter = new double[DESettings.DEEQ_METER_LEN];
            for (int i = 0; i < meter.Length; i++)
                meter[i] = f.SByte();
            return true;
        }

        public static bool MsgReadSensitivity(byte[] sensitivity)
        {
            Fields f = Read(OPCODES.MSG_SENSITIVITY);
            for (int i = 0; i < sensitivity.Length; i++)
                sensitivity[i] = f.Byte();
            return f.Ok;
        }

        public static bool MsgWorkingMode(byte mode)
        {
            return Send(OPCODES.MSG_WORKING_MODE, mode) != null;
        }

        public static bool MsgLimiterBassboost(byte status)
        {
            return Send(OPCODES.MSG_LIMITER_BASSBOOST, status) != null;
        }

        public static bool MsgReadWorkingMode(out byte mode)
        {
            Fields f = Read(OPCODES.MSG_WORKING_MODE);
            mode = f.Byte();
            return f.Ok;
        }

        public static bool MsgReadSource(out byte source)
        {
            Fields f = Read(OPCODES.MSG_SOURCE_SWITCH);
            source = f.Byte();
            return f.Ok;
        }

        public static bool MsgLoadHwPreset(byte index)
        {
            return Send(OPCODES.MSG_LOAD_HW_PRESET, index) != null;
        }

        public static bool MsgResetFactoryDefault()
        {
            return Send(OPCODES.MSG_RESET_FACTORY_DEFAULT) != null;
        }

        /// <summary>
        /// Reply: index, preset index (-1 = none), name (ASCII, zero-terminated); an empty name
        /// means the device holds no preset there.
        /// </summary>
        public static bool MsgReadHwPreset(byte index, HardwarePreset preset)
        {
            byte[] reply = Send(OPCODES.MSG_READ_HW_PRESET, index);
            if (reply == null)
                return false;
            int end = Array.IndexOf(reply, (byte)0, 3);
            string name = Encoding.ASCII.GetString(reply, 3, (end < 0 ? reply.Length : end) - 3);
            if (name.Length > 0)
            {
                preset.PresetIndex = (sbyte)reply[2];
                preset.PresetName = name;
            }
            return true;
        }

        /// <summary>
        /// Preset, external amplifiers, the input/remote/timing settings,
        /// master priority, the three preferential presets, bass-boost limiter and flattener
        /// status.
        /// </summary>
        public static bool MsgMiscSettings(DeviceConfiguration dc)
        {
            return Send(OPCODES.MSG_MISC_SETTINGS, dc.Preset, dc.ExternalAmplifiers,
                dc.rem_in_enable, dc.spk_in_enable, dc.sig_in_enable, dc.opt_in_enable, dc.opt_in_drive_aux,
                dc.rem_out_time, dc.mute_time, dc.wake_time, dc.sleep_time, dc.master_priority,
                dc.preferential_presets[0], dc.preferential_presets[1], dc.preferential_presets[2],
                dc.LimiterBassboostStatus, dc.FlattenerStatus) != null;
        }

        public static bool MsgReadMiscSettings(DeviceConfiguration dc)
        {
            Fields f = Read(OPCODES.MSG_MISC_SETTINGS);
            dc.Preset = f.Byte(); dc.ExternalAmplifiers = f.Byte();
            dc.rem_in_enable = f.Byte(); dc.spk_in_enable = f.Byte(); dc.sig_in_enable = f.Byte();
            dc.opt_in_enable = f.Byte(); dc.opt_in_drive_aux = f.Byte();
            dc.rem_out_time = f.Byte(); dc.mute_time = f.Byte(); dc.wake_time = f.Byte(); dc.sleep_time = f.Byte();
            dc.master_priority = f.Byte();
            dc.preferential_presets = new byte[] { f.Byte(), f.Byte(), f.Byte() };
            dc.LimiterBassboostStatus = f.Byte(); dc.FlattenerStatus = f.Byte();
            return f.Ok;
        }

        /// <summary>
        /// Current and voltage protection: enable, average time and thresholds.
        /// </summary>
        public static bool MsgOemSettings(DeviceConfiguration dc)
        {
            return Send(OPCODES.MSG_OEM_SETTINGS, dc.curr_control_enable, (uint)dc.curr_average_time, (uint)dc.curr_current_threshold,
                dc.volt_control_enable, (uint)dc.volt_average_time, (uint)dc.volt_current_threshold, (uint)dc.volt_voltage_threshold) != null;
        }

        public static bool MsgReadOemSettings(DeviceConfiguration dc)
        {
            Fields f = Read(OPCODES.MSG_OEM_SETTINGS);
            dc.curr_control_enable = f.Byte(); dc.curr_average_time = f.Int(); dc.curr_current_threshold = f.Int();
            dc.volt_control_enable = f.Byte(); dc.volt_average_time = f.Int(); dc.volt_current_threshold = f.Int();
            dc.volt_voltage_threshold = f.Int();
            return f.Ok;
        }

        /// <summary>
        /// Input index, its logical index and type, and whether the aux input is on.
        /// </summary>
        public static bool MsgConfigIn(byte index, InChannelConfig cc, bool aux)
        {
            return Send(OPCODES.MSG_CONFIG_IN, index, unchecked((uint)cc.ChannelIndex), (uint)cc.ChannelType, aux) != null;
        }

        public static bool MsgReadConfigIn(byte index, InChannelConfig cc, out bool aux)
        {
            Fields f = Read(OPCODES.MSG_CONFIG_IN, index);
            cc.ChannelIndex = f.Int(); cc.ChannelType = f.Int(); aux = f.Bool();
            return f.Ok;
        }

        public static bool MsgConfigOut(byte index, OutChannelConfig oc)
        {
            return Send(OPCODES.MSG_CONFIG_OUT, index, unchecked((uint)oc.ChannelIndex), (uint)oc.ChannelType, (uint)oc.LoudspeakerType,
                (uint)oc.CanBridge, oc.Bridged, oc.SubOnly, oc.Preout, (uint)oc.External, oc.Enabled,
                unchecked((uint)oc.HigherBandChannelIndex), unchecked((uint)oc.LowerBandChannelIndex), unchecked((uint)oc.LeftRightChannelIndex)) != null;
        }

        public static bool MsgReadConfigOut(byte index, OutChannelConfig oc)
        {
            Fields f = Read(OPCODES.MSG_CONFIG_OUT, index);
            oc.ChannelIndex = f.Int(); oc.ChannelType = f.Int(); oc.LoudspeakerType = f.Int(); oc.CanBridge = f.Int();
            oc.Bridged = f.Bool(); oc.SubOnly = f.Bool(); oc.Preout = f.Bool(); oc.External = f.Int(); oc.Enabled = f.Bool();
            oc.HigherBandChannelIndex = f.Int(); oc.LowerBandChannelIndex = f.Int(); oc.LeftRightChannelIndex = f.Int();
            return f.Ok;
        }

        public static bool MsgReadChannelLevel(byte preset, byte channel, out float level)
        {
            Fields f = Read(OPCODES.MSG_CHANNEL_LEVEL, preset, channel);
            level = f.Float();
            return f.Ok;
        }

        public static bool MsgReadXo(byte preset, byte channel, XOSettings xo)
        {
            Fields f = Read(OPCODES.MSG_XO, preset, channel);
            xo.FilterType = f.SByte(); xo.FilterModel = f.SByte(); xo.LpFr = f.SByte(); xo.LpSl = f.SByte();
            xo.HpFr = f.SByte(); xo.HpSl = f.SByte(); xo.InvertPhase = f.Bool(); xo.XOLinkLR = f.SByte();
            for (int i = 0; i < 6; i++)
                xo.LpParams[i] = f.UInt();
            for (int i = 0; i < 6; i++)
                xo.HpParams[i] = f.UInt();
            return f.Ok;
        }

        public static bool MsgReadEq(byte preset, byte channel, BiquadParams[] filters, out byte bypass)
        {
            bool ok = true;
            bypass = 0;
            for (int i = 0; i < filters.Length; i++)
            {
                Fields f = Read(OPCODES.MSG_EQ, preset, channel, (byte)i);
                filters[i] = new BiquadParams(f.SByte(), f.UInt(), f.UInt(), f.UInt());
                bypass = f.Byte();
                ok &= f.Ok;
            }
            return ok;
        }

        public static bool MsgReadEqInfo(byte preset, byte channel, Pinpoint[] pinpoints, out int eqLinkLR)
        {
            bool ok = true;
            eqLinkLR = 0;
            for (int i = 0; i < pinpoints.Length; i++)
            {
                Fields f = Read(OPCODES.MSG_EQ_INFO, preset, channel, (byte)i);
                pinpoints[i] = new Pinpoint(f.Float(), f.Float(), f.Byte(), f.SByte());
                eqLinkLR = f.SByte();
                ok &= f.Ok;
            }
            return ok;
        }

        public static bool MsgDl(byte preset, byte channel, DLSettings dl)
        {
            return Send(OPCODES.MSG_DL, preset, channel, unchecked((uint)dl.AbsoluteDelay), unchecked((uint)dl.RelativeDelay),
                unchecked((uint)dl.FineDelaySettings), dl.Delay) != null;
        }

        public static bool MsgReadDl(byte preset, byte channel, DLSettings dl)
        {
            Fields f = Read(OPCODES.MSG_DL, preset, channel);
            dl.AbsoluteDelay = f.Int(); dl.RelativeDelay = f.Int(); dl.FineDelaySettings = f.Int(); dl.Delay = f.UInt();
            return f.Ok;
        }

        public static bool MsgDlPosition(byte preset, byte position)
        {
            return Send(OPCODES.MSG_DL_POSITION, preset, position) != null;
        }

        public static bool MsgReadDlPosition(byte preset, out byte position)
        {
            Fields f = Read(OPCODES.MSG_DL_POSITION, preset);
            position = f.Byte();
            return f.Ok;
        }

        /// <summary>
        /// One packet per bass-boost filter: preset, filter index, type, P1..P3, then its pinpoint
        /// (x, y, bandwidth, type).
        /// </summary>
        public static bool MsgBb(byte preset, BBSettings bb)
        {
            bool ok = true;
            for (int i = 0; i < bb.Filters.Length; i++)
                ok &= Send(OPCODES.MSG_BB, preset, (byte)i, (sbyte)bb.Filters[i].Type, bb.Filters[i].P1, bb.Filters[i].P2, bb.Filters[i].P3,
                    (float)bb.Pinpoints[i].Position.X, (float)bb.Pinpoints[i].Position.Y, bb.Pinpoints[i].Bandwidth, bb.Pinpoints[i].PinpointType) != null;
            return ok;
        }

        public static bool MsgReadBb(byte preset, BBSettings bb)
        {
            bool ok = true;
            for (int i = 0; i < bb.Filters.Length; i++)
            {
                Fields f = Read(OPCODES.MSG_BB, preset, (byte)i);
                bb.Filters[i] = new BiquadParams(f.SByte(), f.UInt(), f.UInt(), f.UInt());
                bb.Pinpoints[i] = new Pinpoint(f.Float(), f.Float(), f.Byte(), f.SByte());
                ok &= f.Ok;
            }
            return ok;
        }

        /// <summary>
        /// One packet per de-equalizer stage of a front: front, stage, type, P1..P3.
        /// </summary>
        public static bool MsgDeeq(byte front, BiquadParams[] filters)
        {
            bool ok = true;
            for (int i = 0; i < filters.Length; i++)
                ok &= Send(OPCODES.MSG_DEEQ_CURVE_ROUTER, front, (byte)i, (sbyte)filters[i].Type, filters[i].P1, filters[i].P2, filters[i].P3) != null;
            return ok;
        }

        public static bool MsgReadDeeq(byte front, BiquadParams[] filters)
        {
            bool ok = true;
            for (int i = 0; i < filters.Length; i++)
            {
                Fields f = Read(OPCODES.MSG_DEEQ_CURVE_ROUTER, front, (byte)i);
                filters[i] = new BiquadParams(f.SByte(), f.UInt(), f.UInt(), f.UInt());
                ok &= f.Ok;
            }
            return ok;
        }

        /// <summary>
        /// Writes the packet (opcode, then args) and reads the reply. Returns the reply, or null
        /// when there is no device, it is busy, or the reply does not echo the opcode.
        /// </summary>
        private static byte[] Send(OPCODES opcode, params object[] args)
        {
            return Exchange(Packet(opcode, args));
        }

        /// <summary>
        /// Reads the setting stored for opcode + key (the write's index bytes); the fields start
        /// after the echoed key.
        /// </summary>
        private static Fields Read(OPCODES opcode, params byte[] key)
        {
            byte[] packet = Packet(opcode, Array.ConvertAll(key, b => (object)b));
            packet[PACKET_SIZE - 1] = READ_REQUEST;
            return new Fields(Exchange(packet), 1 + key.Length);
        }

        /// <summary>
        /// A bare request whose reply the device fills from what it holds.
        /// </summary>
        private static Fields Measure(OPCODES opcode)
        {
            return new Fields(Send(opcode), 1);
        }

        private static byte[] Packet(OPCODES opcode, object[] args)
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
            return packet;
        }

        private static byte[] Exchange(byte[] packet)
        {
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

        /// <summary>
        /// Reads a reply's values in order; a missing reply reads as zeros and is not Ok.
        /// </summary>
        private class Fields
        {
            private readonly byte[] packet;
            private int pos;
            public readonly bool Ok;

            public Fields(byte[] reply, int start)
            {
                Ok = reply != null;
                packet = reply ?? new byte[PACKET_SIZE];
                pos = start;
            }

            public byte Byte() { return packet[pos++]; }
            public sbyte SByte() { return unchecked((sbyte)packet[pos++]); }
            public bool Bool() { return packet[pos++] != 0; }
            public ushort UShort() { pos += 2; return BitConverter.ToUInt16(packet, pos - 2); }
            public uint UInt() { pos += 4; return BitConverter.ToUInt32(packet, pos - 4); }
            public int Int() { return unchecked((int)UInt()); }
            public float Float() { pos += 4; return BitConverter.ToSingle(packet, pos - 4); }
            public byte[] Bytes(int n) { byte[] b = new byte[n]; Array.Copy(packet, pos, b, 0, n); pos += n; return b; }
        }
    }
}
