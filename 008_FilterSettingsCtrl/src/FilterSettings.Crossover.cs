/*
 * Loads a channel's crossover into the filter type, model, frequency and slope combos and the link
 * and phase boxes, and reports edits through CrossoverEvent. LoadXOSettings sets channel, ch_type,
 * ls_type, woofer_mode and reference_filter_settings, which the handlers read later, and writes
 * every control while the change handlers are detached. Each list item is a MyComboboxItem whose
 * Index and Value both equal its position in the matching static table, and that position is the
 * form the device settings use. Edits pass through UpdateComboBoxSettings, which enables combos
 * and rebuilds slope lists, and FireCrossoverEvent, which validates and sends message type 0 for
 * filter values, 2 for phase and 3 for link.
 */
using TelteZo;
using System;
using System.Windows.Controls;
using System.Windows.Media;

namespace FilterSettingsCtrl
{
    public partial class FilterSettings
    {
        /// <summary>
        /// Ascending crossover frequencies in Hz, 67 entries. A stored LpFr or HpFr is an index
        /// into this table, and GetFrequencyIndex relies on the ascending order.
        /// </summary>
        public static double[] filter_frequencies = new double[]{
                20.0,    25.0,    30.0,    35.0,    40.0,    45.0,    50.0,    60.0,    70.0,    80.0,
                90.0,    100.0,   110.0,   125.0,   150.0,   175.0,   200.0,   225.0,   250.0,   300.0,
                350.0,   400.0,   450.0,   500.0,   550.0,   600.0,   650.0,   750.0,   800.0,   1000.0,
                1100.0,  1200.0,  1300.0,  1400.0 , 1500.0,  1750.0,  2000.0,  2250.0,  2500.0,  2750.0,
                3000.0,  3250.0,  3500.0,  3750.0,  4000.0,  4250.0,  4500.0,  4750.0,  5000.0,  5500.0,
                6000.0,  6500.0,  7000.0,  7500.0 , 8000.0,  9000.0,  10000.0, 11000.0, 12000.0, 13000.0,
                14000.0, 15000.0, 16000.0, 17000.0, 18000.0, 19000.0, 20000.0};

        /// <summary>
        /// Slopes in dB per octave, addressed by index. Linkwitz lists offer only indexes 1 and 3
        /// (12 and 24), while Butterworth lists offer all four.
        /// </summary>
        public static double[] filter_slopes = new double[]{
            6.0, 12.0, 18.0, 24.0};

        /// <summary>
        /// Positions match FilterType below and the FilterType values EqDesign.XoResponse draws (0
        /// full range, 1 LP, 2 HP, 3 BP).
        /// </summary>
        public static string[] filter_types = new string[]{
            "Full Range", "Low Pass", "High Pass", "Band Pass"};

        /// <summary>
        /// Position 0 is Linkwitz, which UpdateComboBoxSettings and FilterModel_SelectionChanged
        /// test for as model 0.
        /// </summary>
        public static string[] filter_models = new string[]{
            "Linkwitz", "Butterworth"};

        // Indexes of filter_types, filter_models and filter_slopes (Defines.FILTERTYPES, FILTERMODELS, FILTERSLOPES)
        public enum FilterType { NONE = 0, LPF = 1, HPF = 2, HPF_LPF = 3 }
        public enum Model { MODEL_LINKWITZ = 0, MODEL_BUTTERWORTH = 1 }
        /// <summary>
        /// Slope index 1, which is 12 in filter_slopes.
        /// </summary>
        public enum Slope { SLOPE_12dB = 1 }
        // woofer_mode: 1 when no filtered band sits above the woofer (LP at 3000 Hz instead of 500 Hz)
        public enum Woofer { WOOFER_LARGE = 1 }


