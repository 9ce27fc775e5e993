/*
 * Handles a crossover change raised by the filter settings control. Depending on the event, it
 * either clears left/right link flags or stores new low-pass and high-pass settings for the
 * selected channel in the active preset and passes them to Message.MsgXo. All channel records live
 * in device_config.ChannelXo, indexed by [Preset, channel], and each change fans out in a fixed
 * order: the channel, its bridged partner at index + 1, its left/right counterpart, then, in
 * working mode 0, the band neighbours one and two steps away, each with their own bridged and
 * linked partners. A local list of touched channels stops the two-step passes from overwriting
 * channels already set. Finally, the crossover curves of the edited channel and of up to three
 * marked channels are handed to the equalizer graph.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Microsoft.Win32;
using USBCommLib;
using TelteZo;
using SensitivityCtrl;
using WizardCtrl;
using CarConfigCtrl;
using System.Windows.Forms;
using ChannelsListCtrl;
using LevelsCtrl;
using FilterSettingsCtrl;
using DraggingEqualizerCtrl;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;

namespace DspAmp
{
    public partial class MainWindow : Window
    {
        // Call backs
        #region Call backs
        #region FilterSettings
        private void FilterSettingsItem_CrossoverEvent(object sender, CrossoverEventArgs e)
        {
            // A message type of 3 with a link flag of 0 is treated as an unlink only. Link flags
            // are cleared, and no filter values, coefficients or device messages are touched; the
            // graph is not redrawn on this path. Any other combination takes the full update path
            // in the else branch, including type 3 with a link flag of 1.
            if (e.MessageType == 3 && e.XOLinkLR == 0)
            {
                // Stores the incoming flag on the edited channel for the active preset; on this
                // path that flag is always 0.
                device_config.ChannelXo[device_config.Preset, device_config.Channel].XOLinkLR = e.XOLinkLR;
                // A channel counts as bridged only when Bridged is set and CanBridge equals 1, and
                // its partner is always the next index, Channel + 1. Every bridged copy in this
                // method is guarded by this same two-part test.
                if ((device_config.DeviceIO.OutChannels[device_config.Channel].Bridged) && (device_config.DeviceIO.OutChannels[device_config.Channel].CanBridge == 1))
                {
                    // The bridged partner's flag is cleared as well, so both halves of the pair
                    // hold the same link state.
                    device_config.ChannelXo[device_config.Preset, device_config.Channel + 1].XOLinkLR = 0;
                }
                // Get_LR_ChannelIndex gives the left/right counterpart of the edited channel. Its
                // flag is cleared here too, so a later edit on the counterpart does not take the
                // linked path and copy its settings over this channel.
                int LrCh = device_config.Get_LR_ChannelIndex(device_config.Channel);
                if (LrCh != -1)
                    device_config.ChannelXo[device_config.Preset, LrCh].XOLinkLR = 0;
                // The same bridge test is applied to the counterpart, and the cleared flag goes to
                // its partner at LrCh + 1.
                if ((LrCh != -1) && (device_config.DeviceIO.OutChannels[LrCh].Bridged) && (device_config.DeviceIO.OutChannels[LrCh].CanBridge == 1))
                {
                    device_config.ChannelXo[device_config.Preset, LrCh + 1].XOLinkLR = 0;
                }
            }
            else
            {
                // Collects every channel index written during this event. Only the two-step
                // neighbour passes consult it, through Contains, to skip channels that an earlier
                // step already set. An example is the edited channel coming back as a neighbour of
                // its own neighbour. An index added twice does not change the result of Contains.
                List<int> XO_settings_changed = new List<int>();
                // The edited channel takes every field straight from the event: filter type and
                // model, low-pass and high-pass frequency and slope indices, phase inversion and
                // link flag. These must all be stored before MsgXo below, because that call is
                // given the whole record.
                device_config.ChannelXo[device_config.Preset, device_config.Channel].FilterType = e.FilterType;
                device_config.ChannelXo[device_config.Preset, device_config.Channel].FilterModel = e.FilterModel;
                device_config.ChannelXo[device_config.Preset, device_config.Channel].LpFr = e.LPFc;
                device_config.ChannelXo[device_config.Preset, device_config.Channel].LpSl = e.LPSl;
                device_config.ChannelXo[device_config.Preset, device_config.Channel].HpFr = e.HPFc;
                device_config.ChannelXo[device_config.Preset, device_config.Channel].HpSl = e.HPSl;
                device_config.ChannelXo[device_config.Preset, device_config.Channel].InvertPhase = e.InvertPhase;
                device_config.ChannelXo[device_config.Preset, device_config.Channel].XOLinkLR = e.XOLinkLR;
                // The six low-pass and six high-pass coefficients arrive as floats in e.LpAbc and
                // e.HpAbc and are turned into 32-bit words by Utils.Float2UInt_32. Positions 0, 1,
                // 3 and 4 use the arguments (1, 31), and positions 2 and 5 use (0, 32). Every
                // conversion block in this method repeats that exact pattern, so a change here
                // must be mirrored in all of them.
                device_config.ChannelXo[device_config.Preset, device_config.Channel].LpParams[0] = Utils.Float2UInt_32(1, 31, e.LpAbc[0]);
                device_config.ChannelXo[device_config.Preset, device_config.Channel].LpParams[1] = Utils.Float2UInt_32(1, 31, e.LpAbc[1]);
                device_config.ChannelXo[device_config.Preset, device_config.Channel].LpParams[2] = Utils.Float2UInt_32(0, 32, e.LpAbc[2]);
                device_config.ChannelXo[device_config.Preset, device_config.Channel].LpParams[3] = Utils.Float2UInt_32(1, 31, e.LpAbc[3]);
                device_config.ChannelXo[device_config.Preset, device_config.Channel].LpParams[4] = Utils.Float2UInt_32(1, 31, e.LpAbc[4]);
                device_config.ChannelXo[device_config.Preset, device_config.Channel].LpParams[5] = Utils.Float2UInt_32(0, 32, e.LpAbc[5]);
                // The high-pass array follows the same per-position argument pattern as the
                // low-pass array above.
                device_config.ChannelXo[device_config.Preset, device_config.Channel].HpParams[0] = Utils.Float2UInt_32(1, 31, e.HpAbc[0]);
                device_config.ChannelXo[device_config.Preset, device_config.Channel].HpParams[1] = Utils.Float2UInt_32(1, 31, e.HpAbc[1]);
                device_config.ChannelXo[device_config.Preset, device_config.Channel].HpParams[2] = Utils.Float2UInt_32(0, 32, e.HpAbc[2]);
                device_config.ChannelXo[device_config.Preset, device_config.Channel].HpParams[3] = Utils.Float2UInt_32(1, 31, e.HpAbc[3]);
                device_config.ChannelXo[device_config.Preset, device_config.Channel].HpParams[4] = Utils.Float2UInt_32(1, 31, e.HpAbc[4]);
                device_config.ChannelXo[device_config.Preset, device_config.Channel].HpParams[5] = Utils.Float2UInt_32(0, 32, e.HpAbc[5]);
                // Sends the completed record for the edited channel. Channel is narrowed to byte
                // for the call, so the index must fit in 0 to 255.
                Message.MsgXo(device_config.Preset, device_config.Channel, device_config.ChannelXo[device_config.Preset, device_config.Channel]);
                // Added before any neighbour pass runs, so the two-step passes see the edited
                // channel as already done and never recompute it from a neighbour's values.
                XO_settings_changed.Add(device_config.Channel);
                // Brings the phase-inversion indicator in the channel list into line with the
                // event's InvertPhase value for the edited channel.
                ChannelsListItem.SetInvChannel(device_config.Channel, e.InvertPhase);
                // The bridged partner at Channel + 1 mirrors the edited channel. Its scalar fields
                // come from the event, and its coefficients are copied from the arrays just
                // converted, so the conversion runs only once for the pair.
                if ((device_config.DeviceIO.OutChannels[device_config.Channel].Bridged) && (device_config.DeviceIO.OutChannels[device_config.Channel].CanBridge == 1))
                {
                    device_config.ChannelXo[device_config.Preset, device_config.Channel + 1].FilterType = e.FilterType;
                    device_config.ChannelXo[device_config.Preset, device_config.Channel + 1].FilterModel = e.FilterModel;
                    device_config.ChannelXo[device_config.Preset, device_config.Channel + 1].LpFr = e.LPFc;
                    device_config.ChannelXo[device_config.Preset, device_config.Channel + 1].LpSl = e.LPSl;
                    device_config.ChannelXo[device_config.Preset, device_config.Channel + 1].HpFr = e.HPFc;
                    device_config.ChannelXo[device_config.Preset, device_config.Channel + 1].HpSl = e.HPSl;
                    device_config.ChannelXo[device_config.Preset, device_config.Channel + 1].InvertPhase = e.InvertPhase;
                    device_config.ChannelXo[device_config.Preset, device_config.Channel + 1].XOLinkLR = e.XOLinkLR;
                    // CopyTo writes element by element into the partner's own arrays from index 0
                    // instead of sharing one array. It must come after the conversions above;
                    // otherwise the partner would receive the previous coefficients.
                    device_config.ChannelXo[device_config.Preset, device_config.Channel].LpParams.CopyTo(device_config.ChannelXo[device_config.Preset, device_config.Channel + 1].LpParams, 0);
                    device_config.ChannelXo[device_config.Preset, device_config.Channel].HpParams.CopyTo(device_config.ChannelXo[device_config.Preset, device_config.Channel + 1].HpParams, 0);
                    // The partner is sent with its own index, cast to byte, and then recorded as
                    // touched.
                    Message.MsgXo(device_config.Preset, (byte)(device_config.Channel + 1), device_config.ChannelXo[device_config.Preset, device_config.Channel + 1]);
                    XO_settings_changed.Add(device_config.Channel + 1);
                }
                // Reads the flag that was just stored from e.XOLinkLR, so linking follows the
                // event rather than the channel's earlier state.
                if (device_config.ChannelXo[device_config.Preset, device_config.Channel].XOLinkLR == 1)
                {
                    // Counterpart of the edited channel, the same lookup that the unlink path
                    // uses.
                    int LrCh = device_config.Get_LR_ChannelIndex(device_config.Channel);
                    // Any counterpart index outside 0 to 8 skips the linked copy entirely,
                    // including the counterpart's bridged partner.
                    if ((0 <= LrCh) && (LrCh <= 8))
                    {
                        // The linked counterpart receives the same event values as the edited
                        // channel. Its coefficients are converted again from e.LpAbc and e.HpAbc
                        // with the same argument pattern rather than copied from the edited
                        // channel.
                        device_config.ChannelXo[device_config.Preset, LrCh].FilterType = e.FilterType;
                        device_config.ChannelXo[device_config.Preset, LrCh].FilterModel = e.FilterModel;
                        device_config.ChannelXo[device_config.Preset, LrCh].LpFr = e.LPFc;
                        device_config.ChannelXo[device_config.Preset, LrCh].LpSl = e.LPSl;
                        device_config.ChannelXo[device_config.Preset, LrCh].HpFr = e.HPFc;
                        device_config.ChannelXo[device_config.Preset, LrCh].HpSl = e.HPSl;
                        device_config.ChannelXo[device_config.Preset, LrCh].InvertPhase = e.InvertPhase;
                        device_config.ChannelXo[device_config.Preset, LrCh].XOLinkLR = e.XOLinkLR;
                        device_config.ChannelXo[device_config.Preset, LrCh].LpParams[0] = Utils.Float2UInt_32(1, 31, e.LpAbc[0]);
                        device_config.ChannelXo[device_config.Preset, LrCh].LpParams[1] = Utils.Float2UInt_32(1, 31, e.LpAbc[1]);
                        device_config.ChannelXo[device_config.Preset, LrCh].LpParams[2] = Utils.Float2UInt_32(0, 32, e.LpAbc[2]);
                        device_config.ChannelXo[device_config.Preset, LrCh].LpParams[3] = Utils.Float2UInt_32(1, 31, e.LpAbc[3]);
                        device_config.ChannelXo[device_config.Preset, LrCh].LpParams[4] = Utils.Float2UInt_32(1, 31, e.LpAbc[4]);
                        device_config.ChannelXo[device_config.Preset, LrCh].LpParams[5] = Utils.Float2UInt_32(0, 32, e.LpAbc[5]);
                        device_config.ChannelXo[device_config.Preset, LrCh].HpParams[0] = Utils.Float2UInt_32(1, 31, e.HpAbc[0]);
                        device_config.ChannelXo[device_config.Preset, LrCh].HpParams[1] = Utils.Float2UInt_32(1, 31, e.HpAbc[1]);
                        device_config.ChannelXo[device_config.Preset, LrCh].HpParams[2] = Utils.Float2UInt_32(0, 32, e.HpAbc[2]);
                        device_config.ChannelXo[device_config.Preset, LrCh].HpParams[3] = Utils.Float2UInt_32(1, 31, e.HpAbc[3]);
                        device_config.ChannelXo[device_config.Preset, LrCh].HpParams[4] = Utils.Float2UInt_32(1, 31, e.HpAbc[4]);
                        device_config.ChannelXo[device_config.Preset, LrCh].HpParams[5] = Utils.Float2UInt_32(0, 32, e.HpAbc[5]);
                        // Sent only after every field and both coefficient arrays are written,
                        // then recorded as touched.
                        Message.MsgXo(device_config.Preset, (byte)LrCh, device_config.ChannelXo[device_config.Preset, LrCh]);
                        XO_settings_changed.Add(LrCh);
                        // Keeps the counterpart's phase indicator in the channel list in step with
                        // the edited channel's.
                        ChannelsListItem.SetInvChannel(LrCh, e.InvertPhase);
                        // The counterpart's own bridged partner at LrCh + 1 copies everything from
                        // LrCh, coefficients included, once LrCh is complete.
                        if ((device_config.DeviceIO.OutChannels[LrCh].Bridged) && (device_config.DeviceIO.OutChannels[LrCh].CanBridge == 1))
                        {
                            device_config.ChannelXo[device_config.Preset, LrCh + 1].FilterType = e.FilterType;
                            device_config.ChannelXo[device_config.Preset, LrCh + 1].FilterModel = e.FilterModel;
                            device_config.ChannelXo[device_config.Preset, LrCh + 1].LpFr = e.LPFc;
                            device_config.ChannelXo[device_config.Preset, LrCh + 1].LpSl = e.LPSl;
                            device_config.ChannelXo[device_config.Preset, LrCh + 1].HpFr = e.HPFc;
                            device_config.ChannelXo[device_config.Preset, LrCh + 1].HpSl = e.HPSl;
                            device_config.ChannelXo[device_config.Preset, LrCh + 1].InvertPhase = e.InvertPhase;
                            device_config.ChannelXo[device_config.Preset, LrCh + 1].XOLinkLR = e.XOLinkLR;
                            device_config.ChannelXo[device_config.Preset, LrCh].LpParams.CopyTo(device_config.ChannelXo[device_config.Preset, LrCh + 1].LpParams, 0);
                            device_config.ChannelXo[device_config.Preset, LrCh].HpParams.CopyTo(device_config.ChannelXo[device_config.Preset, LrCh + 1].HpParams, 0);
                            Message.MsgXo(device_config.Preset, (byte)(LrCh + 1), device_config.ChannelXo[device_config.Preset, LrCh + 1]);
                            XO_settings_changed.Add(LrCh + 1);
                        }
                    }
                }

                // Band-neighbour propagation runs only in working mode 0. In any other mode, only
                // the edited channel, its bridged partner and its linked counterpart change. There
                // are four passes in fixed order: the higher-band neighbour, the lower-band
                // neighbour, then the neighbours of each of those. A band index of -1 skips the
                // matching pass, and so does an unset (-1) corner on the side a pass copies.
                if (device_config.WorkingMode == 0)
                {
                    // First pass: the channel in the next higher band gets its high-pass corner
                    // matched to the edited channel's low-pass corner.
                    if (!(device_config.DeviceIO.OutChannels[device_config.Channel].HigherBandChannelIndex == -1) && device_config.ChannelXo[device_config.Preset, device_config.Channel].LpFr >= 0)
                    {
                        // EditCh is the edited channel and NearCh its higher-band neighbour.
                        int EditCh = device_config.Channel;
                        float[] abc_LP;
                        float[] abc_HP;
                        int NearCh = device_config.DeviceIO.OutChannels[device_config.Channel].HigherBandChannelIndex;
                        // The neighbour's high-pass frequency and slope indices take the edited
                        // channel's low-pass values, and the filter model is shared. For example,
                        // if the edited channel low-passes at frequency index 20 with slope index
                        // 3, the neighbour now high-passes at index 20 with slope index 3. The
                        // neighbour's own low-pass settings, filter type and phase stay as they
                        // were.
                        device_config.ChannelXo[device_config.Preset, NearCh].HpFr = device_config.ChannelXo[device_config.Preset, EditCh].LpFr;
                        device_config.ChannelXo[device_config.Preset, NearCh].HpSl = device_config.ChannelXo[device_config.Preset, EditCh].LpSl;
                        device_config.ChannelXo[device_config.Preset, NearCh].FilterModel = device_config.ChannelXo[device_config.Preset, EditCh].FilterModel;
                        // The neighbour's coefficients are recomputed from its full record, so
                        // both arrays are replaced. The result depends on the neighbour's own
                        // filter type, low-pass side and phase flag as well as on the new
                        // high-pass values.
                        FilterSettingsCtrl.ReferenceFilterSettings.CalculateParameters(device_config.ChannelXo[device_config.Preset, NearCh].FilterType,
                                                                                   device_config.ChannelXo[device_config.Preset, NearCh].FilterModel,
                                                                                   device_config.ChannelXo[device_config.Preset, NearCh].LpFr, device_config.ChannelXo[device_config.Preset, NearCh].LpSl,
                                                                                   device_config.ChannelXo[device_config.Preset, NearCh].HpFr, device_config.ChannelXo[device_config.Preset, NearCh].HpSl,
                                                                                   device_config.ChannelXo[device_config.Preset, NearCh].InvertPhase, out abc_LP, out abc_HP);
                        // The computed arrays are converted with the same per-position argument
                        // pattern used for the edited channel.
                        device_config.ChannelXo[device_config.Preset, NearCh].LpParams[0] = Utils.Float2UInt_32(1, 31, abc_LP[0]);
                        device_config.ChannelXo[device_config.Preset, NearCh].LpParams[1] = Utils.Float2UInt_32(1, 31, abc_LP[1]);
                        device_config.ChannelXo[device_config.Preset, NearCh].LpParams[2] = Utils.Float2UInt_32(0, 32, abc_LP[2]);
                        device_config.ChannelXo[device_config.Preset, NearCh].LpParams[3] = Utils.Float2UInt_32(1, 31, abc_LP[3]);
                        device_config.ChannelXo[device_config.Preset, NearCh].LpParams[4] = Utils.Float2UInt_32(1, 31, abc_LP[4]);
                        device_config.ChannelXo[device_config.Preset, NearCh].LpParams[5] = Utils.Float2UInt_32(0, 32, abc_LP[5]);
                        device_config.ChannelXo[device_config.Preset, NearCh].HpParams[0] = Utils.Float2UInt_32(1, 31, abc_HP[0]);
                        device_config.ChannelXo[device_config.Preset, NearCh].HpParams[1] = Utils.Float2UInt_32(1, 31, abc_HP[1]);
                        device_config.ChannelXo[device_config.Preset, NearCh].HpParams[2] = Utils.Float2UInt_32(0, 32, abc_HP[2]);
                        device_config.ChannelXo[device_config.Preset, NearCh].HpParams[3] = Utils.Float2UInt_32(1, 31, abc_HP[3]);
                        device_config.ChannelXo[device_config.Preset, NearCh].HpParams[4] = Utils.Float2UInt_32(1, 31, abc_HP[4]);
                        device_config.ChannelXo[device_config.Preset, NearCh].HpParams[5] = Utils.Float2UInt_32(0, 32, abc_HP[5]);
                        // Sent only once the coefficients are in place, then recorded as touched
                        // so the two-step passes skip it.
                        Message.MsgXo(device_config.Preset, (byte)NearCh, device_config.ChannelXo[device_config.Preset, NearCh]);
                        XO_settings_changed.Add(NearCh);
                        // The neighbour's bridged partner receives only the high-pass indices and
                        // the model, plus copies of both coefficient arrays. Its filter type,
                        // low-pass indices and phase field are left unchanged.
                        if ((device_config.DeviceIO.OutChannels[NearCh].Bridged) && (device_config.DeviceIO.OutChannels[NearCh].CanBridge == 1))
                        {
                            // These values are read from the neighbour after it was updated, so
                            // the partner gets the edited channel's low-pass values through it.
                            device_config.ChannelXo[device_config.Preset, NearCh + 1].HpFr = device_config.ChannelXo[device_config.Preset, NearCh].HpFr;
                            device_config.ChannelXo[device_config.Preset, NearCh + 1].HpSl = device_config.ChannelXo[device_config.Preset, NearCh].HpSl;
                            device_config.ChannelXo[device_config.Preset, NearCh + 1].FilterModel = device_config.ChannelXo[device_config.Preset, NearCh].FilterModel;
                            device_config.ChannelXo[device_config.Preset, NearCh].LpParams.CopyTo(device_config.ChannelXo[device_config.Preset, NearCh + 1].LpParams, 0);
                            device_config.ChannelXo[device_config.Preset, NearCh].HpParams.CopyTo(device_config.ChannelXo[device_config.Preset, NearCh + 1].HpParams, 0);
                            Message.MsgXo(device_config.Preset, (byte)(NearCh + 1), device_config.ChannelXo[device_config.Preset, NearCh + 1]);
                            XO_settings_changed.Add(NearCh + 1);
                        }
                        // The neighbour's own link flag decides whether its left/right counterpart
                        // follows. The edited channel's flag plays no part here.
                        if (device_config.ChannelXo[device_config.Preset, NearCh].XOLinkLR == 1)
                        {
                            // The neighbour's counterpart is looked up and checked against 0 to 8,
                            // as elsewhere.
                            int LrCh = device_config.Get_LR_ChannelIndex(NearCh);
                            if ((0 <= LrCh) && (LrCh <= 8))
                            {
                                // The counterpart takes the neighbour's high-pass indices and
                                // model as scalars.
                                device_config.ChannelXo[device_config.Preset, LrCh].HpFr = device_config.ChannelXo[device_config.Preset, NearCh].HpFr;
                                device_config.ChannelXo[device_config.Preset, LrCh].HpSl = device_config.ChannelXo[device_config.Preset, NearCh].HpSl;
                                device_config.ChannelXo[device_config.Preset, LrCh].FilterModel = device_config.ChannelXo[device_config.Preset, NearCh].FilterModel;
                                // Coefficients are copied from NearCh rather than recalculated. The
                                // counterpart's arrays therefore reflect NearCh's filter type,
                                // low-pass side and phase setting, not its own fields.
                                device_config.ChannelXo[device_config.Preset, NearCh].LpParams.CopyTo(device_config.ChannelXo[device_config.Preset, LrCh].LpParams, 0);
                                device_config.ChannelXo[device_config.Preset, NearCh].HpParams.CopyTo(device_config.ChannelXo[device_config.Preset, LrCh].HpParams, 0);
                                Message.MsgXo(device_config.Preset, (byte)LrCh, device_config.ChannelXo[device_config.Preset, LrCh]);
                                XO_settings_changed.Add(LrCh);
                                // The chain continues to the counterpart's bridged partner with
                                // the same high-pass-only copy taken from LrCh.
                                if ((device_config.DeviceIO.OutChannels[LrCh].Bridged) && (device_config.DeviceIO.OutChannels[LrCh].CanBridge == 1))
                                {
                                    device_config.ChannelXo[device_config.Preset, LrCh + 1].HpFr = device_config.ChannelXo[device_config.Preset, LrCh].HpFr;
                                    device_config.ChannelXo[device_config.Preset, LrCh + 1].HpSl = device_config.ChannelXo[device_config.Preset, LrCh].HpSl;
                                    device_config.ChannelXo[device_config.Preset, LrCh + 1].FilterModel = device_config.ChannelXo[device_config.Preset, LrCh].FilterModel;
                                    device_config.ChannelXo[device_config.Preset, LrCh].LpParams.CopyTo(device_config.ChannelXo[device_config.Preset, LrCh + 1].LpParams, 0);
                                    device_config.ChannelXo[device_config.Preset, LrCh].HpParams.CopyTo(device_config.ChannelXo[device_config.Preset, LrCh + 1].HpParams, 0);
                                    Message.MsgXo(device_config.Preset, (byte)(LrCh + 1), device_config.ChannelXo[device_config.Preset, LrCh + 1]);
                                    XO_settings_changed.Add(LrCh + 1);
                                }
                            }
                        }
                    }
                    // Second pass, the mirror of the first: the lower-band neighbour gets a
                    // low-pass corner equal to the edited channel's high-pass corner.
                    if (!(device_config.DeviceIO.OutChannels[device_config.Channel].LowerBandChannelIndex == -1) && device_config.ChannelXo[device_config.Preset, device_config.Channel].HpFr >= 0)
                    {
                        // Here NearCh is the edited channel's lower-band neighbour.
                        int EditCh = device_config.Channel;
                        float[] abc_LP;
                        float[] abc_HP;
                        int NearCh = device_config.DeviceIO.OutChannels[device_config.Channel].LowerBandChannelIndex;
                        // For example, an edited channel that high-passes at frequency index 12
                        // with slope index 2 makes the lower neighbour low-pass at index 12 with
                        // slope index 2. The neighbour's high-pass settings are left as they were.
                        device_config.ChannelXo[device_config.Preset, NearCh].LpFr = device_config.ChannelXo[device_config.Preset, EditCh].HpFr;
                        device_config.ChannelXo[device_config.Preset, NearCh].LpSl = device_config.ChannelXo[device_config.Preset, EditCh].HpSl;
                        device_config.ChannelXo[device_config.Preset, NearCh].FilterModel = device_config.ChannelXo[device_config.Preset, EditCh].FilterModel;
                        // A full recomputation from the neighbour's record, as in the first pass,
                        // so its unchanged high-pass side is re-derived too.
                        FilterSettingsCtrl.ReferenceFilterSettings.CalculateParameters(device_config.ChannelXo[device_config.Preset, NearCh].FilterType,
                                                                                   device_config.ChannelXo[device_config.Preset, NearCh].FilterModel,
                                                                                   device_config.ChannelXo[device_config.Preset, NearCh].LpFr, device_config.ChannelXo[device_config.Preset, NearCh].LpSl,
                                                                                   device_config.ChannelXo[device_config.Preset, NearCh].HpFr, device_config.ChannelXo[device_config.Preset, NearCh].HpSl,
                                                                                   device_config.ChannelXo[device_config.Preset, NearCh].InvertPhase, out abc_LP, out abc_HP);
                        // The same conversion pattern is applied to the lower neighbour's computed
                        // arrays.
                        device_config.ChannelXo[device_config.Preset, NearCh].LpParams[0] = Utils.Float2UInt_32(1, 31, abc_LP[0]);
                        device_config.ChannelXo[device_config.Preset, NearCh].LpParams[1] = Utils.Float2UInt_32(1, 31, abc_LP[1]);
                        device_config.ChannelXo[device_config.Preset, NearCh].LpParams[2] = Utils.Float2UInt_32(0, 32, abc_LP[2]);
                        device_config.ChannelXo[device_config.Preset, NearCh].LpParams[3] = Utils.Float2UInt_32(1, 31, abc_LP[3]);
                        device_config.ChannelXo[device_config.Preset, NearCh].LpParams[4] = Utils.Float2UInt_32(1, 31, abc_LP[4]);
                        device_config.ChannelXo[device_config.Preset, NearCh].LpParams[5] = Utils.Float2UInt_32(0, 32, abc_LP[5]);
                        device_config.ChannelXo[device_config.Preset, NearCh].HpParams[0] = Utils.Float2UInt_32(1, 31, abc_HP[0]);
                        device_config.ChannelXo[device_config.Preset, NearCh].HpParams[1] = Utils.Float2UInt_32(1, 31, abc_HP[1]);
                        device_config.ChannelXo[device_config.Preset, NearCh].HpParams[2] = Utils.Float2UInt_32(0, 32, abc_HP[2]);
                        device_config.ChannelXo[device_config.Preset, NearCh].HpParams[3] = Utils.Float2UInt_32(1, 31, abc_HP[3]);
                        device_config.ChannelXo[device_config.Preset, NearCh].HpParams[4] = Utils.Float2UInt_32(1, 31, abc_HP[4]);
                        device_config.ChannelXo[device_config.Preset, NearCh].HpParams[5] = Utils.Float2UInt_32(0, 32, abc_HP[5]);
                        // Sent and marked as touched, so the later two-step passes do not
                        // recompute it.
                        Message.MsgXo(device_config.Preset, (byte)NearCh, device_config.ChannelXo[device_config.Preset, NearCh]);
                        XO_settings_changed.Add(NearCh);
                        // The bridged partner copies only the low-pass side and model, plus both
                        // coefficient arrays.
                        if ((device_config.DeviceIO.OutChannels[NearCh].Bridged) && (device_config.DeviceIO.OutChannels[NearCh].CanBridge == 1))
                        {
                            device_config.ChannelXo[device_config.Preset, NearCh + 1].LpFr = device_config.ChannelXo[device_config.Preset, NearCh].LpFr;
                            device_config.ChannelXo[device_config.Preset, NearCh + 1].LpSl = device_config.ChannelXo[device_config.Preset, NearCh].LpSl;
                            device_config.ChannelXo[device_config.Preset, NearCh + 1].FilterModel = device_config.ChannelXo[device_config.Preset, NearCh].FilterModel;
                            device_config.ChannelXo[device_config.Preset, NearCh].LpParams.CopyTo(device_config.ChannelXo[device_config.Preset, NearCh + 1].LpParams, 0);
                            device_config.ChannelXo[device_config.Preset, NearCh].HpParams.CopyTo(device_config.ChannelXo[device_config.Preset, NearCh + 1].HpParams, 0);
                            Message.MsgXo(device_config.Preset, (byte)(NearCh + 1), device_config.ChannelXo[device_config.Preset, NearCh + 1]);
                            XO_settings_changed.Add(NearCh + 1);
                        }
                        // The lower neighbour's own link flag decides whether its counterpart
                        // follows. Values flow from NearCh to the counterpart, then on to that
                        // counterpart's bridged partner.
                        if (device_config.ChannelXo[device_config.Preset, NearCh].XOLinkLR == 1)
                        {
                            int LrCh = device_config.Get_LR_ChannelIndex(NearCh);
                            if ((0 <= LrCh) && (LrCh <= 8))
                            {
                                // Low-pass indices and model are copied as scalars, and
                                // coefficients are copied rather than recomputed.
                                device_config.ChannelXo[device_config.Preset, LrCh].LpFr = device_config.ChannelXo[device_config.Preset, NearCh].LpFr;
                                device_config.ChannelXo[device_config.Preset, LrCh].LpSl = device_config.ChannelXo[device_config.Preset, NearCh].LpSl;
                                device_config.ChannelXo[device_config.Preset, LrCh].FilterModel = device_config.ChannelXo[device_config.Preset, NearCh].FilterModel;
                                device_config.ChannelXo[device_config.Preset, NearCh].LpParams.CopyTo(device_config.ChannelXo[device_config.Preset, LrCh].LpParams, 0);
                                device_config.ChannelXo[device_config.Preset, NearCh].HpParams.CopyTo(device_config.ChannelXo[device_config.Preset, LrCh].HpParams, 0);
                                Message.MsgXo(device_config.Preset, (byte)LrCh, device_config.ChannelXo[device_config.Preset, LrCh]);
                                XO_settings_changed.Add(LrCh);
                                // Same bridge test, copying the low-pass side from LrCh to LrCh + 1.
                                if ((device_config.DeviceIO.OutChannels[LrCh].Bridged) && (device_config.DeviceIO.OutChannels[LrCh].CanBridge == 1))
                                {
                                    device_config.ChannelXo[device_config.Preset, LrCh + 1].LpFr = device_config.ChannelXo[device_config.Preset, LrCh].LpFr;
                                    device_config.ChannelXo[device_config.Preset, LrCh + 1].LpSl = device_config.ChannelXo[device_config.Preset, LrCh].LpSl;
                                    device_config.ChannelXo[device_config.Preset, LrCh + 1].FilterModel = device_config.ChannelXo[device_config.Preset, LrCh].FilterModel;
                                    device_config.ChannelXo[device_config.Preset, LrCh].LpParams.CopyTo(device_config.ChannelXo[device_config.Preset, LrCh + 1].LpParams, 0);
                                    device_config.ChannelXo[device_config.Preset, LrCh].HpParams.CopyTo(device_config.ChannelXo[device_config.Preset, LrCh + 1].HpParams, 0);
                                    Message.MsgXo(device_config.Preset, (byte)(LrCh + 1), device_config.ChannelXo[device_config.Preset, LrCh + 1]);
                                    XO_settings_changed.Add(LrCh + 1);
                                }
                            }
                        }
                    }
                    // Third pass, two steps up from the edited channel. NearCh here holds the
                    // higher-band neighbour already updated in the first pass, and FarCh takes
                    // each of that neighbour's own neighbours in turn.
                    if (!(device_config.DeviceIO.OutChannels[device_config.Channel].HigherBandChannelIndex == -1))
                    {
                        int NearCh = device_config.DeviceIO.OutChannels[device_config.Channel].HigherBandChannelIndex;
                        float[] abc_LP;
                        float[] abc_HP;
                        // The neighbour's own higher-band channel is the one two steps up. It gets
                        // the same corner-matching rule as the first pass, one step further out.
                        if (!(device_config.DeviceIO.OutChannels[NearCh].HigherBandChannelIndex == -1))
                        {
                            int FarCh = device_config.DeviceIO.OutChannels[NearCh].HigherBandChannelIndex;
                            // Skipped when the index is already in the touched list, for example
                            // when that channel was set earlier in this event as a bridged partner
                            // or linked counterpart.
                            if (!XO_settings_changed.Contains(FarCh) && device_config.ChannelXo[device_config.Preset, NearCh].LpFr >= 0)
                            {
                                // Uses the neighbour's low-pass values as they stand. The first
                                // pass changed only the neighbour's high-pass side and model, so
                                // these are its existing low-pass settings.
                                device_config.ChannelXo[device_config.Preset, FarCh].HpFr = device_config.ChannelXo[device_config.Preset, NearCh].LpFr;
                                device_config.ChannelXo[device_config.Preset, FarCh].HpSl = device_config.ChannelXo[device_config.Preset, NearCh].LpSl;
                                device_config.ChannelXo[device_config.Preset, FarCh].FilterModel = device_config.ChannelXo[device_config.Preset, NearCh].FilterModel;
                                // The two-step channel's coefficients are recomputed from its full
                                // record, including its own filter type and phase.
                                FilterSettingsCtrl.ReferenceFilterSettings.CalculateParameters(device_config.ChannelXo[device_config.Preset, FarCh].FilterType,
                                                                                           device_config.ChannelXo[device_config.Preset, FarCh].FilterModel,
                                                                                           device_config.ChannelXo[device_config.Preset, FarCh].LpFr, device_config.ChannelXo[device_config.Preset, FarCh].LpSl,
                                                                                           device_config.ChannelXo[device_config.Preset, FarCh].HpFr, device_config.ChannelXo[device_config.Preset, FarCh].HpSl,
                                                                                           device_config.ChannelXo[device_config.Preset, FarCh].InvertPhase, out abc_LP, out abc_HP);
                                device_config.ChannelXo[device_config.Preset, FarCh].LpParams[0] = Utils.Float2UInt_32(1, 31, abc_LP[0]);
                                device_config.ChannelXo[device_config.Preset, FarCh].LpParams[1] = Utils.Float2UInt_32(1, 31, abc_LP[1]);
                                device_config.ChannelXo[device_config.Preset, FarCh].LpParams[2] = Utils.Float2UInt_32(0, 32, abc_LP[2]);
                                device_config.ChannelXo[device_config.Preset, FarCh].LpParams[3] = Utils.Float2UInt_32(1, 31, abc_LP[3]);
                                device_config.ChannelXo[device_config.Preset, FarCh].LpParams[4] = Utils.Float2UInt_32(1, 31, abc_LP[4]);
                                device_config.ChannelXo[device_config.Preset, FarCh].LpParams[5] = Utils.Float2UInt_32(0, 32, abc_LP[5]);
                                device_config.ChannelXo[device_config.Preset, FarCh].HpParams[0] = Utils.Float2UInt_32(1, 31, abc_HP[0]);
                                device_config.ChannelXo[device_config.Preset, FarCh].HpParams[1] = Utils.Float2UInt_32(1, 31, abc_HP[1]);
                                device_config.ChannelXo[device_config.Preset, FarCh].HpParams[2] = Utils.Float2UInt_32(0, 32, abc_HP[2]);
                                device_config.ChannelXo[device_config.Preset, FarCh].HpParams[3] = Utils.Float2UInt_32(1, 31, abc_HP[3]);
                                device_config.ChannelXo[device_config.Preset, FarCh].HpParams[4] = Utils.Float2UInt_32(1, 31, abc_HP[4]);
                                device_config.ChannelXo[device_config.Preset, FarCh].HpParams[5] = Utils.Float2UInt_32(0, 32, abc_HP[5]);
                                // Sent and recorded as touched, so the next branch of this pass
                                // will not rewrite it.
                                Message.MsgXo(device_config.Preset, (byte)FarCh, device_config.ChannelXo[device_config.Preset, FarCh]);
                                XO_settings_changed.Add(FarCh);
                                // Its bridged partner copies the high-pass side, model and both
                                // coefficient arrays.
                                if ((device_config.DeviceIO.OutChannels[FarCh].Bridged) && (device_config.DeviceIO.OutChannels[FarCh].CanBridge == 1))
                                {
                                    device_config.ChannelXo[device_config.Preset, FarCh + 1].HpFr = device_config.ChannelXo[device_config.Preset, FarCh].HpFr;
                                    device_config.ChannelXo[device_config.Preset, FarCh + 1].HpSl = device_config.ChannelXo[device_config.Preset, FarCh].HpSl;
                                    device_config.ChannelXo[device_config.Preset, FarCh + 1].FilterModel = device_config.ChannelXo[device_config.Preset, FarCh].FilterModel;
                                    device_config.ChannelXo[device_config.Preset, FarCh].LpParams.CopyTo(device_config.ChannelXo[device_config.Preset, FarCh + 1].LpParams, 0);
                                    device_config.ChannelXo[device_config.Preset, FarCh].HpParams.CopyTo(device_config.ChannelXo[device_config.Preset, FarCh + 1].HpParams, 0);
                                    Message.MsgXo(device_config.Preset, (byte)(FarCh + 1), device_config.ChannelXo[device_config.Preset, FarCh + 1]);
                                    XO_settings_changed.Add(FarCh + 1);
                                }
                                // The two-step channel's own link flag decides whether its
                                // counterpart and that counterpart's bridged partner follow, with
                                // coefficients copied from FarCh.
                                if (device_config.ChannelXo[device_config.Preset, FarCh].XOLinkLR == 1)
                                {
                                    int LrCh = device_config.Get_LR_ChannelIndex(FarCh);
                                    if ((0 <= LrCh) && (LrCh <= 8))
                                    {
                                        device_config.ChannelXo[device_config.Preset, LrCh].HpFr = device_config.ChannelXo[device_config.Preset, FarCh].HpFr;
                                        device_config.ChannelXo[device_config.Preset, LrCh].HpSl = device_config.ChannelXo[device_config.Preset, FarCh].HpSl;
                                        device_config.ChannelXo[device_config.Preset, LrCh].FilterModel = device_config.ChannelXo[device_config.Preset, FarCh].FilterModel;
                                        device_config.ChannelXo[device_config.Preset, FarCh].LpParams.CopyTo(device_config.ChannelXo[device_config.Preset, LrCh].LpParams, 0);
                                        device_config.ChannelXo[device_config.Preset, FarCh].HpParams.CopyTo(device_config.ChannelXo[device_config.Preset, LrCh].HpParams, 0);
                                        Message.MsgXo(device_config.Preset, (byte)LrCh, device_config.ChannelXo[device_config.Preset, LrCh]);
                                        XO_settings_changed.Add(LrCh);
                                        if ((device_config.DeviceIO.OutChannels[LrCh].Bridged) && (device_config.DeviceIO.OutChannels[LrCh].CanBridge == 1))
                                        {
                                            device_config.ChannelXo[device_config.Preset, LrCh + 1].HpFr = device_config.ChannelXo[device_config.Preset, LrCh].HpFr;
                                            device_config.ChannelXo[device_config.Preset, LrCh + 1].HpSl = device_config.ChannelXo[device_config.Preset, LrCh].HpSl;
                                            device_config.ChannelXo[device_config.Preset, LrCh + 1].FilterModel = device_config.ChannelXo[device_config.Preset, LrCh].FilterModel;
                                            device_config.ChannelXo[device_config.Preset, LrCh].LpParams.CopyTo(device_config.ChannelXo[device_config.Preset, LrCh + 1].LpParams, 0);
                                            device_config.ChannelXo[device_config.Preset, LrCh].HpParams.CopyTo(device_config.ChannelXo[device_config.Preset, LrCh + 1].HpParams, 0);
                                            Message.MsgXo(device_config.Preset, (byte)(LrCh + 1), device_config.ChannelXo[device_config.Preset, LrCh + 1]);
                                            XO_settings_changed.Add(LrCh + 1);
                                        }
                                    }
                                }
                            }
                        }
                        // The higher neighbour's lower-band channel. When that index points back
                        // at the edited channel, the touched-list check skips it; any other
                        // channel gets its low-pass corner matched to the neighbour's high-pass
                        // corner.
                        if (!(device_config.DeviceIO.OutChannels[NearCh].LowerBandChannelIndex == -1))
                        {
                            int FarCh = device_config.DeviceIO.OutChannels[NearCh].LowerBandChannelIndex;
                            if (!XO_settings_changed.Contains(FarCh) && device_config.ChannelXo[device_config.Preset, NearCh].HpFr >= 0)
                            {
                                // The neighbour's high-pass values were set in the first pass, so
                                // this channel ends up low-passing at the edited channel's
                                // low-pass frequency and slope.
                                device_config.ChannelXo[device_config.Preset, FarCh].LpFr = device_config.ChannelXo[device_config.Preset, NearCh].HpFr;
                                device_config.ChannelXo[device_config.Preset, FarCh].LpSl = device_config.ChannelXo[device_config.Preset, NearCh].HpSl;
                                device_config.ChannelXo[device_config.Preset, FarCh].FilterModel = device_config.ChannelXo[device_config.Preset, NearCh].FilterModel;
                                // Recomputed from this channel's full record, as in the other
                                // passes.
                                FilterSettingsCtrl.ReferenceFilterSettings.CalculateParameters(device_config.ChannelXo[device_config.Preset, FarCh].FilterType,
                                                                                           device_config.ChannelXo[device_config.Preset, FarCh].FilterModel,
                                                                                           device_config.ChannelXo[device_config.Preset, FarCh].LpFr, device_config.ChannelXo[device_config.Preset, FarCh].LpSl,
                                                                                           device_config.ChannelXo[device_config.Preset, FarCh].HpFr, device_config.ChannelXo[device_config.Preset, FarCh].HpSl,
                                                                                           device_config.ChannelXo[device_config.Preset, FarCh].InvertPhase, out abc_LP, out abc_HP);
                                device_config.ChannelXo[device_config.Preset, FarCh].LpParams[0] = Utils.Float2UInt_32(1, 31, abc_LP[0]);
                                device_config.ChannelXo[device_config.Preset, FarCh].LpParams[1] = Utils.Float2UInt_32(1, 31, abc_LP[1]);
                                device_config.ChannelXo[device_config.Preset, FarCh].LpParams[2] = Utils.Float2UInt_32(0, 32, abc_LP[2]);
                                device_config.ChannelXo[device_config.Preset, FarCh].LpParams[3] = Utils.Float2UInt_32(1, 31, abc_LP[3]);
                                device_config.ChannelXo[device_config.Preset, FarCh].LpParams[4] = Utils.Float2UInt_32(1, 31, abc_LP[4]);
                                device_config.ChannelXo[device_config.Preset, FarCh].LpParams[5] = Utils.Float2UInt_32(0, 32, abc_LP[5]);
                                device_config.ChannelXo[device_config.Preset, FarCh].HpParams[0] = Utils.Float2UInt_32(1, 31, abc_HP[0]);
                                device_config.ChannelXo[device_config.Preset, FarCh].HpParams[1] = Utils.Float2UInt_32(1, 31, abc_HP[1]);
                                device_config.ChannelXo[device_config.Preset, FarCh].HpParams[2] = Utils.Float2UInt_32(0, 32, abc_HP[2]);
                                device_config.ChannelXo[device_config.Preset, FarCh].HpParams[3] = Utils.Float2UInt_32(1, 31, abc_HP[3]);
                                device_config.ChannelXo[device_config.Preset, FarCh].HpParams[4] = Utils.Float2UInt_32(1, 31, abc_HP[4]);
                                device_config.ChannelXo[device_config.Preset, FarCh].HpParams[5] = Utils.Float2UInt_32(0, 32, abc_HP[5]);
                                // Sent and recorded as touched before its bridged and linked
                                // partners are handled.
                                Message.MsgXo(device_config.Preset, (byte)FarCh, device_config.ChannelXo[device_config.Preset, FarCh]);
                                XO_settings_changed.Add(FarCh);
                                // The bridged partner copies only the low-pass side, model and
                                // coefficients.
                                if ((device_config.DeviceIO.OutChannels[FarCh].Bridged) && (device_config.DeviceIO.OutChannels[FarCh].CanBridge == 1))
                                {
                                    device_config.ChannelXo[device_config.Preset, FarCh + 1].LpFr = device_config.ChannelXo[device_config.Preset, FarCh].LpFr;
                                    device_config.ChannelXo[device_config.Preset, FarCh + 1].LpSl = device_config.ChannelXo[device_config.Preset, FarCh].LpSl;
                                    device_config.ChannelXo[device_config.Preset, FarCh + 1].FilterModel = device_config.ChannelXo[device_config.Preset, FarCh].FilterModel;
                                    device_config.ChannelXo[device_config.Preset, FarCh].LpParams.CopyTo(device_config.ChannelXo[device_config.Preset, FarCh + 1].LpParams, 0);
                                    device_config.ChannelXo[device_config.Preset, FarCh].HpParams.CopyTo(device_config.ChannelXo[device_config.Preset, FarCh + 1].HpParams, 0);
                                    Message.MsgXo(device_config.Preset, (byte)(FarCh + 1), device_config.ChannelXo[device_config.Preset, FarCh + 1]);
                                    XO_settings_changed.Add(FarCh + 1);
                                }
                                // The linked counterpart follows only when this channel's own link
                                // flag is 1, then passes on to its bridged partner.
                                if (device_config.ChannelXo[device_config.Preset, FarCh].XOLinkLR == 1)
                                {
                                    int LrCh = device_config.Get_LR_ChannelIndex(FarCh);
                                    if ((0 <= LrCh) && (LrCh <= 8))
                                    {
                                        device_config.ChannelXo[device_config.Preset, LrCh].LpFr = device_config.ChannelXo[device_config.Preset, FarCh].LpFr;
                                        device_config.ChannelXo[device_config.Preset, LrCh].LpSl = device_config.ChannelXo[device_config.Preset, FarCh].LpSl;
                                        device_config.ChannelXo[device_config.Preset, LrCh].FilterModel = device_config.ChannelXo[device_config.Preset, FarCh].FilterModel;
                                        device_config.ChannelXo[device_config.Preset, FarCh].LpParams.CopyTo(device_config.ChannelXo[device_config.Preset, LrCh].LpParams, 0);
                                        device_config.ChannelXo[device_config.Preset, FarCh].HpParams.CopyTo(device_config.ChannelXo[device_config.Preset, LrCh].HpParams, 0);
                                        Message.MsgXo(device_config.Preset, (byte)LrCh, device_config.ChannelXo[device_config.Preset, LrCh]);
                                        XO_settings_changed.Add(LrCh);
                                        if ((device_config.DeviceIO.OutChannels[LrCh].Bridged) && (device_config.DeviceIO.OutChannels[LrCh].CanBridge == 1))
                                        {
                                            device_config.ChannelXo[device_config.Preset, LrCh + 1].LpFr = device_config.ChannelXo[device_config.Preset, LrCh].LpFr;
                                            device_config.ChannelXo[device_config.Preset, LrCh + 1].LpSl = device_config.ChannelXo[device_config.Preset, LrCh].LpSl;
                                            device_config.ChannelXo[device_config.Preset, LrCh + 1].FilterModel = device_config.ChannelXo[device_config.Preset, LrCh].FilterModel;
                                            device_config.ChannelXo[device_config.Preset, LrCh].LpParams.CopyTo(device_config.ChannelXo[device_config.Preset, LrCh + 1].LpParams, 0);
                                            device_config.ChannelXo[device_config.Preset, LrCh].HpParams.CopyTo(device_config.ChannelXo[device_config.Preset, LrCh + 1].HpParams, 0);
                                            Message.MsgXo(device_config.Preset, (byte)(LrCh + 1), device_config.ChannelXo[device_config.Preset, LrCh + 1]);
                                            XO_settings_changed.Add(LrCh + 1);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Fourth pass, two steps down. NearCh holds the lower-band neighbour updated
                    // in the second pass, and FarCh takes each of that neighbour's own neighbours.
                    if (!(device_config.DeviceIO.OutChannels[device_config.Channel].LowerBandChannelIndex == -1))
                    {
                        int NearCh = device_config.DeviceIO.OutChannels[device_config.Channel].LowerBandChannelIndex;
                        float[] abc_LP;
                        float[] abc_HP;
                        // The lower neighbour's higher-band channel. When that is the edited
                        // channel, the touched-list check makes this branch do nothing.
                        if (!(device_config.DeviceIO.OutChannels[NearCh].HigherBandChannelIndex == -1))
                        {
                            int FarCh = device_config.DeviceIO.OutChannels[NearCh].HigherBandChannelIndex;
                            if (!XO_settings_changed.Contains(FarCh) && device_config.ChannelXo[device_config.Preset, NearCh].LpFr >= 0)
                            {
                                // Its high-pass corner follows the lower neighbour's low-pass
                                // corner, which the second pass set to the edited channel's
                                // high-pass values.
                                device_config.ChannelXo[device_config.Preset, FarCh].HpFr = device_config.ChannelXo[device_config.Preset, NearCh].LpFr;
                                device_config.ChannelXo[device_config.Preset, FarCh].HpSl = device_config.ChannelXo[device_config.Preset, NearCh].LpSl;
                                device_config.ChannelXo[device_config.Preset, FarCh].FilterModel = device_config.ChannelXo[device_config.Preset, NearCh].FilterModel;
                                // Recomputed from the full record of this channel.
                                FilterSettingsCtrl.ReferenceFilterSettings.CalculateParameters(device_config.ChannelXo[device_config.Preset, FarCh].FilterType,
                                                                                           device_config.ChannelXo[device_config.Preset, FarCh].FilterModel,
                                                                                           device_config.ChannelXo[device_config.Preset, FarCh].LpFr, device_config.ChannelXo[device_config.Preset, FarCh].LpSl,
                                                                                           device_config.ChannelXo[device_config.Preset, FarCh].HpFr, device_config.ChannelXo[device_config.Preset, FarCh].HpSl,
                                                                                           device_config.ChannelXo[device_config.Preset, FarCh].InvertPhase, out abc_LP, out abc_HP);
                                device_config.ChannelXo[device_config.Preset, FarCh].LpParams[0] = Utils.Float2UInt_32(1, 31, abc_LP[0]);
                                device_config.ChannelXo[device_config.Preset, FarCh].LpParams[1] = Utils.Float2UInt_32(1, 31, abc_LP[1]);
                                device_config.ChannelXo[device_config.Preset, FarCh].LpParams[2] = Utils.Float2UInt_32(0, 32, abc_LP[2]);
                                device_config.ChannelXo[device_config.Preset, FarCh].LpParams[3] = Utils.Float2UInt_32(1, 31, abc_LP[3]);
                                device_config.ChannelXo[device_config.Preset, FarCh].LpParams[4] = Utils.Float2UInt_32(1, 31, abc_LP[4]);
                                device_config.ChannelXo[device_config.Preset, FarCh].LpParams[5] = Utils.Float2UInt_32(0, 32, abc_LP[5]);
                                device_config.ChannelXo[device_config.Preset, FarCh].HpParams[0] = Utils.Float2UInt_32(1, 31, abc_HP[0]);
                                device_config.ChannelXo[device_config.Preset, FarCh].HpParams[1] = Utils.Float2UInt_32(1, 31, abc_HP[1]);
                                device_config.ChannelXo[device_config.Preset, FarCh].HpParams[2] = Utils.Float2UInt_32(0, 32, abc_HP[2]);
                                device_config.ChannelXo[device_config.Preset, FarCh].HpParams[3] = Utils.Float2UInt_32(1, 31, abc_HP[3]);
                                device_config.ChannelXo[device_config.Preset, FarCh].HpParams[4] = Utils.Float2UInt_32(1, 31, abc_HP[4]);
                                device_config.ChannelXo[device_config.Preset, FarCh].HpParams[5] = Utils.Float2UInt_32(0, 32, abc_HP[5]);
                                // Sends this channel's record once the coefficients are converted.
                                Message.MsgXo(device_config.Preset, (byte)FarCh, device_config.ChannelXo[device_config.Preset, FarCh]);
                                XO_settings_changed.Add(FarCh);
                                // Bridged partner receives the high-pass side, model and copied
                                // coefficient arrays.
                                if ((device_config.DeviceIO.OutChannels[FarCh].Bridged) && (device_config.DeviceIO.OutChannels[FarCh].CanBridge == 1))
                                {
                                    device_config.ChannelXo[device_config.Preset, FarCh + 1].HpFr = device_config.ChannelXo[device_config.Preset, FarCh].HpFr;
                                    device_config.ChannelXo[device_config.Preset, FarCh + 1].HpSl = device_config.ChannelXo[device_config.Preset, FarCh].HpSl;
                                    device_config.ChannelXo[device_config.Preset, FarCh + 1].FilterModel = device_config.ChannelXo[device_config.Preset, FarCh].FilterModel;
                                    device_config.ChannelXo[device_config.Preset, FarCh].LpParams.CopyTo(device_config.ChannelXo[device_config.Preset, FarCh + 1].LpParams, 0);
                                    device_config.ChannelXo[device_config.Preset, FarCh].HpParams.CopyTo(device_config.ChannelXo[device_config.Preset, FarCh + 1].HpParams, 0);
                                    Message.MsgXo(device_config.Preset, (byte)(FarCh + 1), device_config.ChannelXo[device_config.Preset, FarCh + 1]);
                                    XO_settings_changed.Add(FarCh + 1);
                                }
                                // Its counterpart follows only when this channel's own link flag
                                // is 1 and the index lies in 0 to 8.
                                if (device_config.ChannelXo[device_config.Preset, FarCh].XOLinkLR == 1)
                                {
                                    int LrCh = device_config.Get_LR_ChannelIndex(FarCh);
                                    if ((0 <= LrCh) && (LrCh <= 8))
                                    {
                                        device_config.ChannelXo[device_config.Preset, LrCh].HpFr = device_config.ChannelXo[device_config.Preset, FarCh].HpFr;
                                        device_config.ChannelXo[device_config.Preset, LrCh].HpSl = device_config.ChannelXo[device_config.Preset, FarCh].HpSl;
                                        device_config.ChannelXo[device_config.Preset, LrCh].FilterModel = device_config.ChannelXo[device_config.Preset, FarCh].FilterModel;
                                        device_config.ChannelXo[device_config.Preset, FarCh].LpParams.CopyTo(device_config.ChannelXo[device_config.Preset, LrCh].LpParams, 0);
                                        device_config.ChannelXo[device_config.Preset, FarCh].HpParams.CopyTo(device_config.ChannelXo[device_config.Preset, LrCh].HpParams, 0);
                                        Message.MsgXo(device_config.Preset, (byte)LrCh, device_config.ChannelXo[device_config.Preset, LrCh]);
                                        XO_settings_changed.Add(LrCh);
                                        if ((device_config.DeviceIO.OutChannels[LrCh].Bridged) && (device_config.DeviceIO.OutChannels[LrCh].CanBridge == 1))
                                        {
                                            device_config.ChannelXo[device_config.Preset, LrCh + 1].HpFr = device_config.ChannelXo[device_config.Preset, LrCh].HpFr;
                                            device_config.ChannelXo[device_config.Preset, LrCh + 1].HpSl = device_config.ChannelXo[device_config.Preset, LrCh].HpSl;
                                            device_config.ChannelXo[device_config.Preset, LrCh + 1].FilterModel = device_config.ChannelXo[device_config.Preset, LrCh].FilterModel;
                                            device_config.ChannelXo[device_config.Preset, LrCh].LpParams.CopyTo(device_config.ChannelXo[device_config.Preset, LrCh + 1].LpParams, 0);
                                            device_config.ChannelXo[device_config.Preset, LrCh].HpParams.CopyTo(device_config.ChannelXo[device_config.Preset, LrCh + 1].HpParams, 0);
                                            Message.MsgXo(device_config.Preset, (byte)(LrCh + 1), device_config.ChannelXo[device_config.Preset, LrCh + 1]);
                                            XO_settings_changed.Add(LrCh + 1);
                                        }
                                    }
                                }
                            }
                        }
                        // The lower neighbour's own lower-band channel gets its low-pass corner
                        // matched to the lower neighbour's high-pass corner, unless it is already
                        // in the touched list.
                        if (!(device_config.DeviceIO.OutChannels[NearCh].LowerBandChannelIndex == -1))
                        {
                            int FarCh = device_config.DeviceIO.OutChannels[NearCh].LowerBandChannelIndex;
                            if (!XO_settings_changed.Contains(FarCh) && device_config.ChannelXo[device_config.Preset, NearCh].HpFr >= 0)
                            {
                                // For example, if the lower neighbour high-passes at frequency
                                // index 8 with slope index 1, this channel now low-passes at index
                                // 8 with slope index 1.
                                device_config.ChannelXo[device_config.Preset, FarCh].LpFr = device_config.ChannelXo[device_config.Preset, NearCh].HpFr;
                                device_config.ChannelXo[device_config.Preset, FarCh].LpSl = device_config.ChannelXo[device_config.Preset, NearCh].HpSl;
                                device_config.ChannelXo[device_config.Preset, FarCh].FilterModel = device_config.ChannelXo[device_config.Preset, NearCh].FilterModel;
                                // Recomputed from this channel's full record after the low-pass
                                // indices and model are replaced.
                                FilterSettingsCtrl.ReferenceFilterSettings.CalculateParameters(device_config.ChannelXo[device_config.Preset, FarCh].FilterType,
                                                                                           device_config.ChannelXo[device_config.Preset, FarCh].FilterModel,
                                                                                           device_config.ChannelXo[device_config.Preset, FarCh].LpFr, device_config.ChannelXo[device_config.Preset, FarCh].LpSl,
                                                                                           device_config.ChannelXo[device_config.Preset, FarCh].HpFr, device_config.ChannelXo[device_config.Preset, FarCh].HpSl,
                                                                                           device_config.ChannelXo[device_config.Preset, FarCh].InvertPhase, out abc_LP, out abc_HP);
                                device_config.ChannelXo[device_config.Preset, FarCh].LpParams[0] = Utils.Float2UInt_32(1, 31, abc_LP[0]);
                                device_config.ChannelXo[device_config.Preset, FarCh].LpParams[1] = Utils.Float2UInt_32(1, 31, abc_LP[1]);
                                device_config.ChannelXo[device_config.Preset, FarCh].LpParams[2] = Utils.Float2UInt_32(0, 32, abc_LP[2]);
                                device_config.ChannelXo[device_config.Preset, FarCh].LpParams[3] = Utils.Float2UInt_32(1, 31, abc_LP[3]);
                                device_config.ChannelXo[device_config.Preset, FarCh].LpParams[4] = Utils.Float2UInt_32(1, 31, abc_LP[4]);
                                device_config.ChannelXo[device_config.Preset, FarCh].LpParams[5] = Utils.Float2UInt_32(0, 32, abc_LP[5]);
                                device_config.ChannelXo[device_config.Preset, FarCh].HpParams[0] = Utils.Float2UInt_32(1, 31, abc_HP[0]);
                                device_config.ChannelXo[device_config.Preset, FarCh].HpParams[1] = Utils.Float2UInt_32(1, 31, abc_HP[1]);
                                device_config.ChannelXo[device_config.Preset, FarCh].HpParams[2] = Utils.Float2UInt_32(0, 32, abc_HP[2]);
                                device_config.ChannelXo[device_config.Preset, FarCh].HpParams[3] = Utils.Float2UInt_32(1, 31, abc_HP[3]);
                                device_config.ChannelXo[device_config.Preset, FarCh].HpParams[4] = Utils.Float2UInt_32(1, 31, abc_HP[4]);
                                device_config.ChannelXo[device_config.Preset, FarCh].HpParams[5] = Utils.Float2UInt_32(0, 32, abc_HP[5]);
                                // Sends the channel two steps down once its coefficients are
                                // converted.
                                Message.MsgXo(device_config.Preset, (byte)FarCh, device_config.ChannelXo[device_config.Preset, FarCh]);
                                // The bridged partner copies the low-pass side, model and both
                                // arrays.
                                if ((device_config.DeviceIO.OutChannels[FarCh].Bridged) && (device_config.DeviceIO.OutChannels[FarCh].CanBridge == 1))
                                {
                                    device_config.ChannelXo[device_config.Preset, FarCh + 1].LpFr = device_config.ChannelXo[device_config.Preset, FarCh].LpFr;
                                    device_config.ChannelXo[device_config.Preset, FarCh + 1].LpSl = device_config.ChannelXo[device_config.Preset, FarCh].LpSl;
                                    device_config.ChannelXo[device_config.Preset, FarCh + 1].FilterModel = device_config.ChannelXo[device_config.Preset, FarCh].FilterModel;
                                    device_config.ChannelXo[device_config.Preset, FarCh].LpParams.CopyTo(device_config.ChannelXo[device_config.Preset, FarCh + 1].LpParams, 0);
                                    device_config.ChannelXo[device_config.Preset, FarCh].HpParams.CopyTo(device_config.ChannelXo[device_config.Preset, FarCh + 1].HpParams, 0);
                                    Message.MsgXo(device_config.Preset, (byte)(FarCh + 1), device_config.ChannelXo[device_config.Preset, FarCh + 1]);
                                }
                                // The linked counterpart and its bridged partner receive the
                                // low-pass side and copied coefficients when this channel's link
                                // flag is 1.
                                if (device_config.ChannelXo[device_config.Preset, FarCh].XOLinkLR == 1)
                                {
                                    int LrCh = device_config.Get_LR_ChannelIndex(FarCh);
                                    if ((0 <= LrCh) && (LrCh <= 8))
                                    {
                                        device_config.ChannelXo[device_config.Preset, LrCh].LpFr = device_config.ChannelXo[device_config.Preset, FarCh].LpFr;
                                        device_config.ChannelXo[device_config.Preset, LrCh].LpSl = device_config.ChannelXo[device_config.Preset, FarCh].LpSl;
                                        device_config.ChannelXo[device_config.Preset, LrCh].FilterModel = device_config.ChannelXo[device_config.Preset, FarCh].FilterModel;
                                        device_config.ChannelXo[device_config.Preset, FarCh].LpParams.CopyTo(device_config.ChannelXo[device_config.Preset, LrCh].LpParams, 0);
                                        device_config.ChannelXo[device_config.Preset, FarCh].HpParams.CopyTo(device_config.ChannelXo[device_config.Preset, LrCh].HpParams, 0);
                                        Message.MsgXo(device_config.Preset, (byte)LrCh, device_config.ChannelXo[device_config.Preset, LrCh]);
                                        if ((device_config.DeviceIO.OutChannels[LrCh].Bridged) && (device_config.DeviceIO.OutChannels[LrCh].CanBridge == 1))
                                        {
                                            device_config.ChannelXo[device_config.Preset, LrCh + 1].LpFr = device_config.ChannelXo[device_config.Preset, LrCh].LpFr;
                                            device_config.ChannelXo[device_config.Preset, LrCh + 1].LpSl = device_config.ChannelXo[device_config.Preset, LrCh].LpSl;
                                            device_config.ChannelXo[device_config.Preset, LrCh + 1].FilterModel = device_config.ChannelXo[device_config.Preset, LrCh].FilterModel;
                                            device_config.ChannelXo[device_config.Preset, LrCh].LpParams.CopyTo(device_config.ChannelXo[device_config.Preset, LrCh + 1].LpParams, 0);
                                            device_config.ChannelXo[device_config.Preset, LrCh].HpParams.CopyTo(device_config.ChannelXo[device_config.Preset, LrCh + 1].HpParams, 0);
                                            Message.MsgXo(device_config.Preset, (byte)(LrCh + 1), device_config.ChannelXo[device_config.Preset, LrCh + 1]);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Builds the graph input. Three slots hold filter settings, and extraPinpoints
                // holds equalizer pinpoints, for channels marked in the channel list. Slots that no
                // marked channel fills stay null and are passed to SetFilterGraphics as null.
                DraggingEqualizerCtrl.FilterParams[] extraFilterParametersArray = new FilterParams[3];
                object[] extraPinpoints = new object[3];
                // Next free slot, which also counts the marked channels found so far.
                int curvesCount = 0;

                // Walks the output slots in order, so the first marked channel fills slot 0.
                for (int i = 0; i < ChannelsListItem.ChannelSelection.Length && curvesCount < 3; i++)
                {
                    // Only entries whose selection value equals 2 take a slot; the loop stops once
                    // the three slots are filled.
                    if (ChannelsListItem.ChannelSelection[i] == 2)
                    {
                        // ChannelSelection is indexed by output slot, the ChannelXo and ChannelEq
                        // index.
                        extraFilterParametersArray[curvesCount] = new FilterParams();
                        extraFilterParametersArray[curvesCount].FilterType = device_config.ChannelXo[device_config.Preset, i].FilterType;
                        extraFilterParametersArray[curvesCount].FilterModel = device_config.ChannelXo[device_config.Preset, i].FilterModel;
                        // The frequency index is looked up in FilterSettings.filter_frequencies;
                        // for example, an LpFr of 15 gives filter_frequencies[15]. A negative
                        // index skips the lookup and leaves LPFc at whatever a new FilterParams
                        // holds.
                        if (device_config.ChannelXo[device_config.Preset, i].LpFr >= 0) extraFilterParametersArray[curvesCount].LPFc = FilterSettingsCtrl.FilterSettings.filter_frequencies[device_config.ChannelXo[device_config.Preset, i].LpFr];
                        // Order is the slope index plus one, so slope index 0 gives order 1 and
                        // slope index 3 gives order 4.
                        extraFilterParametersArray[curvesCount].LPOrd = device_config.ChannelXo[device_config.Preset, i].LpSl + 1;
                        // The high-pass side uses the same guard and table lookup as the low-pass
                        // side.
                        if (device_config.ChannelXo[device_config.Preset, i].HpFr >= 0) extraFilterParametersArray[curvesCount].HPFc = FilterSettingsCtrl.FilterSettings.filter_frequencies[device_config.ChannelXo[device_config.Preset, i].HpFr];
                        extraFilterParametersArray[curvesCount].HPOrd = device_config.ChannelXo[device_config.Preset, i].HpSl + 1;
                        extraFilterParametersArray[curvesCount].InvertPhase = device_config.ChannelXo[device_config.Preset, i].InvertPhase;
                        // The same channel's equalizer pinpoints go into the matching slot of
                        // extraPinpoints. They are stored as object and cast back to Pinpoint[] for
                        // the graph call.
                        extraPinpoints[curvesCount] = device_config.ChannelEq[device_config.Preset, i].Pinpoints;
                        curvesCount += 1;
                    }
                }
                // The edited channel's curve is built separately with the same lookups and order
                // offset. It is read back from ChannelXo after all propagation, so it shows the
                // stored values rather than the event's.
                FilterParams filterParameters = new FilterParams();
                filterParameters.FilterType = device_config.ChannelXo[device_config.Preset, device_config.Channel].FilterType;
                filterParameters.FilterModel = device_config.ChannelXo[device_config.Preset, device_config.Channel].FilterModel;
                // Same negative-index guard as for the marked channels.
                if (device_config.ChannelXo[device_config.Preset, device_config.Channel].LpFr >= 0) filterParameters.LPFc = FilterSettingsCtrl.FilterSettings.filter_frequencies[device_config.ChannelXo[device_config.Preset, device_config.Channel].LpFr];
                filterParameters.LPOrd = device_config.ChannelXo[device_config.Preset, device_config.Channel].LpSl + 1;
                if (device_config.ChannelXo[device_config.Preset, device_config.Channel].HpFr >= 0) filterParameters.HPFc = FilterSettingsCtrl.FilterSettings.filter_frequencies[device_config.ChannelXo[device_config.Preset, device_config.Channel].HpFr];
                filterParameters.HPOrd = device_config.ChannelXo[device_config.Preset, device_config.Channel].HpSl + 1;
                filterParameters.InvertPhase = device_config.ChannelXo[device_config.Preset, device_config.Channel].InvertPhase;
                // The edited channel's curve, the three slots and their pinpoints are passed
                // together. extraPinpoints entries that were never set are null and cast to null
                // Pinpoint arrays.
                DraggingEqualizerItem.SetFilterGraphics(filterParameters, extraFilterParametersArray[0], extraFilterParametersArray[1], extraFilterParametersArray[2],
                                                              (TelteZo.Pinpoint[])extraPinpoints[0], (TelteZo.Pinpoint[])extraPinpoints[1], (TelteZo.Pinpoint[])extraPinpoints[2]);
            }
        }

        /// <summary>
        /// A distance step (type 0, Delay in samples) moves the channel's AbsoluteDelay by whole
        /// DELAY_INC_SMP steps within 0..DELAY_MAX_STEPS; a fine step (type 1) moves
        /// FineDelaySettings by samples within 0..DELAY_INC_SMP - 1. The bridged partner follows.
        /// Every channel of the preset is then delayed by how much nearer it is than the farthest
        /// enabled one (RelativeDelay, in steps); Delay is that plus its fine delay, in samples.
        /// Each channel whose delay changed is sent, and the panel shows the new values.
        /// </summary>
        private void FilterSettingsItem_DelayEvent(object sender, DelayEventArgs e)
        {
            int chan = device_config.Channel;
            DLSettings dl = device_config.ChannelDl[device_config.Preset, chan];
            if (e.Type == 0)
                dl.AbsoluteDelay = Math.Max(0, Math.Min(FilterSettings.DELAY_MAX_STEPS, dl.AbsoluteDelay + e.Delay / FilterSettings.DELAY_INC_SMP));
            else
                dl.FineDelaySettings = Math.Max(0, Math.Min(FilterSettings.DELAY_INC_SMP - 1, dl.FineDelaySettings + e.Delay));
            if ((device_config.DeviceIO.OutChannels[chan].Bridged) && (device_config.DeviceIO.OutChannels[chan].CanBridge == 1))
            {
                device_config.ChannelDl[device_config.Preset, chan + 1].AbsoluteDelay = dl.AbsoluteDelay;
                device_config.ChannelDl[device_config.Preset, chan + 1].FineDelaySettings = dl.FineDelaySettings;
            }

            int channels = device_config.ChannelDl.GetLength(1);
            int farthest = 0;
            for (int ch = 0; ch < channels; ch++)
                if (device_config.DeviceIO.OutChannels[ch].Enabled)
                    farthest = Math.Max(farthest, device_config.ChannelDl[device_config.Preset, ch].AbsoluteDelay);
            for (int ch = 0; ch < channels; ch++)
            {
                DLSettings d = device_config.ChannelDl[device_config.Preset, ch];
                int relative = Math.Max(0, farthest - d.AbsoluteDelay);
                uint delay = (uint)(relative * FilterSettings.DELAY_INC_SMP + d.FineDelaySettings);
                if (ch == chan || relative != d.RelativeDelay || delay != d.Delay)
                {
                    d.RelativeDelay = relative;
                    d.Delay = delay;
                    Message.MsgDl(device_config.Preset, (byte)ch, d);
                }
            }
            FilterSettingsItem.LoadDLSettings(device_config);
        }
        #endregion
        #endregion
    }
}
