/*
 * Handles channel selection in the window and sends per-channel audio settings to the amplifier. A
 * pick in the car view or the channel list is copied to the other view and stored in
 * device_config.Channel. The setting panels then reload from device_config, and the equalizer
 * graph redraws the chosen channel's crossover curve. In multi-selection, a channel joins the
 * group only when its type bits fit a mask built from the channels already selected, and up to
 * three grouped channels are drawn as extra curves. The mute, solo, level, volume and equalizer
 * handlers each update device_config, send the matching Message call, and repeat both for the
 * other half of a bridged pair.
 */
namespace DspAmp
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Threading;
    using System.Timers;
    using TelteZo;
    using CarConfigCtrl;
    using ChannelsListCtrl;
    using LevelsCtrl;
    using FilterSettingsCtrl;
    using DraggingEqualizerCtrl;
    using WizardCtrl;
    using SensitivityCtrl;

    public partial class MainWindow
    {
        #region Channel Event Handling

        /// <summary>
        /// Copies a selection into the views that did not raise it, then reloads every panel for
        /// the new channel. Source 0 updates both views. Source 1 came from the channel list, so
        /// only the car view is updated. Source 2 came from the car view, so only the list is
        /// updated. Any other value touches neither view, but the panels are still reloaded.
        /// </summary>
        private void OnChannelSelection(int channel, int selection_source)
        {
            switch (selection_source)
            {
                case 0:
                    CarConfigItem.SelectChannel(channel, false, false);
                    ChannelsListItem.SelectChannel(channel, false, false);
                    break;
                case 1: // coming from channel list
                    CarConfigItem.SelectChannel(channel, false, false);
                    break;
                case 2: // coming from carconfig
                    ChannelsListItem.SelectChannel(channel, false, false);
                    break;
            }

            // The ChannelXo lookups below are indexed by this value, and it is stored before
            // device_config is handed to the panels' Load calls.
            device_config.Channel = (byte)channel;

            FilterSettingsItem.LoadXOSettings(device_config);
            FilterSettingsItem.LoadDLSettings(device_config);
            DraggingEqualizerItem.LoadSettings(device_config);
            LevelsItem.LoadLevelsSettings(device_config);
            ChannelsListItem.LoadSettings(device_config);

            // Builds the graph input for the single selected channel from the active preset's
            // crossover settings. No channels are grouped here, so all six extra-curve and
            // pinpoint arguments are passed as null.
            DraggingEqualizerCtrl.FilterParams filterParameters = new DraggingEqualizerCtrl.FilterParams();

            filterParameters.FilterType = device_config.ChannelXo[device_config.Preset, device_config.Channel].FilterType;
            filterParameters.FilterModel = device_config.ChannelXo[device_config.Preset, device_config.Channel].FilterModel;
            // LpFr and HpFr are indexes into filter_frequencies. A negative index skips the
            // assignment and leaves LPFc or HPFc at the FilterParams default. For example, LpFr 3
            // gives LPFc = filter_frequencies[3].
            if (device_config.ChannelXo[device_config.Preset, device_config.Channel].LpFr >= 0)
            {
                filterParameters.LPFc = FilterSettingsCtrl.FilterSettings.filter_frequencies[device_config.ChannelXo[device_config.Preset, device_config.Channel].LpFr];
            }
            // The stored slope is shifted by one to give the order: LpSl 0 becomes LPOrd 1, and
            // LpSl 3 becomes LPOrd 4. HpSl is treated the same way below.
            filterParameters.LPOrd = device_config.ChannelXo[device_config.Preset, device_config.Channel].LpSl + 1;
            if (device_config.ChannelXo[device_config.Preset, device_config.Channel].HpFr >= 0)
            {
                filterParameters.HPFc = FilterSettingsCtrl.FilterSettings.filter_frequencies[device_config.ChannelXo[device_config.Preset, device_config.Channel].HpFr];
            }
            filterParameters.HPOrd = device_config.ChannelXo[device_config.Preset, device_config.Channel].HpSl + 1;
            filterParameters.InvertPhase = device_config.ChannelXo[device_config.Preset, device_config.Channel].InvertPhase;

            DraggingEqualizerItem.SetFilterGraphics(filterParameters, null, null, null, null, null, null);
        }

        /// <summary>
        /// The event value is the channel index. The list is set first with the multi-selection
        /// flag off. Source 2 then stops OnChannelSelection from selecting the channel again in the
        /// car view.
        /// </summary>
        private void CarConfigItem_SelectionChanged(object sender, CarConfigCtrl.ObjEventArgs e)
        {
            int channel = (int)e.value;
            ChannelsListItem.SetChannelSelection(channel, false);
            OnChannelSelection(channel, 2);
        }

        /// <summary>
        /// Redraws the equalizer graph for the current list selection without changing that
        /// selection. Channels whose ChannelSelection entry is 2 become extra curves, each with its
        /// equalizer pinpoints. The main curve comes from the list's selected channel.
        /// </summary>
        public void RefreshSelectionGraphics()
        {
            // The graph takes exactly three extra slots, so only the first three entries marked 2
            // are drawn. Unused slots stay null and are passed on as null.
            DraggingEqualizerCtrl.FilterParams[] extraFilterParametersArray = new DraggingEqualizerCtrl.FilterParams[3];
            object[] extraPinpoints = new object[3];

            int workingChannel = ChannelsListItem.GetSelectedChannel();

            // take care of selected curves
            int curvesCount = 0;
            // ChannelSelection is indexed by output slot, so i is the ChannelXo and ChannelEq index.
            for (int i = 0; i < ChannelsListItem.ChannelSelection.Length && curvesCount < 3; i++)
                if (ChannelsListItem.ChannelSelection[i] == 2)
                {
                    extraFilterParametersArray[curvesCount] = new DraggingEqualizerCtrl.FilterParams();
                    extraFilterParametersArray[curvesCount].FilterType = device_config.ChannelXo[device_config.Preset, i].FilterType;
                    extraFilterParametersArray[curvesCount].FilterModel = device_config.ChannelXo[device_config.Preset, i].FilterModel;
                    if (device_config.ChannelXo[device_config.Preset, i].LpFr >= 0)
                    {
                        extraFilterParametersArray[curvesCount].LPFc = FilterSettingsCtrl.FilterSettings.filter_frequencies[device_config.ChannelXo[device_config.Preset, i].LpFr];
                    }
                    extraFilterParametersArray[curvesCount].LPOrd = device_config.ChannelXo[device_config.Preset, i].LpSl + 1;
                    if (device_config.ChannelXo[device_config.Preset, i].HpFr >= 0)
                    {
                        extraFilterParametersArray[curvesCount].HPFc = FilterSettingsCtrl.FilterSettings.filter_frequencies[device_config.ChannelXo[device_config.Preset, i].HpFr];
                    }
                    extraFilterParametersArray[curvesCount].HPOrd = device_config.ChannelXo[device_config.Preset, i].HpSl + 1;
                    extraFilterParametersArray[curvesCount].InvertPhase = device_config.ChannelXo[device_config.Preset, i].InvertPhase;
                    // The Pinpoints array is stored by reference, so the graph receives the same
                    // array object that device_config holds.
                    extraPinpoints[curvesCount] = device_config.ChannelEq[device_config.Preset, i].Pinpoints;
                    curvesCount++;
                }

            // take care of selected channel
            // The main curve reads device_config at the list's selected output slot.
            DraggingEqualizerCtrl.FilterParams filterParameters = new DraggingEqualizerCtrl.FilterParams();

            filterParameters.FilterType = device_config.ChannelXo[device_config.Preset, workingChannel].FilterType;
            filterParameters.FilterModel = device_config.ChannelXo[device_config.Preset, workingChannel].FilterModel;
            if (device_config.ChannelXo[device_config.Preset, workingChannel].LpFr >= 0)
            {
                filterParameters.LPFc = FilterSettingsCtrl.FilterSettings.filter_frequencies[device_config.ChannelXo[device_config.Preset, workingChannel].LpFr];
            }
            filterParameters.LPOrd = device_config.ChannelXo[device_config.Preset, workingChannel].LpSl + 1;
            if (device_config.ChannelXo[device_config.Preset, workingChannel].HpFr >= 0)
            {
                filterParameters.HPFc = FilterSettingsCtrl.FilterSettings.filter_frequencies[device_config.ChannelXo[device_config.Preset, workingChannel].HpFr];
            }
            filterParameters.HPOrd = device_config.ChannelXo[device_config.Preset, workingChannel].HpSl + 1;
            filterParameters.InvertPhase = device_config.ChannelXo[device_config.Preset, workingChannel].InvertPhase;

            // The object slots are cast back to Pinpoint arrays. Slots that were never filled stay
            // null after the cast.
            DraggingEqualizerItem.SetFilterGraphics(filterParameters, extraFilterParametersArray[0], extraFilterParametersArray[1], extraFilterParametersArray[2],
                (TelteZo.Pinpoint[])extraPinpoints[0], (TelteZo.Pinpoint[])extraPinpoints[1], (TelteZo.Pinpoint[])extraPinpoints[2]);
        }

        /// <summary>
        /// The event value is an object array. Element 0 is the output slot, and element 1 tells
        /// whether the click adds to a multi-selection.
        /// </summary>
        private void ChannelsListItem_SelectionChanged(object sender, ChannelsListCtrl.ObjEventArgs e)
        {
            int channel = (int)((object[])e.value)[0];
            // this is a fix for when selecting the right side of the bridge with bridged controls
            if (device_config.DeviceIO.OutChannels[channel].Bridged && device_config.DeviceIO.OutChannels[channel].CanBridge == -1)
                channel--;

            bool multiSelection = (bool)((object[])e.value)[1];

            // A plain click replaces the selection and goes through OnChannelSelection with source
            // 1, which reloads all panels for the new channel.
            if (!multiSelection)
            {
                ChannelsListItem.SetChannelSelection(channel, false);
                OnChannelSelection(channel, 1);
            }
            else
            {
                // In multi-selection the panels are not reloaded; only the group membership and
                // the graph change. The main curve is taken from the list's selected channel,
                // which is read before the new channel is added.
                int workingChannel = ChannelsListItem.GetSelectedChannel();

                // determine the combined allowable channel types
                int combined_channel_type = 0xFF;
                // Every selected entry, whether 1 or 2, narrows the mask, and & 0xF8 drops the low
                // three bits first. For example, starting from 0xFF, one channel of type 0x4A
                // gives 0xFF & 0x48 = 0x48, which is sat front. Adding a channel of type 0x62
                // gives 0x48 & 0x60 = 0x40. That value matches no case, so the handler returns.
                for (int i = 0; i < ChannelsListItem.ChannelSelection.Length; i++)
                {
                    if (ChannelsListItem.ChannelSelection[i] != 0)
                    {
                        // Plain bridged 0x80 takes this empty branch and leaves the mask unchanged;
                        // bridged front and rear drop their group bit.
                        if (device_config.DeviceIO.OutChannels[i].ChannelType == 0x80) // bridged
                        {
                        }
                        else if ((device_config.DeviceIO.OutChannels[i].ChannelType & 0x88) == 0x88) // bridged front
                            combined_channel_type &= ~0x08;
                        else if ((device_config.DeviceIO.OutChannels[i].ChannelType & 0x90) == 0x90) // bridged rear
                            combined_channel_type &= ~0x10;
                        else
                            combined_channel_type &= (device_config.DeviceIO.OutChannels[i].ChannelType&0xF8);
                    }
                }

                // figure out if this channel type is allowed
                switch (combined_channel_type)
                {
                    // The new channel joins if it carries all the mask's type bits, if it is plain
                    // bridged 0x80, or if it is bridged with the matching group bit (0x88 here).
                    case 0x48: // sat front 
                        if ((device_config.DeviceIO.OutChannels[channel].ChannelType & 0x48) == 0x48 || // sat front
                            device_config.DeviceIO.OutChannels[channel].ChannelType == 0x80 || // bridged
                            device_config.DeviceIO.OutChannels[channel].ChannelType == 0x88) // bridged with sat front
                            ChannelsListItem.SetChannelSelection(channel, true);
                        break;
                    // The same rule as above applies, with 0x90 as the accepted bridged variant.
                    case 0x50: // sat hr
                        if ((device_config.DeviceIO.OutChannels[channel].ChannelType & 0x50) == 0x50 || // sat hr
                            device_config.DeviceIO.OutChannels[channel].ChannelType == 0x80 || // bridged
                            device_config.DeviceIO.OutChannels[channel].ChannelType == 0x90) // bridged with sat hr
                            ChannelsListItem.SetChannelSelection(channel, true);
                        break;
                    // Subwoofer groups accept plain bridged 0x80, but no bridged type with a group
                    // bit.
                    case 0x60: // sub
                        if ((device_config.DeviceIO.OutChannels[channel].ChannelType & 0x60) == 0x60 || // sub
                            device_config.DeviceIO.OutChannels[channel].ChannelType == 0x80) // bridged
                            ChannelsListItem.SetChannelSelection(channel, true);
                        break;
                    // The mask stays 0xFF when no selected entry narrowed it, for example when
                    // only plain bridged channels or no channels are selected. In that case any
                    // channel may join.
                    case 0xFF: // internal error
                        ChannelsListItem.SetChannelSelection(channel, true);
                        break;
                    // Mid range accepts 0x88 as its bridged variant.
                    case 0x28: // mid range
                        if ((device_config.DeviceIO.OutChannels[channel].ChannelType & 0x28) == 0x28 || // sat mid
                            device_config.DeviceIO.OutChannels[channel].ChannelType == 0x80 || // bridged
                            device_config.DeviceIO.OutChannels[channel].ChannelType == 0x88)
                            ChannelsListItem.SetChannelSelection(channel, true);
                        break;
                    // Tweeter accepts 0x90 as its bridged variant.
                    case 0x30: // tweeter
                        if ((device_config.DeviceIO.OutChannels[channel].ChannelType & 0x30) == 0x30 || // sat tweet
                            device_config.DeviceIO.OutChannels[channel].ChannelType == 0x80 || // bridged
                            device_config.DeviceIO.OutChannels[channel].ChannelType == 0x90)
                            ChannelsListItem.SetChannelSelection(channel, true);
                        break;
                    case 0xFF & ~0x08: // bridged mid
                        if ((device_config.DeviceIO.OutChannels[channel].ChannelType & 0x28) == 0x28) // mid
                            ChannelsListItem.SetChannelSelection(channel, true);
                        break;
                    case 0xFF & ~0x10: // bridged tweet
                        if ((device_config.DeviceIO.OutChannels[channel].ChannelType & 0x30) == 0x30) // tweet
                            ChannelsListItem.SetChannelSelection(channel, true);
                        break;
                    // Any other mask, such as one left by a mix of types, ends the handler. The
                    // channel is not added, and the graph is not redrawn.
                    default:
                        return;
                }

                // The graph is rebuilt after the selection change so it shows the new group. Each
                // entry's index is the output slot device_config is read at, and the three-slot
                // limit described above still applies.
                DraggingEqualizerCtrl.FilterParams[] extraFilterParametersArray = new DraggingEqualizerCtrl.FilterParams[3];
                object[] extraPinpoints = new object[3];

                // take care of selected curves
                int curvesCount = 0;
                for (int i = 0; i < ChannelsListItem.ChannelSelection.Length && curvesCount < 3; i++)
                    if (ChannelsListItem.ChannelSelection[i] == 2)
                    {
                        extraFilterParametersArray[curvesCount] = new DraggingEqualizerCtrl.FilterParams();
                        extraFilterParametersArray[curvesCount].FilterType = device_config.ChannelXo[device_config.Preset, i].FilterType;
                        extraFilterParametersArray[curvesCount].FilterModel = device_config.ChannelXo[device_config.Preset, i].FilterModel;
                        if (device_config.ChannelXo[device_config.Preset, i].LpFr >= 0)
                        {
                            extraFilterParametersArray[curvesCount].LPFc = FilterSettingsCtrl.FilterSettings.filter_frequencies[device_config.ChannelXo[device_config.Preset, i].LpFr];
                        }
                        extraFilterParametersArray[curvesCount].LPOrd = device_config.ChannelXo[device_config.Preset, i].LpSl + 1;
                        if (device_config.ChannelXo[device_config.Preset, i].HpFr >= 0)
                        {
                            extraFilterParametersArray[curvesCount].HPFc = FilterSettingsCtrl.FilterSettings.filter_frequencies[device_config.ChannelXo[device_config.Preset, i].HpFr];
                        }
                        extraFilterParametersArray[curvesCount].HPOrd = device_config.ChannelXo[device_config.Preset, i].HpSl + 1;
                        extraFilterParametersArray[curvesCount].InvertPhase = device_config.ChannelXo[device_config.Preset, i].InvertPhase;
                        extraPinpoints[curvesCount] = device_config.ChannelEq[device_config.Preset, i].Pinpoints;
                        curvesCount++;
                    }

                // take care of selected channel
                DraggingEqualizerCtrl.FilterParams filterParameters = new DraggingEqualizerCtrl.FilterParams();

                filterParameters.FilterType = device_config.ChannelXo[device_config.Preset, workingChannel].FilterType;
                filterParameters.FilterModel = device_config.ChannelXo[device_config.Preset, workingChannel].FilterModel;
                if (device_config.ChannelXo[device_config.Preset, workingChannel].LpFr >= 0)
                {
                    filterParameters.LPFc = FilterSettingsCtrl.FilterSettings.filter_frequencies[device_config.ChannelXo[device_config.Preset, workingChannel].LpFr];
                }
                filterParameters.LPOrd = device_config.ChannelXo[device_config.Preset, workingChannel].LpSl + 1;
                if (device_config.ChannelXo[device_config.Preset, workingChannel].HpFr >= 0)
                {
                    filterParameters.HPFc = FilterSettingsCtrl.FilterSettings.filter_frequencies[device_config.ChannelXo[device_config.Preset, workingChannel].HpFr];
                }
                filterParameters.HPOrd = device_config.ChannelXo[device_config.Preset, workingChannel].HpSl + 1;
                filterParameters.InvertPhase = device_config.ChannelXo[device_config.Preset, workingChannel].InvertPhase;

                DraggingEqualizerItem.SetFilterGraphics(filterParameters, extraFilterParametersArray[0], extraFilterParametersArray[1], extraFilterParametersArray[2],
                    (TelteZo.Pinpoint[])extraPinpoints[0], (TelteZo.Pinpoint[])extraPinpoints[1], (TelteZo.Pinpoint[])extraPinpoints[2]);
            }
        }

        /// <summary>
        /// Stores the mute flag and sends it to the device. For the left half of a bridged pair
        /// (CanBridge 1), it does the same for channel + 1 so both halves mute together. The list
        /// is updated last, and only for the clicked channel.
        /// </summary>
        private void LevelsItem_MuteEvent(object sender, LevelsCtrl.CheckEventArgs param)
        {
            byte channel = (byte)param.Index;
            byte value = Convert.ToByte(param.Value);

            device_config.Mute[channel] = value;
            Message.MsgChannelMute(channel, value);
            if (device_config.DeviceIO.OutChannels[channel].Bridged && device_config.DeviceIO.OutChannels[channel].CanBridge == 1)
            {
                device_config.Mute[channel + 1] = value;
                Message.MsgChannelMute((byte)(channel + 1), value);
            }
            ChannelsListItem.SetMuteChannel(channel, param.Value);
        }

        /// <summary>
        /// Works the same way as mute: the flag is stored and sent for the channel, and also for
        /// channel + 1 when this is the left half of a bridged pair.
        /// </summary>
        private void LevelsItem_SoloEvent(object sender, LevelsCtrl.CheckEventArgs param)
        {
            byte channel = (byte)param.Index;
            byte value = Convert.ToByte(param.Value);

            device_config.Solo[channel] = value;
            Message.MsgChannelSolo(channel, value);
            if (device_config.DeviceIO.OutChannels[channel].Bridged && device_config.DeviceIO.OutChannels[channel].CanBridge == 1)
            {
                device_config.Solo[channel + 1] = value;
                Message.MsgChannelSolo((byte)(channel + 1), value);
            }
            ChannelsListItem.SetSoloChannel(channel, param.Value);
        }

        /// <summary>
        /// Index is 1-based. A positive Index N sets channel N - 1. A negative Index -N marks a
        /// sync from channel N - 1, which also rewrites every other enabled channel of nonzero type
        /// among the first nine. For example, Index 3 sets channel 2, and Index -3 syncs the others
        /// from channel 2.
        /// </summary>
        private void LevelsItem_LevelEvent(object sender, LevelsCtrl.LevelEventArgs param)
        {
            int ch;
            byte channel;

            if (param.Index < 0)
            {
                // we're syncing
                channel = (byte)(-param.Index - 1);
                // The bound NOMAX is 9, so OutChannels, Flags and Levels must each hold at
                // least nine entries.
                for (ch = 0; ch < IOSettings.NOMAX; ch++)
                {
                    // syncs any channel that is enabled, even if its not on screen
                    if (device_config.DeviceIO.OutChannels[ch].Enabled && device_config.DeviceIO.OutChannels[ch].ChannelType != 0)
                    {
                        if (channel != ch)
                        {
                            // Flag 1 treats Levels[ch] as decibels and converts it to a linear
                            // gain of 10^(dB/20). For example, a level of 20 gives 10 and a level
                            // of 0 gives 1.
                            if (param.Flags[ch] == 1) // db
                            {
                                float power = (float)Math.Pow(10, param.Levels[ch] / 20);
                                device_config.Level[device_config.Preset, ch] = power;
                                Message.MsgChannelLevel(device_config.Preset, (byte)ch, power);
                            }
                            else if (param.Flags[ch] == 2) // relative
                            {
                                // Flag 2 copies the source channel's value unchanged to this
                                // channel. Any other flag value leaves the channel untouched.
                                device_config.Level[device_config.Preset, ch] = param.Levels[channel];
                                Message.MsgChannelLevel(device_config.Preset, (byte)ch, param.Levels[channel]);
                            }
                        }
                    }
                }
            }
            else
            {
                // Index 0 must not reach this branch, because 0 - 1 wraps to 255 in the byte cast.
                channel = (byte)(param.Index - 1);
            }

            // This runs on both paths, so during a sync the source channel is written and sent
            // after all the others.
            device_config.Level[device_config.Preset, channel] = param.Levels[channel];
            Message.MsgChannelLevel(device_config.Preset, channel, param.Levels[channel]);
            // The bridged partner is updated only for a direct change, never for the source
            // channel of a sync.
            if (param.Index > 0)
            {
                if (device_config.DeviceIO.OutChannels[channel].Bridged && device_config.DeviceIO.OutChannels[channel].CanBridge == 1)
                {
                    device_config.Level[device_config.Preset, channel + 1] = param.Levels[channel];
                    Message.MsgChannelLevel(device_config.Preset, (byte)(channel + 1), param.Levels[channel]);
                }
            }
        }

        /// <summary>
        /// The slider's linear value is stored and sent as is. Unlike Level, it is not indexed by
        /// preset.
        /// </summary>
        private void LevelsItem_VolumeEvent(object value, LevelsCtrl.SliderEventArgs param)
        {
            device_config.MasterVolume = (float)param.Value_lin;
            Message.MsgMasterVolume((float)param.Value_lin);
        }

        /// <summary>
        /// Like the master volume, only the linear value is stored and sent, with no preset index.
        /// </summary>
        private void LevelsItem_SubwooferEvent(object value, LevelsCtrl.SliderEventArgs param)
        {
            device_config.SubwooferVolume = (float)param.Value_lin;
            Message.MsgSubwooferVolume((float)param.Value_lin);
        }

        /// <summary>
        /// Applies an equalizer change for device_config.Channel to that channel and to its bridged
        /// partner chan + 1. When left/right linking is on, the change also goes to the linked
        /// channel from LeftRightChannelIndex and to that channel's bridged partner. Message type 2
        /// only changes the link flag. Types 0, 1 and 3 carry new filters or a new bypass state,
        /// and only type 1 also sends pinpoint info.
        /// </summary>
        private void DraggingEqualizerItem_EqualizerEvent(object sender, DraggingEqualizerCtrl.EqSettingsEventArgs e)
        {
            int chan = device_config.Channel;
            // A value of -1 means there is no linked channel. Every use of linkedChan below is
            // guarded by that check.
            int linkedChan = device_config.DeviceIO.OutChannels[chan].LeftRightChannelIndex;

            // The bypass flag is stored for every message type, before the switch.
            device_config.EqBypass[chan] = (byte)e.EQBypass;
            switch (e.msgtype)
            {
               case 2: //Linked LR checkbox
                   
                        device_config.ChannelEq[device_config.Preset, chan].EQLinkLR = e.EQLinkLR;
                        if (linkedChan!=-1)
                            device_config.ChannelEq[device_config.Preset, linkedChan].EQLinkLR = e.EQLinkLR;
                        if (linkedChan != -1) device_config.EqBypass[linkedChan] = (byte)e.EQBypass;

                        // When linking is switched on, this channel's filters and pinpoints are
                        // copied onto the linked channel and sent, so both start out equal.
                        // Switching linking off copies and sends nothing.
                        if (device_config.ChannelEq[device_config.Preset, chan].EQLinkLR == 1)
                        {
                            if (linkedChan != -1)
                            {
                                // CopyTo overwrites the destination arrays in place and throws if
                                // they are shorter. Every channel's Filters and Pinpoints arrays
                                // must therefore be at least as long as the source.
                                device_config.ChannelEq[device_config.Preset, chan].Filters.CopyTo(device_config.ChannelEq[device_config.Preset, linkedChan].Filters, 0);
                                device_config.ChannelEq[device_config.Preset, chan].Pinpoints.CopyTo(device_config.ChannelEq[device_config.Preset, linkedChan].Pinpoints, 0);

                                Message.MsgEq(device_config.Preset, (byte)linkedChan, device_config.ChannelEq[device_config.Preset, linkedChan].Filters, device_config.EqBypass[linkedChan]);
                                if (device_config.DeviceIO.OutChannels[linkedChan].Bridged && device_config.DeviceIO.OutChannels[linkedChan].CanBridge == 1)
                                {
                                    device_config.ChannelEq[device_config.Preset, linkedChan].Filters.CopyTo(device_config.ChannelEq[device_config.Preset, linkedChan + 1].Filters, 0);
                                    device_config.ChannelEq[device_config.Preset, linkedChan].Pinpoints.CopyTo(device_config.ChannelEq[device_config.Preset, linkedChan + 1].Pinpoints, 0);

                                    if (linkedChan != -1) device_config.EqBypass[linkedChan + 1] = (byte)e.EQBypass;
                                    Message.MsgEq(device_config.Preset, (byte)(linkedChan + 1), device_config.ChannelEq[device_config.Preset, linkedChan + 1].Filters, device_config.EqBypass[linkedChan + 1]);
                                }
                            }
                        }
                    break;
                case 0: //eq toggled
                case 1: //eq linking changed
                case 3: //eq bypass changed
                    // A bypass change (type 3) keeps the stored filters and resends them only so
                    // the device gets the new bypass flag.
                    if (e.msgtype != 3)
                    {
                        e.Filters.CopyTo(device_config.ChannelEq[device_config.Preset, chan].Filters, 0);
                        e.Pinpoints.CopyTo(device_config.ChannelEq[device_config.Preset, chan].Pinpoints, 0);
                    }

                        Message.MsgEq(device_config.Preset, (byte)chan, device_config.ChannelEq[device_config.Preset, chan].Filters, device_config.EqBypass[chan]);
                    
                    // Pinpoint info and the link flag are sent only for linking changes (type 1).
                    if (e.msgtype == 1)
                    {
                        Message.MsgEqInfo(device_config.Preset, (byte)chan, device_config.ChannelEq[device_config.Preset, chan].Pinpoints, device_config.ChannelEq[device_config.Preset, chan].EQLinkLR);
                    }
                    
                    // The partner receives this channel's stored copy, not e.Filters. With type 3
                    // it therefore gets this channel's existing filters together with the new
                    // bypass flag.
                    if (device_config.DeviceIO.OutChannels[chan].Bridged && device_config.DeviceIO.OutChannels[chan].CanBridge == 1)
                    {
                        device_config.ChannelEq[device_config.Preset, chan].Filters.CopyTo(device_config.ChannelEq[device_config.Preset, chan + 1].Filters, 0);
                        device_config.ChannelEq[device_config.Preset, chan].Pinpoints.CopyTo(device_config.ChannelEq[device_config.Preset, chan + 1].Pinpoints, 0);
                        device_config.EqBypass[chan + 1] = (byte)e.EQBypass;

                        Message.MsgEq(device_config.Preset, (byte)(chan + 1), device_config.ChannelEq[device_config.Preset, chan + 1].Filters, device_config.EqBypass[chan + 1]);

                        if (e.msgtype == 1)
                        {
                            Message.MsgEqInfo(device_config.Preset, (byte)(chan + 1), device_config.ChannelEq[device_config.Preset, chan + 1].Pinpoints, device_config.ChannelEq[device_config.Preset, chan + 1].EQLinkLR);
                        }
                    }

                    // With linking on, the linked channel gets the event's filters directly. For
                    // type 3 it keeps its own filters and only its bypass flag changes.
                    if (device_config.ChannelEq[device_config.Preset, chan].EQLinkLR == 1)
                    {
                        if (linkedChan != -1)
                        {
                            if (e.msgtype != 3)
                            {
                                e.Filters.CopyTo(device_config.ChannelEq[device_config.Preset, linkedChan].Filters, 0);
                                e.Pinpoints.CopyTo(device_config.ChannelEq[device_config.Preset, linkedChan].Pinpoints, 0);
                            }
                            
                            if (linkedChan != -1) device_config.EqBypass[linkedChan] = (byte)e.EQBypass;

                            Message.MsgEq(device_config.Preset, (byte)linkedChan, device_config.ChannelEq[device_config.Preset, linkedChan].Filters, device_config.EqBypass[linkedChan]);
                            if (e.msgtype == 1)
                            {
                                Message.MsgEqInfo(device_config.Preset, (byte)linkedChan, device_config.ChannelEq[device_config.Preset, linkedChan].Pinpoints, device_config.ChannelEq[device_config.Preset, linkedChan].EQLinkLR);
                            }
                            // The linked channel's bridged partner is copied from the linked
                            // channel's stored arrays. It therefore follows the linked channel
                            // even when a type 3 message left those filters unchanged.
                            if (device_config.DeviceIO.OutChannels[linkedChan].Bridged && device_config.DeviceIO.OutChannels[linkedChan].CanBridge == 1)
                            {
                                device_config.ChannelEq[device_config.Preset, linkedChan].Filters.CopyTo(device_config.ChannelEq[device_config.Preset, linkedChan + 1].Filters, 0);
                                device_config.ChannelEq[device_config.Preset, linkedChan].Pinpoints.CopyTo(device_config.ChannelEq[device_config.Preset, linkedChan + 1].Pinpoints, 0);
                                if (linkedChan != -1) device_config.EqBypass[linkedChan+1] = (byte)e.EQBypass;
                                Message.MsgEq(device_config.Preset, (byte)(linkedChan + 1), device_config.ChannelEq[device_config.Preset, linkedChan+1].Filters, device_config.EqBypass[linkedChan + 1]);
                                if (e.msgtype == 1)
                                {
                                    Message.MsgEqInfo(device_config.Preset, (byte)(linkedChan + 1), device_config.ChannelEq[device_config.Preset, linkedChan+1].Pinpoints, device_config.ChannelEq[device_config.Preset, linkedChan+1].EQLinkLR);
                                }


                            }
                        }
                    }
                    break;

            }
      }
        #endregion
    }
}
