/*
 * Device messages of the synchronize, preset, sensitivity and working-mode jobs, in the packet
 * form of Message.cs (byte 0 the opcode, the arguments in order, ints as four bytes). Each setting
 * a write sends can be read back: the read request carries the opcode, the same leading index
 * bytes as the write (preset, channel, filter ...) and READ_REQUEST in its last byte; the device
 * answers with the packet it holds for them, laid out as the write.
 */
using System;
using System.Text;
using Defines;
using TelteZo;

namespace DspAmp
{
    public static partial class Message
    {
        private const byte READ_REQUEST = 0xFF;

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

        public static bool MsgReadEq(byte preset, byte channel, BiquadParams[] filters)
        {
            bool ok = true;
            for (int i = 0; i < filters.Length; i++)
            {
                Fields f = Read(OPCODES.MSG_EQ, preset, channel, (byte)i);
                filters[i] = new BiquadParams(f.SByte(), f.UInt(), f.UInt(), f.UInt());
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

        public static bool MsgLimiterBassboost(byte status)
        {
            return Send(OPCODES.MSG_LIMITER_BASSBOOST, status) != null;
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
        /// Sends a read request and returns the reply's fields after the echoed index bytes.
        /// </summary>
        private static Fields Read(OPCODES opcode, params byte[] key)
        {
            object[] args = new object[PACKET_SIZE - 1];
            for (int i = 0; i < args.Length; i++)
                args[i] = i < key.Length ? key[i] : (byte)0;
            args[args.Length - 1] = READ_REQUEST;
            return new Fields(Send(opcode, args), 1 + key.Length);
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
            public uint UInt() { pos += 4; return BitConverter.ToUInt32(packet, pos - 4); }
            public int Int() { return unchecked((int)UInt()); }
            public float Float() { pos += 4; return BitConverter.ToSingle(packet, pos - 4); }
        }
    }
}
