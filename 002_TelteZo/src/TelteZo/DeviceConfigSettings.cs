/*
 * Defines the device's settings for inputs, outputs, equalizer, bass, crossover, delay and DE
 * stages as classes with public fields. Each class serializes itself through ISerializable, using
 * one named key per field. IOSettings owns fixed arrays of InChannelConfig and OutChannelConfig.
 * Its SetIOConfig rewrites the output slots from a model byte and an external-amplifier byte, and
 * GetPhysicalIndex maps the logical ChannelIndex values it assigned back to slot positions.
 * EQSettings, BBSettings and DESettings hold BiquadParams arrays; the first two pair each filter
 * with a Pinpoint at the same index, and their parameterless constructors seed fixed defaults.
 * Deserialization constructors take arrays straight from the stream and skip those default
 * routines, so array lengths after loading are whatever was stored.
 */
using System;
using System.Collections.Generic;

namespace TelteZo
{
    #region Config Data
    /// <summary>
    /// Per-input record whose default instance has ChannelIndex -1 and ChannelType 0; SetIOConfig
    /// never touches InChannels, so nothing here changes these values after construction.
    /// </summary>
    [Serializable]
    public class InChannelConfig : System.Runtime.Serialization.ISerializable
    {
        public int ChannelIndex;
        public int ChannelType;

        public InChannelConfig()
        {
            ChannelIndex = -1;
            ChannelType = 0;
        }