        /// <summary>
        /// Returns the index of the first listed frequency not below f, so values between entries
        /// round up: 65 Hz gives index 8 (70 Hz). Anything above 20000 Hz returns -1.
        /// </summary>
        public static int GetFrequencyIndex(double f)
        {
            for (int i = 0; i < filter_frequencies.Length; i++)
            {
                if (filter_frequencies[i] >= f)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Slopes round up in the same way: 15 gives index 2 (18), and anything above 24 returns
        /// -1.
        /// </summary>
        public static int GetSlopeIndex(double s)
        {
            for (int i = 0; i < filter_slopes.Length; i++)
            {
                if (filter_slopes[i] >= s)
                {
                    return i;
                }
            }
            return -1;
        }
        
        public void LoadXOSettings(DeviceConfiguration dc)
        {
            // The handlers read channel, ch_type, ls_type and woofer_mode as set here.
            channel = dc.Channel;
            ch_type = dc.DeviceIO.OutChannels[channel].ChannelType;
            ls_type = dc.DeviceIO.OutChannels[channel].LoudspeakerType;
            // Reset on each load, so a channel that is not a large woofer never keeps an earlier
            // channel's mode.
            woofer_mode = 0;
            // Only low-band and subwoofer channels, left or right, can be large woofers.
            if((ch_type == (int)ChannelTypes.OUT_LOW_BAND_CHANNEL) || (ch_type == (int)ChannelTypes.OUT_LOW_BAND_R_CHANNEL) || (ch_type == (int)ChannelTypes.OUT_SUBWOOFER_CHANNEL) || (ch_type == (int)ChannelTypes.OUT_SUBWOOFER_R_CHANNEL))
            {
                int higher_ch = dc.DeviceIO.OutChannels[channel].HigherBandChannelIndex;
                // The mode is large when there is no higher-band channel or when that channel is
                // full band; any other higher channel leaves woofer_mode at 0.
                if((higher_ch == -1) || (dc.DeviceIO.OutChannels[higher_ch].ChannelType == (int)ChannelTypes.OUT_FULL_BAND_CHANNEL) || (dc.DeviceIO.OutChannels[higher_ch].ChannelType == (int)ChannelTypes.OUT_FULL_BAND_R_CHANNEL))
                {
                    woofer_mode = (int)Woofer.WOOFER_LARGE;
                }                
            }

            // Any nonzero WorkingMode selects the double filter set, which lifts the reference
            // ranges below.
            bool double_filter_set = Convert.ToBoolean(dc.WorkingMode);
            // Built from the woofer mode, channel type and loudspeaker type; its ranges and
            // defaults drive the lists and fallbacks below.
            reference_filter_settings = new ReferenceFilterSettings(woofer_mode, ch_type, ls_type, double_filter_set);

            // Handlers are detached so the selections written below raise no CrossoverEvent and do
            // not rerun UpdateComboBoxSettings. Each -= pairs with one += at the end, so the
            // subscription count stays the same across loads.
            FilterTypeCombo.SelectionChanged -= new SelectionChangedEventHandler(FilterType_SelectionChanged);
            FilterModel.SelectionChanged -= new SelectionChangedEventHandler(FilterModel_SelectionChanged);
            LpFrq.SelectionChanged -= new SelectionChangedEventHandler(LpFrq_SelectionChanged);
            HpFrq.SelectionChanged -= new SelectionChangedEventHandler(HpFrq_SelectionChanged);
            LpSlope.SelectionChanged -= new SelectionChangedEventHandler(LpSlope_SelectionChanged);
            HpSlope.SelectionChanged -= new SelectionChangedEventHandler(HpSlope_SelectionChanged);
            XOverLink.Checked -= new System.Windows.RoutedEventHandler(XOverLink_Checked);
            XOverLink.Unchecked -= new System.Windows.RoutedEventHandler(XOverLink_Unchecked);
            InvertPhase.Checked -= new System.Windows.RoutedEventHandler(InvertPhase_Checked);
            InvertPhase.Unchecked -= new System.Windows.RoutedEventHandler(InvertPhase_Unchecked);

            // Clears any red marking left by an incomplete earlier edit.
            ModifyingSettingsLayout(false);

            FilterModel.Items.Clear();
            // Both models are always listed, so a list position equals the model index; the
            // SelectedIndex = model below relies on this.
            for (int i=0; i<filter_models.Length; i++)
            {
                FilterModel.Items.Add(new MyComboboxItem(i, i, filter_models[i]));
            }

            // Single set: only the types and frequency index ranges the reference settings allow.
            // Items keep their table index as Value, so with LpFcMin = 10 the first LP item has
            // value 10 (100 Hz), not 0.
            if (double_filter_set == false)
            {
                FilterTypeCombo.Items.Clear();
                for (int i = 0; i < reference_filter_settings.FilterTypeRange.Length; i++)
                {
                    int filter_type_index = reference_filter_settings.FilterTypeRange[i];
                    FilterTypeCombo.Items.Add(new MyComboboxItem(filter_type_index, filter_type_index, filter_types[filter_type_index]));
                }

                LpFrq.Items.Clear();
                // Inclusive index range from the reference settings.
                for (int i = reference_filter_settings.LpFcMin; i <= reference_filter_settings.LpFcMax; i++)
                {
                    LpFrq.Items.Add(new MyComboboxItem(i, i, filter_frequencies[i].ToString("f0")));
                }

                HpFrq.Items.Clear();
                for (int i = reference_filter_settings.HpFcMin; i <= reference_filter_settings.HpFcMax; i++)
                {
                    HpFrq.Items.Add(new MyComboboxItem(i, i, filter_frequencies[i].ToString("f0")));
                }
            }
            else
            {
                // Double set: every type, and every frequency for both filters.
                FilterTypeCombo.Items.Clear();
                for (int i = 0; i < filter_types.Length; i++)
                {
                    FilterTypeCombo.Items.Add(new MyComboboxItem(i, i, filter_types[i]));
                }

                LpFrq.Items.Clear();
                HpFrq.Items.Clear();
                for (int i = 0; i < filter_frequencies.Length; i++)
                {
                    LpFrq.Items.Add(new MyComboboxItem(i, i, filter_frequencies[i].ToString("f0")));
                    HpFrq.Items.Add(new MyComboboxItem(i, i, filter_frequencies[i].ToString("f0")));
                }
            }

            // Model, frequencies and slopes may be -1, which leaves the matching combo text empty
            // below.
            int type = dc.ChannelXo[dc.Preset, channel].FilterType;
            int model = dc.ChannelXo[dc.Preset, channel].FilterModel;
            int lp_fr = dc.ChannelXo[dc.Preset, channel].LpFr;
            int lp_sl = dc.ChannelXo[dc.Preset, channel].LpSl;
            int hp_fr = dc.ChannelXo[dc.Preset, channel].HpFr;
            int hp_sl = dc.ChannelXo[dc.Preset, channel].HpSl;

            // Must run before the slopes are selected, because it rebuilds the slope lists that
            // the slope lookups search.
            UpdateComboBoxSettings(type, model);

            int index;
            // Selection is by Value, not by position, since a restricted type list may not start
            // at 0.
            for (index = 0; index < FilterTypeCombo.Items.Count; index++)
            {
                if((int)((MyComboboxItem)FilterTypeCombo.Items[index]).Value == type)
                {
                    FilterTypeCombo.SelectedIndex = index;
                    break;
                }
            }
            // If the stored type is not offered, the reference type is used instead; if that is
            // not offered either, the combo stays without a selection after Items.Clear.
            if(index >= FilterTypeCombo.Items.Count)
            {
                for (index = 0; index < FilterTypeCombo.Items.Count; index++)
                {
                    if ((int)((MyComboboxItem)FilterTypeCombo.Items[index]).Value == reference_filter_settings.FilterType)
                    {
                        FilterTypeCombo.SelectedIndex = index;
                        break;
                    }
                }
            }

            if (model != -1)
            {
                // The list position equals the model index (see the model list above).
                FilterModel.SelectedIndex = model;
            }
            else
            {
                FilterModel.Text = String.Empty;
            }

            if (lp_fr != -1)
            {
                // Same lookup as for the type: value first, then the reference value. In a
                // restricted list, position and value differ.
                for (index = 0; index < LpFrq.Items.Count; index++)
                {
                    if ((int)((MyComboboxItem)LpFrq.Items[index]).Value == lp_fr)
                    {
                        LpFrq.SelectedIndex = index;
                        break;
                    }
                }
                if (index >= LpFrq.Items.Count)
                {
                    for (index = 0; index < LpFrq.Items.Count; index++)
                    {
                        if ((int)((MyComboboxItem)LpFrq.Items[index]).Value == reference_filter_settings.LpFc)
                        {
                            LpFrq.SelectedIndex = index;
                            break;
                        }
                    }
                }
            }
            else
            {
                LpFrq.Text = String.Empty;
            }

            if(lp_sl != -1)
            { 
                // The slope list holds only what UpdateComboBoxSettings built, so a Linkwitz list
                // (values 1 and 3) finds no stored 0 or 2.
                for (index = 0; index < LpSlope.Items.Count; index++)
                {
                    if ((int)((MyComboboxItem)LpSlope.Items[index]).Value == lp_sl)
                    {
                        LpSlope.SelectedIndex = index;
                        break;
                    }
                }
                if (index >= LpSlope.Items.Count)
                {
                    // Slopes have no reference fallback, so an unmatched slope is left unselected.
                    LpSlope.SelectedIndex = -1;
                }
            }
            else
            {
                LpSlope.Text = String.Empty;
            }

            if(hp_fr != -1)
            {
                for (index = 0; index < HpFrq.Items.Count; index++)
                {
                    if ((int)((MyComboboxItem)HpFrq.Items[index]).Value == hp_fr)
                    {
                        HpFrq.SelectedIndex = index;
                        break;
                    }
                }
                if (index >= HpFrq.Items.Count)
                {
                    for (index = 0; index < HpFrq.Items.Count; index++)
                    {
                        if ((int)((MyComboboxItem)HpFrq.Items[index]).Value == reference_filter_settings.HpFc)
                        {
                            HpFrq.SelectedIndex = index;
                            break;
                        }
                    }
                }
            }
            else
            {
                HpFrq.Text = String.Empty;
            }

            if(hp_sl != -1)
            {
                for (index = 0; index < HpSlope.Items.Count; index++)
                {
                    if ((int)((MyComboboxItem)HpSlope.Items[index]).Value == hp_sl)
                    {
                        HpSlope.SelectedIndex = index;
                        break;
                    }
                }
                if (index >= HpSlope.Items.Count)
                {
                    HpSlope.SelectedIndex = -1;
                }
            }
            else
            {
                HpSlope.Text = String.Empty;
            }

            // -1 means the channel has no link partner. The box is then disabled, and
            // FireCrossoverEvent sends -1 for it.
            if (dc.ChannelXo[dc.Preset, channel].XOLinkLR == -1)
            {
                XOverLink.IsChecked = false;
                XOverLink.IsEnabled = false;
            }
            else
            {
                XOverLink.IsEnabled = true;
                if (dc.ChannelXo[dc.Preset, channel].XOLinkLR == 0)
                {
                    XOverLink.IsChecked = false;
                }
                else
                {
                    XOverLink.IsChecked = true;
                }
            }

            // Unlike the link box, only the check state is written here; the enabled state is not
            // touched.
            if (dc.ChannelXo[dc.Preset, channel].InvertPhase)
            {
                InvertPhase.IsChecked = true;
            }
            else
            {
                InvertPhase.IsChecked = false;
            }

            // Reattached only after every control holds its loaded value.
            FilterTypeCombo.SelectionChanged += new SelectionChangedEventHandler(FilterType_SelectionChanged);
            FilterModel.SelectionChanged += new SelectionChangedEventHandler(FilterModel_SelectionChanged);
            LpFrq.SelectionChanged += new SelectionChangedEventHandler(LpFrq_SelectionChanged);
            HpFrq.SelectionChanged += new SelectionChangedEventHandler(HpFrq_SelectionChanged);
            LpSlope.SelectionChanged += new SelectionChangedEventHandler(LpSlope_SelectionChanged);
            HpSlope.SelectionChanged += new SelectionChangedEventHandler(HpSlope_SelectionChanged);
            XOverLink.Checked += new System.Windows.RoutedEventHandler(XOverLink_Checked);
            XOverLink.Unchecked += new System.Windows.RoutedEventHandler(XOverLink_Unchecked);
            InvertPhase.Checked += new System.Windows.RoutedEventHandler(InvertPhase_Checked);
            InvertPhase.Unchecked += new System.Windows.RoutedEventHandler(InvertPhase_Unchecked);
        }

        /// <summary>
        /// True when the selection is complete. Full range always passes; any other type needs a
        /// model, HP types (2, 3) need an HP frequency and slope, and LP types (1, 3) need an LP
        /// frequency and slope. A filter type must be selected, or the cast throws.
        /// </summary>
        private bool CheckFilterConfig()
        {
            if ((int)((MyComboboxItem)FilterTypeCombo.SelectedItem).Value != 0)
            {
                if (FilterModel.SelectedItem == null)
                {
                    return false;
                }
                if ((((int)((MyComboboxItem)FilterTypeCombo.SelectedItem).Value == 2) || ((int)((MyComboboxItem)FilterTypeCombo.SelectedItem).Value == 3)))
                {
                    if ((HpFrq.SelectedItem == null) || (HpSlope.SelectedItem == null))
                    {
                        return false;
                    }
                }
                if ((((int)((MyComboboxItem)FilterTypeCombo.SelectedItem).Value == 1) || ((int)((MyComboboxItem)FilterTypeCombo.SelectedItem).Value == 3)))
                {
                    if ((LpFrq.SelectedItem == null) || (LpSlope.SelectedItem == null))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private void ModifyingSettingsLayout(bool incomplete)
        {
            // Red marks an incomplete configuration and black clears the marking; the same brush
            // goes on all six combos.
            SolidColorBrush b;
            if (incomplete)
            {
                b = new SolidColorBrush(Colors.Red);
                FilterTypeCombo.Foreground = b;
                FilterModel.Foreground = b;
                LpFrq.Foreground = b;
                HpFrq.Foreground = b;
                LpSlope.Foreground = b;
                HpSlope.Foreground = b;
            }
            else
            {
                b = new SolidColorBrush(Colors.Black);
                FilterTypeCombo.Foreground = b;
                FilterModel.Foreground = b;
                LpFrq.Foreground = b;
                HpFrq.Foreground = b;
                LpSlope.Foreground = b;
                HpSlope.Foreground = b;
            }
        }

        private bool FireCrossoverEvent(int message_type)
        {
            int type, model, lp_fr, hp_fr, lp_sl, hp_sl, xo_link_lr;
            bool ip;
            bool valid = true;
            // A disabled link box is reported as -1, whatever its check state.
            if (XOverLink.IsEnabled)
            {
                xo_link_lr = ((XOverLink.IsChecked == true) ? 1 : 0);                
            }
            else
            {
                xo_link_lr = -1;
            }
            ip = (InvertPhase.IsChecked == true);

            // Uses the same completeness rules as CheckFilterConfig, except that a missing model
            // is not an error and is sent as -1.
            if ((((int)((MyComboboxItem)FilterTypeCombo.SelectedItem).Value == 2) || ((int)((MyComboboxItem)FilterTypeCombo.SelectedItem).Value == 3)))
            {
                if ((HpFrq.SelectedItem == null) || (HpSlope.SelectedItem == null))
                {
                    valid = false;
                    ModifyingSettingsLayout(true);
                }
            }
            if ((((int)((MyComboboxItem)FilterTypeCombo.SelectedItem).Value == 1) || ((int)((MyComboboxItem)FilterTypeCombo.SelectedItem).Value == 3)))
            {
                if ((LpFrq.SelectedItem == null) || (LpSlope.SelectedItem == null))
                {
                    valid = false;
                    ModifyingSettingsLayout(true); 
                }
            }
            // The marking turns black only when both sides are complete, so one missing side keeps
            // it red.
            if (valid) ModifyingSettingsLayout(false); 

            // Index equals Value for every item built in this class.
            type = ((MyComboboxItem)FilterTypeCombo.SelectedItem).Index;
            if (FilterModel.SelectedItem != null)
            {
                model = ((MyComboboxItem)FilterModel.SelectedItem).Index;
            }
            else
            {
                model = -1;
            }
            // Fields without a selection are sent as -1.
            lp_fr = (LpFrq.SelectedItem != null) ? ((MyComboboxItem)LpFrq.SelectedItem).Index : -1;
            hp_fr = (HpFrq.SelectedItem != null) ? ((MyComboboxItem)HpFrq.SelectedItem).Index : -1;
            lp_sl = (LpSlope.SelectedItem != null) ? ((MyComboboxItem)LpSlope.SelectedItem).Index : -1;
            hp_sl = (HpSlope.SelectedItem != null) ? ((MyComboboxItem)HpSlope.SelectedItem).Index : -1;

            // An incomplete configuration raises nothing. CrossoverEvent is invoked without a null
            // check, so every caller tests it first.
            if (valid)
            {
                CrossoverEventArgs args = new CrossoverEventArgs(message_type, type, model, lp_fr, hp_fr, lp_sl, hp_sl, ip, xo_link_lr);
                CrossoverEvent(this, args);
            }

            return valid;
        }

        private void UpdateComboBoxSettings(int type, int model)
        {            
            // Disabled combos get empty text. Slope lists are rebuilt only for the enabled side or
            // sides, which clears their selection, so callers must reselect. A type outside 0..3
            // changes nothing.
            switch(type)
            {
                // Full range disables everything and leaves the slope items as they were.
                case 0: //NONE
                    FilterModel.Text = string.Empty;
                    FilterModel.IsEnabled = false;

                    LpFrq.Text = string.Empty;
                    LpFrq.IsEnabled = false;

                    HpFrq.Text = string.Empty;
                    HpFrq.IsEnabled = false;

                    LpSlope.Text = string.Empty;
                    LpSlope.IsEnabled = false;

                    HpSlope.Text = string.Empty;
                    HpSlope.IsEnabled = false;

                    break;

                case 1:
                    // LP FILTER
                    FilterModel.IsEnabled = true;
                                        
                    LpFrq.IsEnabled = true;

                    // LP only: the HP side is emptied and disabled, and only LpSlope is rebuilt.
                    HpFrq.Text = string.Empty;
                    HpFrq.IsEnabled = false;

                    LpSlope.IsEnabled = true;

                    HpSlope.Text = string.Empty;
                    HpSlope.IsEnabled = false;

                    // ACTUALIZE POSSIBLE SLOPES
                    LpSlope.Items.Clear();

                    // Model 0 (Linkwitz) offers only indexes 1 and 3 (12 and 24); any other model,
                    // including -1 when none is selected, offers all four.
                    if(model == 0)
                    {
                        for (int i = 1; i < filter_slopes.Length; i = i + 2)
                        {
                            LpSlope.Items.Add(new MyComboboxItem(i, i, filter_slopes[i].ToString("f0")));
                        }
                    }
                    else
                    {
                        for (int i = 0; i < filter_slopes.Length; i++)
                        {
                            LpSlope.Items.Add(new MyComboboxItem(i, i, filter_slopes[i].ToString("f0")));
                        }
                    }

                    break;

                case 2:
                    // HP FILTER
                    FilterModel.IsEnabled = true;

                    // HP only: the mirror image of the LP case.
                    LpFrq.Text = string.Empty;
                    LpFrq.IsEnabled = false;
                                        
                    HpFrq.IsEnabled = true;

                    LpSlope.Text = string.Empty;
                    LpSlope.IsEnabled = false;

                    HpSlope.IsEnabled = true;

                    // ACTUALIZE POSSIBLE SLOPES
                    HpSlope.Items.Clear();

                    if(model == 0)
                    {
                        for (int i = 1; i < filter_slopes.Length; i = i + 2)
                        {
                            HpSlope.Items.Add(new MyComboboxItem(i, i, filter_slopes[i].ToString("f0")));
                        }
                    }
                    else
                    {
                        for (int i = 0; i < filter_slopes.Length; i++)
                        {
                            HpSlope.Items.Add(new MyComboboxItem(i, i, filter_slopes[i].ToString("f0")));
                        }
                    }

                    break;

                case 3:
                    // BAND PASS FILTERS
                    FilterModel.IsEnabled = true;

                    LpFrq.IsEnabled = true;

                    HpFrq.IsEnabled = true;

                    LpSlope.IsEnabled = true;

                    HpSlope.IsEnabled = true;

                    // ACTUALIZE POSSIBLE SLOPES
                    LpSlope.Items.Clear();
                    HpSlope.Items.Clear();

                    if (model == 0)
                    {
                        for (int i = 1; i < filter_slopes.Length; i = i + 2)
                        {
                            LpSlope.Items.Add(new MyComboboxItem(i, i, filter_slopes[i].ToString("f0")));
                            HpSlope.Items.Add(new MyComboboxItem(i, i, filter_slopes[i].ToString("f0")));
                        }
                    }
                    else
                    {
                        for (int i = 0; i < filter_slopes.Length; i++)
                        {
                            LpSlope.Items.Add(new MyComboboxItem(i, i, filter_slopes[i].ToString("f0")));
                            HpSlope.Items.Add(new MyComboboxItem(i, i, filter_slopes[i].ToString("f0")));
                        }    
                    }

                    break;
            }
        }

        private void FilterType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {            
            // Enables combos and rebuilds slope lists for the new type, using the current model
            // position (-1 when none is selected).
            this.UpdateComboBoxSettings(((MyComboboxItem)((ComboBox)sender).SelectedItem).Index, FilterModel.SelectedIndex);
            
            int LPFc, HPFc, LPSlope, HPSlope;
            // Gets the reference defaults for the new type as table indexes, or -1.
            ReferenceFilterSettings.GetReferenceFilter(woofer_mode, ch_type, ls_type, ((MyComboboxItem)((ComboBox)sender).SelectedItem).Index, FilterModel.SelectedIndex, out LPFc, out HPFc, out LPSlope, out HPSlope);

            // A filtered type with no model shows the first model name as text.
            if ((((MyComboboxItem)((ComboBox)sender).SelectedItem).Index) > 0 && FilterModel.SelectedIndex == -1)
            {
                FilterModel.Text = filter_models[0];
            }
            
            // Each reference value is written as combo text, and -1 empties it. Because every
            // table value is a whole number, ToString() gives the same text as the items' "f0",
            // e.g. "150".
            if (LPFc != -1)
            {
                LpFrq.Text = filter_frequencies[LPFc].ToString();
            }
            else
            {
                LpFrq.Text = string.Empty;
            }
            if (HPFc != -1)
            {
                HpFrq.Text = filter_frequencies[HPFc].ToString();
            }
            else
            {
                HpFrq.Text = string.Empty;
            }
            if (LPSlope != -1)
            {
                LpSlope.Text = filter_slopes[LPSlope].ToString();
            }
            else
            {
                LpSlope.Text = string.Empty;
            }
            if (HPSlope != -1)
            {
                HpSlope.Text = filter_slopes[HPSlope].ToString();
            }
            else
            {
                HpSlope.Text = string.Empty;
            }

            if (CrossoverEvent != null)
            {
                FireCrossoverEvent(0);
            }
        }

        private void FilterModel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int lp_sl, hp_sl;
            // Slope values are read before UpdateComboBoxSettings clears the lists, and with them
            // the selections.
            lp_sl = ((LpSlope.SelectedItem != null) ? (int)((MyComboboxItem)LpSlope.SelectedItem).Value : (-1));
            hp_sl = ((HpSlope.SelectedItem != null) ? (int)((MyComboboxItem)HpSlope.SelectedItem).Value : (-1));

            this.UpdateComboBoxSettings(((MyComboboxItem)FilterTypeCombo.SelectedItem).Index, ((ComboBox)sender).SelectedIndex);
            // Switching to Linkwitz maps each slope to a position in its two-item list: 6 or 12 dB
            // (values 0, 1) go to position 0 (12 dB), and 18 or 24 dB (values 2, 3) go to position
            // 1 (24 dB).
            if (((ComboBox)sender).SelectedIndex == 0)
            {
                switch (lp_sl)
                {
                    case 0: lp_sl = 0;
                        break;
                    case 1: lp_sl = 0;
                        break;
                    case 2: lp_sl = 1;
                        break;
                    case 3: lp_sl = 1;
                        break;
                    case -1:
                        break;
                }
                switch (hp_sl)
                {
                    case -1:
                        break;
                    case 0: hp_sl = 0;
                        break;
                    case 1: hp_sl = 0;
                        break;
                    case 2: hp_sl = 1;
                        break;
                    case 3: hp_sl = 1;
                        break;
                }
            }

            // For other models the list holds all four slopes, so the old value is also the
            // position: a Linkwitz 24 dB slope (value 3) stays at 24 dB.
            if (lp_sl != -1)
            {
                // Detached while reselecting, so only the single message at the end is raised.
                LpSlope.SelectionChanged -= new SelectionChangedEventHandler(LpSlope_SelectionChanged);
                LpSlope.SelectedIndex = lp_sl;
                LpSlope.SelectionChanged += new SelectionChangedEventHandler(LpSlope_SelectionChanged);
            }
            if (hp_sl != -1)
            {
                HpSlope.SelectionChanged -= new SelectionChangedEventHandler(HpSlope_SelectionChanged);
                HpSlope.SelectedIndex = hp_sl;
                HpSlope.SelectionChanged += new SelectionChangedEventHandler(HpSlope_SelectionChanged);
            }
            
            if (CrossoverEvent != null)
            {
                FireCrossoverEvent(0);
            }                       
        }

        /// <summary>
        /// Frequency and slope changes all report message type 0, the same as type and model
        /// changes.
        /// </summary>
        private void LpFrq_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (CrossoverEvent != null)
            {
                FireCrossoverEvent(0);
            }
        }

        private void HpFrq_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (CrossoverEvent != null)
            {
                FireCrossoverEvent(0);
            }
        }

        private void LpSlope_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (CrossoverEvent != null)
            {
                FireCrossoverEvent(0);
            }
        }

        private void HpSlope_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (CrossoverEvent != null)
            {
                FireCrossoverEvent(0);
            }
        }

        /// <summary>
        /// A phase change in either direction sends message type 2, and the arguments carry the
        /// current check state.
        /// </summary>
        private void InvertPhase_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (CrossoverEvent != null)
            {
                FireCrossoverEvent(2);
            }
        }

        private void InvertPhase_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (CrossoverEvent != null)
            {
                FireCrossoverEvent(2);
            }
        }

        /// <summary>
        /// A link change sends message type 3, with the link value 1 or 0 while the box is enabled.
        /// </summary>
        private void XOverLink_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (CrossoverEvent != null)
            {
                FireCrossoverEvent(3);
            }
        }

        private void XOverLink_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (CrossoverEvent != null)
            {
                FireCrossoverEvent(3);
            }
        }
    }
}