        #region SERIALIZATION
        /// <summary>
        /// Writes both fields under keys that must stay identical to the strings read by the
        /// deserialization constructor below; if one side is renamed, GetValue throws a
        /// SerializationException when existing data is read.
        /// </summary>
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("ChannelIndex", ChannelIndex, typeof(int));
            info.AddValue("ChannelType", ChannelType, typeof(int));
        }
        /// <summary>
        /// Deserialization constructor called by the formatter; it reads both keys unconditionally,
        /// so a stream that lacks either key cannot be loaded.
        /// </summary>
        public InChannelConfig(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            ChannelIndex = (int)info.GetValue("ChannelIndex", typeof(int));
            ChannelType = (int)info.GetValue("ChannelType", typeof(int));
        }
        #endregion SERIALIZATION
    }

    /// <summary>
    /// Per-output-slot record filled in by SetIOConfig. In the layouts written there, CanBridge is
    /// 1 on the even slot of a pair, -1 on the odd slot and 0 on a slot with no partner.
    /// ChannelIndex is the logical channel number, or -1 for a slot the layout leaves disabled.
    /// </summary>
    [Serializable]
    public class OutChannelConfig : System.Runtime.Serialization.ISerializable
    {
        // serialize
        // channelIndex, type, lsType, canBridge, SubOnly, Enabled, External, Preout
        public int ChannelIndex;
        public int ChannelType;
        public int LoudspeakerType;
        public int CanBridge;
        /// <summary>
        /// SetIOConfig never writes this, so it keeps its previous value across a layout change.
        /// </summary>
        public bool Bridged;
        public bool SubOnly;
        public bool Preout;
        /// <summary>
        /// SetIOConfig writes 0, 1 or 4 here, chosen per slot by the amplifier case.
        /// </summary>
        public int External;

        /// <summary>
        /// False only on slots a layout leaves unused, which SetIOConfig also gives ChannelIndex
        /// -1.
        /// </summary>
        public bool Enabled;

        /// <summary>
        /// These three indices default to -1 and go through serialization, but SetIOConfig does not
        /// set them, so they keep whatever values the object already holds.
        /// </summary>
        public int HigherBandChannelIndex;
        public int LowerBandChannelIndex;
        public int LeftRightChannelIndex;

        /// <summary>
        /// Defaults describe an unassigned, disabled slot: ChannelIndex and all three link indices
        /// are -1, every flag is false and every other number is 0.
        /// </summary>
        public OutChannelConfig()
        {
            ChannelIndex = -1;
            ChannelType = 0;
            LoudspeakerType = 0;
            CanBridge = 0;
            Bridged = false;
            SubOnly = false;
            Preout = false;
            External = 0;
            Enabled = false;

            HigherBandChannelIndex = -1;
            LowerBandChannelIndex = -1;
            LeftRightChannelIndex = -1;
        }

        #region SERIALIZATION
        /// <summary>
        /// Stores all twelve fields, including Bridged and the three link indices; every key here
        /// must match the string read by the constructor below.
        /// </summary>
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("ChannelIndex", ChannelIndex, typeof(int));
            info.AddValue("ChannelType", ChannelType, typeof(int));
            info.AddValue("LoudspeakerType", LoudspeakerType, typeof(int));
            info.AddValue("CanBridge", CanBridge, typeof(int));
            info.AddValue("Bridged", Bridged, typeof(bool));
            info.AddValue("SubOnly", SubOnly, typeof(bool));
            info.AddValue("Preout", Preout, typeof(bool));
            info.AddValue("External", External, typeof(int));
            info.AddValue("Enabled", Enabled, typeof(bool));
            info.AddValue("HigherBandChannelIndex", HigherBandChannelIndex, typeof(int));
            info.AddValue("LowerBandChannelIndex", LowerBandChannelIndex, typeof(int));
            info.AddValue("LeftRightChannelIndex", LeftRightChannelIndex, typeof(int));
        }

        /// <summary>
        /// Reads every key that GetObjectData writes; a stream that lacks any one of them, such as
        /// a link index, fails with a SerializationException instead of falling back to the -1
        /// defaults.
        /// </summary>
        public OutChannelConfig(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            ChannelIndex = (int)info.GetValue("ChannelIndex", typeof(int));
            ChannelType = (int)info.GetValue("ChannelType", typeof(int));
            LoudspeakerType = (int)info.GetValue("LoudspeakerType", typeof(int));
            CanBridge = (int)info.GetValue("CanBridge", typeof(int));
            Bridged = (bool)info.GetValue("Bridged", typeof(bool));
            SubOnly = (bool)info.GetValue("SubOnly", typeof(bool));
            Preout = (bool)info.GetValue("Preout", typeof(bool));
            External = (int)info.GetValue("External", typeof(int));
            Enabled = (bool)info.GetValue("Enabled", typeof(bool));
            HigherBandChannelIndex = (int)info.GetValue("HigherBandChannelIndex", typeof(int));
            LowerBandChannelIndex = (int)info.GetValue("LowerBandChannelIndex", typeof(int));
            LeftRightChannelIndex = (int)info.GetValue("LeftRightChannelIndex", typeof(int));
        }
        #endregion SERIALIZATION
    }

    /// <summary>
    /// Owns the input and output slot arrays for one device and reshapes the outputs per hardware
    /// layout. The last output slot, NOMAX - 1 = 8, is the one SetIOConfig treats as the sub slot
    /// in every layout.
    /// </summary>
    [Serializable]
    public class IOSettings : System.Runtime.Serialization.ISerializable
    {
        public const int NIMAX = 6;
        /// <summary>
        /// Every loop in SetIOConfig and GetPhysicalIndex, and the NOMAX - 1 sub slot, assume
        /// OutChannels has at least NOMAX entries.
        /// </summary>
        public const int NOMAX = 9;
        public const int NFMAX = 8;

        public InChannelConfig[] InChannels;

        public OutChannelConfig[] OutChannels;

        /// <summary>
        /// Default false; SetIOConfig leaves it untouched.
        /// </summary>
        public bool AuxInputEnable;

        /// <summary>
        /// Fills both arrays with new default objects so no slot is null; SetIOConfig and
        /// GetPhysicalIndex dereference OutChannels elements without null checks.
        /// </summary>
        public IOSettings()
        {
            InChannels = new InChannelConfig[NIMAX];
            for (int i = 0; i < NIMAX; i++) { InChannels[i] = new InChannelConfig(); }

            OutChannels = new OutChannelConfig[NOMAX];
            for (int i = 0; i < NOMAX; i++) { OutChannels[i] = new OutChannelConfig(); }
            AuxInputEnable = false;
        }

        /// <summary>
        /// Searches from slot 0 and returns the first slot whose ChannelIndex equals LogicalIndex,
        /// or -1 when none matches. The mapping is not always identity: after SetIOConfig(1, 0),
        /// GetPhysicalIndex(4) returns 8. After SetIOConfig(2, 2), slots 4..7 carry 5..8, so
        /// GetPhysicalIndex(5) returns 4 and GetPhysicalIndex(4) returns 8. Passing -1 returns the
        /// first disabled slot, for example 4 in the SetIOConfig(1, 0) layout, rather than a
        /// not-found result.
        /// </summary>
        public int GetPhysicalIndex(int LogicalIndex)
        {
            for (int i = 0; i < NOMAX; i++)
            {
                if (OutChannels[i].ChannelIndex == LogicalIndex)
                    return i;
            }

            // Also reached for any number above every assigned index, for example 9, since no
            // layout written by SetIOConfig uses a ChannelIndex above 8.
            return -1;
        }

        /// <summary>
        /// Overwrites the nine OutChannels slots with a fixed layout chosen by device_model, and
        /// for models 1 and 2 also by external_amplifier; model 3 ignores external_amplifier. Every
        /// branch sets CanBridge, Enabled, External, Preout and ChannelIndex on all nine slots.
        /// ChannelType, LoudspeakerType, Bridged, the three link indices, InChannels and
        /// AuxInputEnable keep their values. An unmatched model leaves the outputs unchanged
        /// without error, as does an amplifier value with no case: 1 or 3 for model 2, anything
        /// above 3 for model 1.
        /// </summary>
        public void SetIOConfig(byte device_model, byte external_amplifier)
        {
            switch (device_model)
            {
                case 3: // Viper 2_0
                    //        12    34    56    78    S
                    //        45    67    X     X     -
                    //        Client A  Opt A  Opt B  Sub
                    //        Dual      Dual   Dual   Sub

                    for (int i = 0; i < 8; i++)
                    {
                        // Pairs are (0,1), (2,3), (4,5) and (6,7): the even member gets 1 and the
                        // odd member -1, so all eight main slots are marked as pair members in
                        // this layout.
                        if ((i & 1) == 0) // even
                        {
                            OutChannels[i].CanBridge = 1;
                        }
                        else // odd
                        {
                            OutChannels[i].CanBridge = -1;
                        }
                        OutChannels[i].SubOnly = false;

                        OutChannels[i].Enabled = true;

                        OutChannels[i].External = 0;

                        OutChannels[i].Preout = false;

                        // Identity numbering, so in this layout GetPhysicalIndex(i) returns i for
                        // every i from 0 to 8.
                        OutChannels[i].ChannelIndex = i;
                    }

                    // Slot NOMAX - 1 is the sub slot here: CanBridge 0, SubOnly and Preout true,
                    // logical index 8.
                    OutChannels[NOMAX - 1].CanBridge = 0;

                    OutChannels[NOMAX - 1].SubOnly = true;

                    OutChannels[NOMAX - 1].Enabled = true;

                    OutChannels[NOMAX - 1].External = 0;

                    OutChannels[NOMAX - 1].Preout = true;

                    OutChannels[NOMAX - 1].ChannelIndex = 8;

                    break;
                case 1: //Viper 1_9
                    // The model 1 layouts share the same first four slots and differ only in slots
                    // 4..7 and in the sub slot's External and ChannelIndex values.
                    switch (external_amplifier)
                    {
                        case 0: // NO EXTERNAL AMPLIFIER
                            //        12    34    X     X     S
                            //        45    67    X     X     -
                            //        IP A  IP B  X     X     Sub
                            //        Dual  Dual

                            for (int i = 0; i < 4; i++)
                            {
                                if ((i & 1) == 0) // even
                                {
                                    OutChannels[i].CanBridge = 1;
                                }
                                else // odd
                                {
                                    OutChannels[i].CanBridge = -1;
                                }
                                OutChannels[i].SubOnly = false;

                                OutChannels[i].Enabled = true;

                                OutChannels[i].External = 0;

                                OutChannels[i].Preout = false;

                                OutChannels[i].ChannelIndex = i;
                            }

                            // Slots 4..7 are disabled with ChannelIndex -1, which frees logical
                            // number 4 for the sub slot, so the enabled logical numbers run 0..4
                            // without a gap.
                            for (int i = 4; i < 8; i++)
                            {
                                OutChannels[i].CanBridge = 0;

                                OutChannels[i].SubOnly = false;

                                OutChannels[i].Enabled = false;

                                OutChannels[i].External = 0;

                                OutChannels[i].Preout = false;

                                OutChannels[i].ChannelIndex = -1;
                            }

                            OutChannels[NOMAX - 1].CanBridge = 0;

                            OutChannels[NOMAX - 1].SubOnly = true;

                            OutChannels[NOMAX - 1].Enabled = true;

                            OutChannels[NOMAX - 1].External = 0;

                            OutChannels[NOMAX - 1].Preout = true;

                            // The sub takes logical index 4 because no other slot claims it in
                            // this layout.
                            OutChannels[NOMAX - 1].ChannelIndex = 4;
                            break;
                        // Same layout as case 0, except that the sub slot's External is 1 instead
                        // of 0.
                        case 1: // P150 REAR
                            //        12    34    X     X     S
                            //        45    67    X     ???   -
                            //        IP A  IP B  X     X     Sub
                            //        Dual  Dual
                            for (int i = 0; i < 4; i++)
                            {
                                if ((i & 1) == 0) // even
                                {
                                    OutChannels[i].CanBridge = 1;
                                }
                                else // odd
                                {
                                    OutChannels[i].CanBridge = -1;
                                }
                                OutChannels[i].SubOnly = false;

                                OutChannels[i].Enabled = true;

                                OutChannels[i].External = 0;

                                OutChannels[i].Preout = false;

                                OutChannels[i].ChannelIndex = i;
                            }

                            for (int i = 4; i < 8; i++)
                            {
                                OutChannels[i].CanBridge = 0;

                                OutChannels[i].SubOnly = false;

                                OutChannels[i].Enabled = false;

                                OutChannels[i].External = 0;

                                OutChannels[i].Preout = false;

                                OutChannels[i].ChannelIndex = -1;
                            }

                            OutChannels[NOMAX - 1].CanBridge = 0;

                            OutChannels[NOMAX - 1].SubOnly = true;

                            OutChannels[NOMAX - 1].Enabled = true;

                            OutChannels[NOMAX - 1].External = 1;

                            OutChannels[NOMAX - 1].Preout = true;

                            OutChannels[NOMAX - 1].ChannelIndex = 4;

                            break;
                        // Slots 4..7 become two more pairs with External 4. The numbering stays
                        // identity from 0 to 8, with the sub at 8.
                        case 2: // P650 FRONT
                            //        12    34    X     X     S
                            //        45    67    ???   ???   -
                            //        IP A  IP B  EXT A EXT B Sub
                            //        Dual  Dual  Dual
                            for (int i = 0; i < 4; i++)
                            {
                                if ((i & 1) == 0) // even
                                {
                                    OutChannels[i].CanBridge = 1;
                                }
                                else // odd
                                {
                                    OutChannels[i].CanBridge = -1;
                                }
                                OutChannels[i].SubOnly = false;

                                OutChannels[i].Enabled = true;

                                OutChannels[i].External = 0;

                                OutChannels[i].Preout = false;

                                OutChannels[i].ChannelIndex = i;
                            }

                            for (int i = 4; i < 8; i++)
                            {
                                if ((i & 1) == 0) // even
                                {
                                    OutChannels[i].CanBridge = 1;
                                }
                                else // odd
                                {
                                    OutChannels[i].CanBridge = -1;
                                }
                                OutChannels[i].SubOnly = false;

                                OutChannels[i].Enabled = true;

                                // External is 4 on all four extra slots, while the first four
                                // slots keep 0.
                                OutChannels[i].External = 4;

                                OutChannels[i].Preout = false;

                                OutChannels[i].ChannelIndex = i;
                            }

                            OutChannels[NOMAX - 1].CanBridge = 0;

                            OutChannels[NOMAX - 1].SubOnly = true;

                            OutChannels[NOMAX - 1].Enabled = true;

                            OutChannels[NOMAX - 1].External = 0;

                            OutChannels[NOMAX - 1].Preout = true;

                            OutChannels[NOMAX - 1].ChannelIndex = 8;
                            break;
                        // Same layout as case 2, except that the sub slot's External is 1 instead
                        // of 0.
                        case 3: // P650 REAR
                            //        12    34    X     X     S
                            //        45    67    ???   ???   -
                            //        IP A  IP B  EXT A EXT B Sub
                            //        Dual  Dual  Dual
                            for (int i = 0; i < 4; i++)
                            {
                                if ((i & 1) == 0) // even
                                {
                                    OutChannels[i].CanBridge = 1;
                                }
                                else // odd
                                {
                                    OutChannels[i].CanBridge = -1;
                                }
                                OutChannels[i].SubOnly = false;

                                OutChannels[i].Enabled = true;

                                OutChannels[i].External = 0;

                                OutChannels[i].Preout = false;

                                OutChannels[i].ChannelIndex = i;
                            }

                            for (int i = 4; i < 8; i++)
                            {
                                if ((i & 1) == 0) // even
                                {
                                    OutChannels[i].CanBridge = 1;
                                }
                                else // odd
                                {
                                    OutChannels[i].CanBridge = -1;
                                }
                                OutChannels[i].SubOnly = false;

                                OutChannels[i].Enabled = true;

                                OutChannels[i].External = 4;

                                OutChannels[i].Preout = false;

                                OutChannels[i].ChannelIndex = i;
                            }

                            OutChannels[NOMAX - 1].CanBridge = 0;

                            OutChannels[NOMAX - 1].SubOnly = true;

                            OutChannels[NOMAX - 1].Enabled = true;

                            OutChannels[NOMAX - 1].External = 1;

                            OutChannels[NOMAX - 1].Preout = true;

                            OutChannels[NOMAX - 1].ChannelIndex = 8;
                            break;
                    }
                    break;
                case 2: // Mini Viper
                    // Both model 2 layouts leave CanBridge 0 on slots 0..3, so the first four
                    // outputs are never marked as pairs. Both also set Preout false on the sub
                    // slot, unlike models 1 and 3.
                    switch (external_amplifier)
                    {
                        case 0: // NO EXT AMPLIFIER
                            //        12    X     X     X     S
                            //        X     X     X     X     -
                            //               IP
                            for (int i = 0; i < 4; i++)
                            {
                                OutChannels[i].CanBridge = 0;

                                OutChannels[i].SubOnly = false;

                                OutChannels[i].Enabled = true;

                                OutChannels[i].External = 0;

                                OutChannels[i].Preout = false;

                                OutChannels[i].ChannelIndex = i;
                            }

                            // Slots 4..7 are disabled with ChannelIndex -1 so the sub can take
                            // logical index 4.
                            for (int i = 4; i < 8; i++)
                            {
                                OutChannels[i].CanBridge = 0;

                                OutChannels[i].SubOnly = false;

                                OutChannels[i].Enabled = false;

                                OutChannels[i].External = 0;

                                OutChannels[i].Preout = false;

                                OutChannels[i].ChannelIndex = -1;
                            }

                            OutChannels[NOMAX - 1].CanBridge = 0;

                            OutChannels[NOMAX - 1].SubOnly = true;

                            OutChannels[NOMAX - 1].Enabled = true;

                            OutChannels[NOMAX - 1].External = 0;

                            OutChannels[NOMAX - 1].Preout = false;

                            OutChannels[NOMAX - 1].ChannelIndex = 4;

                            break;
                        case 2: // P650 FRONT
                            //        12    X     X     X     S
                            //        34    56    78    X     -
                            //        IP    EXT A EXT B EXT C Sub
                            for (int i = 0; i < 4; i++)
                            {
                                OutChannels[i].CanBridge = 0;

                                OutChannels[i].SubOnly = false;

                                OutChannels[i].Enabled = true;

                                OutChannels[i].External = 0;

                                OutChannels[i].Preout = false;

                                OutChannels[i].ChannelIndex = i;
                            }

                            // Slots 4..7 are enabled as two pairs with External 4 and numbered i +
                            // 1, so slot 4 gets 5 and slot 7 gets 8. Across physical slots 0..8
                            // the logical order is 0..3, 5..8, then 4 on the sub slot.
                            for (int i = 4; i < 8; i++)
                            {
                                if ((i & 1) == 0) // even
                                {
                                    OutChannels[i].CanBridge = 1;
                                }
                                else // odd
                                {
                                    OutChannels[i].CanBridge = -1;
                                }

                                OutChannels[i].Enabled = true;

                                OutChannels[i].External = 4;

                                OutChannels[i].Preout = false;

                                OutChannels[i].ChannelIndex = (i + 1);
                            }

                            OutChannels[NOMAX - 1].CanBridge = 0;

                            OutChannels[NOMAX - 1].SubOnly = true;

                            OutChannels[NOMAX - 1].Enabled = true;

                            OutChannels[NOMAX - 1].External = 0;

                            OutChannels[NOMAX - 1].Preout = false;

                            OutChannels[NOMAX - 1].ChannelIndex = 4;

                            break;
                    }
                    break;

            }
        }

        #region SERIALIZATION
        /// <summary>
        /// Writes each array under a single key; the element objects are serialized through their
        /// own GetObjectData.
        /// </summary>
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("InChannels", InChannels, typeof(InChannelConfig[]));
            info.AddValue("OutChannels", OutChannels, typeof(OutChannelConfig[]));
            info.AddValue("AuxInputEnable", AuxInputEnable, typeof(bool));
        }
        /// <summary>
        /// Array lengths come from the stream rather than NIMAX and NOMAX, so SetIOConfig and
        /// GetPhysicalIndex rely on the stored OutChannels having at least NOMAX entries.
        /// </summary>
        public IOSettings(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            InChannels = (InChannelConfig[])info.GetValue("InChannels", typeof(InChannelConfig[]));
            OutChannels = (OutChannelConfig[])info.GetValue("OutChannels", typeof(OutChannelConfig[]));
            AuxInputEnable = (bool)info.GetValue("AuxInputEnable", typeof(bool));
        }
        #endregion SERIALIZATION
    }

    /// <summary>
    /// A position plus an 8-bit bandwidth and a signed type code. EQSettings and BBSettings keep
    /// one Pinpoint per BiquadParams at the same array index.
    /// </summary>
    [Serializable]
    public class Pinpoint : System.Runtime.Serialization.ISerializable
    {
        public System.Windows.Point Position;
        public byte Bandwidth;
        public sbyte PinpointType;

        /// <summary>
        /// The float coordinates are widened to double inside System.Windows.Point. The type code
        /// is signed so -1 can be stored, which EQSetFlat writes for indices 2 and up.
        /// </summary>
        public Pinpoint(float x, float y, byte bw, sbyte type)
        {
            Position = new System.Windows.Point(x, y);
            Bandwidth = bw;
            PinpointType = type;

        }
        #region SERIALIZATION
        /// <summary>
        /// Position is stored as one System.Windows.Point value under a single key rather than as
        /// separate X and Y entries.
        /// </summary>
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("Position", Position, typeof(System.Windows.Point));
            info.AddValue("Bandwidth", Bandwidth, typeof(byte));
            info.AddValue("PinpointType", PinpointType, typeof(sbyte));
        }
        public Pinpoint(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            Position = (System.Windows.Point)info.GetValue("Position", typeof(System.Windows.Point));
            Bandwidth = (byte)info.GetValue("Bandwidth", typeof(byte));
            PinpointType = (sbyte)info.GetValue("PinpointType", typeof(sbyte));
        }
        #endregion SERIALIZATION
    }

    /// <summary>
    /// Holds a filter type code and three raw 32-bit parameter words passed through unchanged.
    /// GetSynthParams in DESettings is the only place in this file that converts P2 and P3 into
    /// real numbers.
    /// </summary>
    [Serializable]
    public class BiquadParams : System.Runtime.Serialization.ISerializable
    {
        public int Type;
        public UInt32 P1;
        public UInt32 P2;
        public UInt32 P3;

        public BiquadParams(int type, UInt32 p1, UInt32 p2, UInt32 p3)
        {
            Type = type;
            P1 = p1;
            P2 = p2;
            P3 = p3;
        }

        #region SERIALIZATION
        /// <summary>
        /// Keys must match the constructor below. P1 to P3 are stored as UInt32, so values above
        /// int.MaxValue, such as 2147483648, round-trip without a sign change.
        /// </summary>
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("Type", Type, typeof(int));
            info.AddValue("P1", P1, typeof(UInt32));
            info.AddValue("P2", P2, typeof(UInt32));
            info.AddValue("P3", P3, typeof(UInt32));
        }
        public BiquadParams(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            Type = (int)info.GetValue("Type", typeof(int));
            P1 = (UInt32)info.GetValue("P1", typeof(UInt32));
            P2 = (UInt32)info.GetValue("P2", typeof(UInt32));
            P3 = (UInt32)info.GetValue("P3", typeof(UInt32));
        }
        #endregion SERIALIZATION
    }

    /// <summary>
    /// Equalizer bank of BANK_FILTERS biquads, with a matching Pinpoint per filter and an EQLinkLR
    /// value. The parameterless constructor allocates both arrays and fills them through EQSetFlat;
    /// the deserialization constructor restores them from the stream instead.
    /// </summary>
    [Serializable]
    public class EQSettings : System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// Replaces every element of the existing Filters and Pinpoints arrays with new objects, so
        /// both arrays must already be allocated with at least BANK_FILTERS and MAX_PINPOINTS
        /// entries. On null arrays it throws NullReferenceException. Objects taken from the arrays
        /// before the call are not updated. X values are base-10 logarithms: log10(20) ≈ 1.301,
        /// log10(20000) ≈ 4.301, log10(1000) = 3.
        /// </summary>
        public void EQSetFlat()
        {
            // filter 0, type 1, M [0] = 3276800, M [1] = 0,          a1 [1] = 2147483648, a2 [2] = 268435456
            this.Filters[0] = new BiquadParams(1, 0, 3276800, 268435456);
            // filter 1, tyoe 2, M [0] = 0,       M [1] = 524288000,  a1 [0] = 0,          a2 [2] = 268435456
            this.Filters[1] = new BiquadParams(2, 0, 524288000, 268435456);
            // filter 2 ... 9, type 0, M [0] = 2129111627, M [1] = 1957634339, a1 [0] = 0, a2 [2] = 536870912
            for (int i = 2; i < BANK_FILTERS; i++)
            {
                // Each index gets its own BiquadParams instance, so a later edit to one filter
                // does not change the others.
                this.Filters[i] = new BiquadParams(0, 1957634339, 2129111627, 536870912);
            }

            // r = 20, th = 0 = a, B = 1, C = 0
            Pinpoints[0] = new Pinpoint((float)Math.Log10(20), 0.0f, 2, 1);
            // r = 20000, th = 0 = 2pi, B = 1, C = 0
            Pinpoints[1] = new Pinpoint((float)Math.Log10(20000), 0.0f, 2, 2);
            // r = 1000, th = 0, B = 1, C = 0
            for (int i = 2; i < MAX_PINPOINTS; i++)
            {
                // Type -1 marks indices 2 and up, setting them apart from the type 1 and type 2
                // points at indices 0 and 1, which sit beside filters of types 1 and 2.
                Pinpoints[i] = new Pinpoint((float)Math.Log10(1000), 0.0f, 2, -1);
            }

        }

        /// <summary>
        /// Both sizes are 10, and the loops in EQSetFlat depend on each array having at least this
        /// many entries.
        /// </summary>
        public const int BANK_FILTERS = 10;
        public const int MAX_PINPOINTS = 10;

        public BiquadParams[] Filters;
        public Pinpoint[] Pinpoints;

        /// <summary>
        /// Default 0; serialized as an int, not a bool.
        /// </summary>
        public int EQLinkLR;

        /// <summary>
        /// The arrays must be allocated before EQSetFlat runs, which is why they are created first.
        /// </summary>
        public EQSettings()
        {
            Filters = new BiquadParams[BANK_FILTERS];
            Pinpoints = new Pinpoint[MAX_PINPOINTS];
            this.EQSetFlat();
            EQLinkLR = 0;
        }

        #region SERIALIZATION
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("Filters", Filters, typeof(BiquadParams[]));
            info.AddValue("Pinpoints", Pinpoints, typeof(Pinpoint[]));
            info.AddValue("EQLinkLR", EQLinkLR, typeof(int));
        }
        /// <summary>
        /// Restored arrays keep their stored length; calling EQSetFlat on a deserialized object
        /// needs at least BANK_FILTERS and MAX_PINPOINTS entries.
        /// </summary>
        public EQSettings(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            Filters = (BiquadParams[])info.GetValue("Filters", typeof(BiquadParams[]));
            Pinpoints = (Pinpoint[])info.GetValue("Pinpoints", typeof(Pinpoint[]));
            EQLinkLR = (int)info.GetValue("EQLinkLR", typeof(int));
        }
        #endregion SERIALIZATION
    }

    /// <summary>
    /// Two-stage filter set: index 0 holds the subsonic defaults and index 1 the woofer defaults
    /// written by BBSetDefault, each with a matching Pinpoint. Every default is a constant, so
    /// BBSetDefault always produces the same values.
    /// </summary>
    [Serializable]
    public class BBSettings : System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// Both default pinpoints use type 0, unlike the codes -1, 1 and 2 that EQSetFlat writes.
        /// </summary>
        public const sbyte DEF_TYPE = 0;

        /// <summary>
        /// The DEF_SB_ X, Y and bandwidth feed Pinpoints[0], and P1..P3 feed Filters[0] with filter
        /// type 0; the DEF_WF_ group below feeds index 1 the same way.
        /// </summary>
        public const float DEF_SB_X = (float)1.69897;
        public const float DEF_SB_Y = (float)6.0;
        public const byte DEF_SB_BW = 7;
        public const UInt32 DEF_SB_P1 = 2140585088;
        public const UInt32 DEF_SB_P2 = 2147437824;
        public const UInt32 DEF_SB_P3 = 1012055744;

        public const float DEF_WF_X = (float)1.90309;
        public const float DEF_WF_Y = (float)4.5;
        public const byte DEF_WF_BW = 15;
        public const UInt32 DEF_WF_P1 = 2124529792;
        public const UInt32 DEF_WF_P2 = 2147365888;
        public const UInt32 DEF_WF_P3 = 882170688;

        public BiquadParams[] Filters;
        public Pinpoint[] Pinpoints;

        /// <summary>
        /// Both arrays hold exactly two entries, the indices BBSetDefault writes.
        /// </summary>
        public BBSettings()
        {
            Filters = new BiquadParams[2];
            Pinpoints = new Pinpoint[2];
            BBSetDefault();
        }

        #region SERIALIZATION
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("Filters", Filters, typeof(BiquadParams[]));
            info.AddValue("Pinpoints", Pinpoints, typeof(Pinpoint[]));
        }
        /// <summary>
        /// Takes both arrays from the stream without calling BBSetDefault; a later BBSetDefault
        /// call needs each array to have at least two entries.
        /// </summary>
        public BBSettings(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            Filters = (BiquadParams[])info.GetValue("Filters", typeof(BiquadParams[]));
            Pinpoints = (Pinpoint[])info.GetValue("Pinpoints", typeof(Pinpoint[]));
        }
        #endregion SERIALIZATION

        /// <summary>
        /// Replaces both entries with new objects built from the constants, discarding any edits.
        /// It writes only indices 0 and 1, so any further entries of a longer deserialized array
        /// are left as they were.
        /// </summary>
        public void BBSetDefault()
        {
            // Subsonic generic filter
            Filters[0] = new BiquadParams(0, DEF_SB_P1, DEF_SB_P2, DEF_SB_P3);

            Pinpoints[0] = new Pinpoint(DEF_SB_X, DEF_SB_Y, DEF_SB_BW, DEF_TYPE);

            // Woofer generic filter
            Filters[1] = new BiquadParams(0, DEF_WF_P1, DEF_WF_P2, DEF_WF_P3);

            Pinpoints[1] = new Pinpoint(DEF_WF_X, DEF_WF_Y, DEF_WF_BW, DEF_TYPE);
        }
    }

    /// <summary>
    /// Crossover stage with separate low-pass and high-pass frequency and slope fields and a
    /// six-word parameter array for each side. Both arrays start as two copies of one triple, the
    /// same P1..P3 triple DESettings uses for its default filters.
    /// </summary>
    [Serializable]
    public class XOSettings : System.Runtime.Serialization.ISerializable
    {
        public int FilterType;
        public int FilterModel;
        public int LpFr;
        public int LpSl;
        public int HpFr;
        public int HpSl;
        public bool InvertPhase;

        public int XOLinkLR;

        public UInt32[] LpParams; // 0, 2147483648, 4294967295, then flatten
        public UInt32[] HpParams;

        /// <summary>
        /// FilterModel, LpFr, LpSl, HpFr and HpSl default to -1 rather than 0, while FilterType and
        /// XOLinkLR start at 0.
        /// </summary>
        public XOSettings()
        {
            FilterType = 0;
            FilterModel = -1;
            LpFr = -1;
            LpSl = -1;
            HpFr = -1;
            HpSl = -1;
            InvertPhase = false;
            XOLinkLR = 0;
            // Each object gets two separate array instances, so an edit to LpParams never reaches
            // HpParams.
            LpParams = new UInt32[6] { 0, 2147483648, 4294967295, 0, 2147483648, 4294967295 };
            HpParams = new UInt32[6] { 0, 2147483648, 4294967295, 0, 2147483648, 4294967295 };
        }

        #region SERIALIZATION
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("FilterType", FilterType, typeof(int));
            info.AddValue("FilterModel", FilterModel, typeof(int));
            info.AddValue("LpFr", LpFr, typeof(int));
            info.AddValue("LpSl", LpSl, typeof(int));
            info.AddValue("HpFr", HpFr, typeof(int));
            info.AddValue("HpSl", HpSl, typeof(int));
            info.AddValue("InvertPhase", InvertPhase, typeof(bool));
            info.AddValue("XOLinkLR", XOLinkLR, typeof(int));
            info.AddValue("LpParams", LpParams, typeof(UInt32[]));
            info.AddValue("HpParams", HpParams, typeof(UInt32[]));
        }
        /// <summary>
        /// The arrays come back with whatever length was written, not necessarily six.
        /// </summary>
        public XOSettings(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            FilterType = (int)info.GetValue("FilterType", typeof(int));
            FilterModel = (int)info.GetValue("FilterModel", typeof(int));
            LpFr = (int)info.GetValue("LpFr", typeof(int));
            LpSl = (int)info.GetValue("LpSl", typeof(int));
            HpFr = (int)info.GetValue("HpFr", typeof(int));
            HpSl = (int)info.GetValue("HpSl", typeof(int));
            InvertPhase = (bool)info.GetValue("InvertPhase", typeof(bool));
            XOLinkLR = (int)info.GetValue("XOLinkLR", typeof(int));
            LpParams = (UInt32[])info.GetValue("LpParams", typeof(UInt32[]));
            HpParams = (UInt32[])info.GetValue("HpParams", typeof(UInt32[]));
        }
        #endregion SERIALIZATION
    }

    /// <summary>
    /// Delay record with three int settings and one raw UInt32 value and no logic of its own. The
    /// four-argument constructor copies its arguments in order, and the parameterless one sets all
    /// four fields to zero.
    /// </summary>
    [Serializable]
    public class DLSettings : System.Runtime.Serialization.ISerializable
    {
        public int AbsoluteDelay;

        public int RelativeDelay;

        public int FineDelaySettings;

        public UInt32 Delay;

        public DLSettings()
        {
            AbsoluteDelay = 0;
            RelativeDelay = 0;
            FineDelaySettings = 0;
            Delay = 0;
        }

        public DLSettings(int absdly, int reldly, int fds, UInt32 delay)
        {
            AbsoluteDelay = absdly;
            RelativeDelay = reldly;
            FineDelaySettings = fds;
            Delay = delay;
        }


        #region SERIALIZATION
        /// <summary>
        /// Keys must match the constructor below; Delay stays UInt32, so values above int.MaxValue
        /// survive a round trip.
        /// </summary>
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("AbsoluteDelay", AbsoluteDelay, typeof(int));
            info.AddValue("RelativeDelay", RelativeDelay, typeof(int));
            info.AddValue("FineDelaySettings", FineDelaySettings, typeof(int));
            info.AddValue("Delay", Delay, typeof(UInt32));
        }
        public DLSettings(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            AbsoluteDelay = (int)info.GetValue("AbsoluteDelay", typeof(int));
            RelativeDelay = (int)info.GetValue("RelativeDelay", typeof(int));
            FineDelaySettings = (int)info.GetValue("FineDelaySettings", typeof(int));
            Delay = (UInt32)info.GetValue("Delay", typeof(UInt32));
        }
        #endregion SERIALIZATION

    }

    /// <summary>
    /// Holds DEEQ_PEAK_STAGES biquads plus two DEEQ_METER_LEN arrays, Analysis and Synthesis, and
    /// two static 61-entry tables, Fc_log and Fc. GetSynthParams turns P2 and P3 of one filter back
    /// into an fc value and a gain in dB.
    /// </summary>
    [Serializable]
    public class DESettings : System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// 61 matches the length of Fc_log and Fc, so index k of Analysis or Synthesis has a
        /// matching Fc[k].
        /// </summary>
        public const int DEEQ_METER_LEN = 61;
        public const int DEEQ_PEAK_STAGES = 8;

        public BiquadParams[] Filters;
        public double[] Analysis;
        public double[] Synthesis;

        /// <summary>
        /// Allocates a new Filters array instead of refilling the old one, so a reference to the
        /// previous array keeps the old values. It rebuilds the same eight filters as the
        /// constructor and leaves Analysis and Synthesis untouched. After loading a stream that
        /// stored a different length, it restores exactly DEEQ_PEAK_STAGES entries.
        /// </summary>
        public void ResetFilters() 
        {
            Filters = new BiquadParams[DEEQ_PEAK_STAGES];
            this.Filters[0] = new BiquadParams(1, 0, 2147483648, 4294967295);
            this.Filters[1] = new BiquadParams(2, 0, 2147483648, 4294967295);
            for (int i = 2; i < DEEQ_PEAK_STAGES; i++)
            {
                this.Filters[i] = new BiquadParams(0, 0, 2147483648, 4294967295);
            }

        }

        /// <summary>
        /// Converts P2 and P3 of Filters[index] with Utils.UInt2Float_32 and inverts them: gain is
        /// 20·log10 of the converted P3, and fc is acos of the converted P2, divided by 2π and
        /// multiplied by 48000. For example, a converted P2 of 0.5 gives w0 = π/3 ≈ 1.0472 and fc =
        /// 8000; a converted P3 of 2 gives about 6.02 dB. index must lie within Filters, or an
        /// IndexOutOfRangeException is thrown.
        /// </summary>
        public void GetSynthParams(int index, out double fc, out double gainDb)
        {
            double realSynthCoef2 = Utils.UInt2Float_32(1, 31, Filters[index].P2);
            double realSynthCoef3 = Utils.UInt2Float_32(3, 29, Filters[index].P3);

            // A converted value of exactly 1 gives 0 dB; 0 gives negative infinity and a negative
            // value gives NaN, as Math.Log10 defines.
            gainDb = 20 * Math.Log10(realSynthCoef3);

            // Math.Acos returns NaN for a value outside -1..1, and that NaN flows into fc. The end
            // values 1 and -1 give fc = 0 and fc = 24000.
            double w0 = Math.Acos(realSynthCoef2);
            fc = w0 / 2 / Math.PI * 48000;
        }
        /// <summary>
        /// 61 ascending entries about 0.0502 apart; entry 34 is exactly 3, the base-10 logarithm of
        /// Fc[34] = 1000.
        /// </summary>
        public static readonly double[] Fc_log = { 1.2941633462905884, 1.3443350791931152, 1.3945066928863525, 1.4446783065795898, 1.4948500394821167, 1.545021653175354, 1.5951933860778809, 1.6453649997711182, 1.695536732673645, 1.7457083463668823, 1.7958799600601196, 1.8460516929626465, 1.8962233066558838, 1.9463950395584106, 1.996566653251648, 2.046738386154175, 2.096909999847412, 2.1470816135406494, 2.1972532272338867, 2.247425079345703, 2.2975966930389404, 2.3477683067321777, 2.397939920425415, 2.4481117725372314, 2.4982833862304688, 2.548454999923706, 2.5986266136169434, 2.6487982273101807, 2.698970079421997, 2.7491416931152344, 2.7993133068084717, 2.849484920501709, 2.8996567726135254, 2.9498283863067627, 3, 3.0501716136932373, 3.1003432273864746, 3.150515079498291, 3.2006866931915283, 3.2508583068847656, 3.301029920578003, 3.3512017726898193, 3.4013733863830566, 3.451545000076294, 3.5017166137695312, 3.5518882274627686, 3.602060079574585, 3.6522316932678223, 3.7024033069610596, 3.752574920654297, 3.8027467727661133, 3.8529183864593506, 3.903090000152588, 3.953261613845825, 4.0034332275390625, 4.053605079650879, 4.103776454925537, 4.1539483070373535, 4.20412015914917, 4.254291534423828, 4.3044633865356445 };

        /// <summary>
        /// 61 ascending values from 19.7 to about 20158.7. Indices 34, 40, 46, 52 and 58 hold 1000,
        /// 2000, 4000, 8000 and 16000, so every six steps double the value.
        /// </summary>
        public static readonly double[] Fc = { 19.700000762939453, 22.100000381469727, 24.799999237060547, 27.799999237060547, 31.299999237060547, 35.099998474121094, 39.400001525878906, 44.20000076293945, 49.599998474121094, 55.70000076293945, 62.5, 70.19999694824219, 78.69999694824219, 88.4000015258789, 99.19999694824219, 111.4000015258789, 125, 140.3000030517578, 157.5, 176.8000030517578, 198.39999389648438, 222.6999969482422, 250, 280.6000061035156, 315, 353.6000061035156, 396.8999938964844, 445.3999938964844, 500, 561.2000122070312, 630, 707.0999755859375, 793.7000122070312, 890.9000244140625, 1000, 1122.5, 1259.9000244140625, 1414.199951171875, 1587.4000244140625, 1781.800048828125, 2000, 2244.89990234375, 2519.800048828125, 2828.39990234375, 3174.800048828125, 3563.60009765625, 4000, 4489.7998046875, 5039.7001953125, 5656.89990234375, 6349.60009765625, 7127.2001953125, 8000, 8979.7001953125, 10079.400390625, 11313.7001953125, 12699.2001953125, 14254.400390625, 16000, 17959.400390625, 20158.69921875 };

        #region SERIALIZATION
        /// <summary>
        /// Analysis and Synthesis are stored whole, so their length comes back unchanged on load.
        /// </summary>
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("Filters", Filters, typeof(BiquadParams[]));
            info.AddValue("Analysis", Analysis, typeof(double[]));
            info.AddValue("Synthesis", Synthesis, typeof(double[]));
        }
        /// <summary>
        /// Does not call ResetFilters. The filter count after loading is the stored one, and
        /// GetSynthParams indexes it with no bounds check of its own.
        /// </summary>
        public DESettings(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            Filters = (BiquadParams[])info.GetValue("Filters", typeof(BiquadParams[]));
            Analysis = (double[])info.GetValue("Analysis", typeof(double[]));
            Synthesis = (double[])info.GetValue("Synthesis", typeof(double[]));
        }
        #endregion SERIALIZATION


        /// <summary>
        /// Repeats the ResetFilters body inline, then allocates Analysis and Synthesis as
        /// zero-filled arrays of DEEQ_METER_LEN entries each.
        /// </summary>
        public DESettings()
        {
            Filters = new BiquadParams[DEEQ_PEAK_STAGES];
            this.Filters[0] = new BiquadParams(1, 0, 2147483648, 4294967295);
            this.Filters[1] = new BiquadParams(2, 0, 2147483648, 4294967295);
            for (int i = 2; i < DEEQ_PEAK_STAGES; i++)
            {
                this.Filters[i] = new BiquadParams(0, 0, 2147483648, 4294967295);
            }

            Analysis = new double[DEEQ_METER_LEN];
            Synthesis = new double[DEEQ_METER_LEN];
        }
    }

    /// <summary>
    /// Index and name of one hardware preset, defaulting to -1 and an empty string. Unlike the
    /// other classes here it has neither the Serializable attribute nor ISerializable, so none of
    /// the custom serialization they use applies to it.
    /// </summary>
    public class HardwarePreset
    {
        /// <summary>
        /// Fixed count of 7 presets; nothing in this class checks PresetIndex against it.
        /// </summary>
        public const int N_HW_PRESETS = 7;
        public int PresetIndex;
        public string PresetName;

        public HardwarePreset()
        {
            PresetIndex = -1;
            PresetName = String.Empty;
        }
    }
   
    #endregion DATA DESCRIPTION
}
