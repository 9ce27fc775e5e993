/*
 * The controllers of the wizard steps (views Page*.xaml). Each fills its view from language
 * group 06 and the wizard's devconf/spkconf, and on Next writes what the user chose back into
 * them. Device work is asked of the host with Wizard.SendMessageToParent, the host answering
 * through Wizard.SendMessageToWizard (see WIZARD_MESSAGE).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Defines;
using Language;
using TelteZo;

namespace WizardCtrl
{
    /// <summary>
    /// First step: only Next and Cancel, as there is no earlier step to go back to.
    /// </summary>
    public class WizardPageWelcome : WizardPage
    {
        private PageWelcome view;

        public WizardPageWelcome(Wizard wizard, int index, PageWelcome page, LanguagePack langpack)
            : base(wizard, index, page, langpack)
        {
            view = page;
        }

        public override void Init()
        {
            SetText(view.TxtBody, "020101");
            SetButtons(null, null, "0101", "0102");
        }
    }

    public class WizardPageInputConfiguration : WizardPage
    {
        private PageInputConfiguration view;
        /// <summary>
        /// One radio button per input layout; OptionConfigN stands for layout N.
        /// </summary>
        private RadioButton[] options = new RadioButton[11];

        public WizardPageInputConfiguration(Wizard wizard, int index, PageInputConfiguration page, LanguagePack langpack)
            : base(wizard, index, page, langpack)
        {
            view = page;
            for (int n = 1; n <= options.Length; n++)
            {
                // Copied per pass so each handler shows its own layout number rather than the
                // value the loop variable ends with.
                int layout = n;
                options[n - 1] = (RadioButton)view.FindName("OptionConfig" + n);
                options[n - 1].Checked += (s, e) => ShowLayout(layout);
                ((TextBlock)view.FindName("tbNumOptionConfig" + n)).Text = n + ". ";
                // Caption key is 0901 plus two digits, e.g. layout 3 reads item 090103 of group
                // 07.
                LanguageManager.SetElementStyle((TextBlock)view.FindName("tbTextOptionConfig" + n), langpack.GetItem("07", "0901" + n.ToString("D2")));
            }
            for (int i = 1; i <= IOSettings.NIMAX; i++)
                ((TextBlock)view.FindName("LabelIn" + i)).Text = "IN " + i;
            SetText(view.TxtBody, "020201");
            LanguageManager.SetElementStyle(view.LabelSubComp, langpack.GetItem("06", "020202"));
            LanguageManager.SetElementStyle(view.lblArtEnable, langpack.GetItem("07", "070101"));
            for (int i = 1; i <= 3; i++)
                view.SubComp.Items.Add(langpack.GetItem("06", "0202020" + i)?.Label);
        }

        public override void Init()
        {
            DeviceConfiguration dc = wizard.devconf;
            // FindInputLayout gives 0 when the current inputs match no layout, which falls back to
            // layout 1.
            int layout = WizardSetup.FindInputLayout(dc.DeviceIO);
            ShowLayout(layout == 0 ? 1 : layout);
            // Bits 6-7 of ExternalAmplifiers hold the SubComp choice; values above 2 are shown as
            // 2.
            view.SubComp.SelectedIndex = Math.Min(2, dc.ExternalAmplifiers >> 6);
            view.CheckARTEnable.IsChecked = dc.spk_in_enable == 1;
            SetButtons("0104", null, "0103", "0102");
        }

        private void ShowLayout(int layout)
        {
            view.SelectOption(layout);
            for (int i = 0; i < IOSettings.NIMAX; i++)
                ((TextBlock)view.FindName("TextCh" + (i + 1))).Text = WizardSetup.ChannelCaption(langpack, WizardSetup.InputLayouts[layout - 1][i]);
        }

        public override void BtnCommand3()
        {
            // The checked button's position plus one is the layout number; no SubComp selection
            // (-1) is passed as 0.
            int layout = Array.FindIndex(options, o => o.IsChecked == true) + 1;
            WizardSetup.ApplyInputLayout(wizard.devconf, layout, Math.Max(0, view.SubComp.SelectedIndex), view.CheckARTEnable.IsChecked == true);
            // the host may write the input layout now, so the measuring steps hear the right inputs
            wizard.SendMessageToParent(index, (int)OPCODES.MSG_CONFIG_IN, null);
            wizard.GoToNextPage();
        }
    }

    public class WizardPageInputLevelSetup : WizardPage
    {
        private PageInputLevelSetup view;
        private Ellipse[] lamps;
        private PageInputLevelSetupStatus status;
        private double[] sum = new double[IOSettings.NIMAX];
        private int ticks, replies;

        public WizardPageInputLevelSetup(Wizard wizard, int index, PageInputLevelSetup page, LanguagePack langpack)
            : base(wizard, index, page, langpack)
        {
            view = page;
            lamps = new[] { view.Lamp1, view.Lamp2, view.Lamp3, view.Lamp4, view.Lamp5, view.Lamp6 };
        }

        public override void Init()
        {
            // Entering the step or going back after a measurement starts over from READY_TO_START
            // with gray lamps.
            status = PageInputLevelSetupStatus.READY_TO_START;
            SetText(view.TxtBody, "020301");
            SetText(view.TxtReference, "020305");
            SetText(view.TxtMusical, "020306");
            view.OptionReference.IsEnabled = view.OptionMusical.IsEnabled = true;
            foreach (Ellipse l in lamps)
                l.Fill = Brushes.Gray;
            SetButtons("0104", null, "0106", "0102");
        }

        /// <summary>Back: the previous step, or a new measurement once one is done.</summary>
        public override void BtnCommand1()
        {
            if (status == PageInputLevelSetupStatus.ALL_CHANNELS_COMPLETE)
                Init();
            else
                wizard.GoToPrevPage();
        }

        /// <summary>Go: reads the input levels SENSITIVITY_AVG_COUNTS times; Next once done.</summary>
        public override void BtnCommand3()
        {
            // The same button starts the measurement and, once it has run, moves on.
            if (status != PageInputLevelSetupStatus.READY_TO_START)
            {
                wizard.GoToNextPage();
                return;
            }
            status = PageInputLevelSetupStatus.START;
            Array.Clear(sum, 0, sum.Length);
            ticks = replies = 0;
            SetText(view.TxtBody, "020302");
            view.OptionReference.IsEnabled = view.OptionMusical.IsEnabled = false;
            SetButtons(null, null, null, "0102");
            // Each timer tick queues Measure on the wizard's dispatcher, so it runs on the UI
            // thread and may touch the view.
            wizard.StartTimer(s => wizard.Dispatcher.BeginInvoke(new Action(Measure)), null, Wizard.SENSITIVITY_STARTUP_TIME, Wizard.SENSITIVITY_REFRESH_TIME);
        }

        private void Measure()
        {
            // Ticks still queued after Complete or Cancel find another status and do nothing.
            if (status != PageInputLevelSetupStatus.START && status != PageInputLevelSetupStatus.CHS_PROCESSING)
                return;
            if (status == PageInputLevelSetupStatus.START)
            {
                status = PageInputLevelSetupStatus.CHS_PROCESSING;
                SetText(view.TxtBody, "020303");
            }
            // Each tick only asks for a reading; answers arrive in NewIncomingMessage, so Complete
            // averages over replies received, not over ticks.
            wizard.SendMessageToParent(index, (int)OPCODES.MSG_INPUT_CLIP, null);
            if (++ticks >= Wizard.SENSITIVITY_AVG_COUNTS)
                Complete();
        }

        /// <summary>The host's answer to MSG_INPUT_CLIP: float[6], the RMS of each input (1.0 = full scale).</summary>
        public override void NewIncomingMessage(IncomingMessage msg)
        {
            float[] rms = msg.Data as float[];
            if (msg.MsgId == (int)OPCODES.MSG_INPUT_CLIP && rms != null)
            {
                // Readings add up per input; Complete divides by replies.
                for (int i = 0; i < sum.Length; i++)
                    sum[i] += rms[i];
                replies++;
            }
        }

        private void Complete()
        {
            wizard.StopTimer();
            status = PageInputLevelSetupStatus.ALL_CHANNELS_COMPLETE;
            DeviceConfiguration dc = wizard.devconf;
            for (int i = 0; i < lamps.Length; i++)
            {
                InputLevelResult r = InputLevelResult.LOW;
                // Inputs of channel type 0 keep their sensitivity and show gray; for the rest
                // SensitivityStep turns the average into a new setting and a lamp result, e.g.
                // sums of 1.2 over 3 replies give 0.4 of full scale.
                if (dc.DeviceIO.InChannels[i].ChannelType != 0)
                    dc.Sensitivity[i] = WizardSetup.SensitivityStep(dc.Sensitivity[i], replies == 0 ? 0 : sum[i] / replies, view.OptionMusical.IsChecked == true, out r);
                lamps[i].Fill = r == InputLevelResult.OK ? Brushes.LimeGreen : r == InputLevelResult.CLIP ? Brushes.Red : Brushes.Gray;
            }
            // the host writes the new sensitivities (byte[6]) to the device
            wizard.SendMessageToParent(index, (int)OPCODES.MSG_SENSITIVITY, dc.Sensitivity);
            SetText(view.TxtBody, "020304");
            // Next replaces Go, and Back now restarts the measurement instead of leaving the step.
            SetButtons("0104", null, "0103", "0102");
        }
    }

    public class WizardPageDeEqualizationAnalysis : WizardPage
    {
        private PageDeEqualizationAnalysis view;
        private PageDeEqualizationAnalysisStatus status;
        private List<int> fronts;
        private int current, samples, replies;
        private double[] sum;
        /// <summary>
        /// One averaged band meter per front type, null where a front was not analysed or gave no
        /// reply.
        /// </summary>
        private double[][] meters = new double[WizardSetup.FrontTypes.Length][];

        public WizardPageDeEqualizationAnalysis(Wizard wizard, int index, PageDeEqualizationAnalysis page, LanguagePack langpack)
            : base(wizard, index, page, langpack)
        {
            view = page;
        }

        public override void Init()
        {
            status = PageDeEqualizationAnalysisStatus.READY_TO_START;
            SetText(view.TxtBody, "020401");
            view.TxtWarning.Text = string.Empty;
            view.GraphDeeq.HideCurve();
            SetButtons("0104", "0105", "0106", "0102");
        }

        /// <summary>Back: the previous step, or a new analysis once one is done.</summary>
        public override void BtnCommand1()
        {
            // Any status but READY_TO_START brings the step back to its start.
            if (status == PageDeEqualizationAnalysisStatus.READY_TO_START)
                wizard.GoToPrevPage();
            else
                Init();
        }

        /// <summary>Go: analyses each front present for ANALYSIS_TIME_S; Next once done.</summary>
        public override void BtnCommand3()
        {
            if (status != PageDeEqualizationAnalysisStatus.READY_TO_START)
            {
                wizard.GoToNextPage();
                return;
            }
            // Front numbers 1..FrontTypes.Length that the inputs provide; with none, Complete runs
            // at once and reports no signal, since every meter stays null.
            fronts = Enumerable.Range(1, WizardSetup.FrontTypes.Length).Where(k => WizardSetup.FrontPresent(wizard.devconf.DeviceIO, k)).ToList();
            Array.Clear(meters, 0, meters.Length);
            if (fronts.Count == 0)
            {
                Complete();
                return;
            }
            current = 0;
            SetText(view.TxtBody, "020402");
            SetButtons(null, null, null, "0102");
            StartFront();
            // One sample every SAMPLING_TIME_S seconds, passed in milliseconds.
            wizard.StartTimer(s => wizard.Dispatcher.BeginInvoke(new Action(Sample)), null, Wizard.SAMPLING_TIME_S * 1000, Wizard.SAMPLING_TIME_S * 1000);
        }

        /// <summary>MSG_ANALYSIS_SETUP with front 1..8 routes that front to the meter (0 ends the analysis).</summary>
        private void StartFront()
        {
            // The status is the front number cast to the enum, so FRONT_PROCESSING_FL..SR must
            // follow fronts 1..8 in order.
            status = (PageDeEqualizationAnalysisStatus)fronts[current];
            // A fresh sum per front keeps one front's meters out of the next.
            sum = new double[DESettings.DEEQ_METER_LEN];
            samples = replies = 0;
            wizard.SendMessageToParent(index, (int)OPCODES.MSG_ANALYSIS_SETUP, fronts[current]);
        }

        private void Sample()
        {
            if (status < PageDeEqualizationAnalysisStatus.FRONT_PROCESSING_FL || status > PageDeEqualizationAnalysisStatus.FRONT_PROCESSING_SR)
                return;
            SetText(view.TxtBody, "020403");
            wizard.SendMessageToParent(index, (int)OPCODES.MSG_DEEQ_CURVE_METER, fronts[current]);
            // Each front takes ANALYSIS_TIME_S / SAMPLING_TIME_S samples in integer division; e.g.
            // 10 s at 2 s gives 5.
            if (++samples < Wizard.ANALYSIS_TIME_S / Wizard.SAMPLING_TIME_S)
                return;
            // A front with no replies keeps a null meter, which Complete treats as silent.
            if (replies > 0)
                meters[fronts[current] - 1] = sum.Select(v => v / replies).ToArray();
            if (++current < fronts.Count)
                StartFront();
            else
                Complete();
        }

        /// <summary>The host's answer to MSG_DEEQ_CURVE_METER: double[61], the band levels in dBFS at DESettings.Fc.</summary>
        public override void NewIncomingMessage(IncomingMessage msg)
        {
            double[] meter = msg.Data as double[];
            if (msg.MsgId == (int)OPCODES.MSG_DEEQ_CURVE_METER && meter != null)
            {
                for (int i = 0; i < sum.Length; i++)
                    sum[i] += meter[i];
                replies++;
            }
        }

        private void Complete()
        {
            wizard.StopTimer();
            // Front 0 tells the host to end the analysis routing.
            wizard.SendMessageToParent(index, (int)OPCODES.MSG_ANALYSIS_SETUP, 0);
            SetText(view.TxtBody, "020405");
            DeviceConfiguration dc = wizard.devconf;
            List<DESettings> heard = new List<DESettings>();
            bool low = false, equalized = false;
            for (int k = 0; k < meters.Length; k++)
            {
                DESettings de = dc.FrontDeeq[k];
                // Below DEEQ_NO_SIGNAL_DB a front counts as silent and its analysis curve is
                // cleared; below DEEQ_LOW_SIGNAL_DB it is kept but raises the low-signal warning.
                double level = meters[k] == null ? double.NegativeInfinity : WizardSetup.AnalyseFront(meters[k], de);
                if (level < WizardSetup.DEEQ_NO_SIGNAL_DB)
                {
                    Array.Clear(de.Analysis, 0, de.Analysis.Length);
                    continue;
                }
                heard.Add(de);
                low |= level < WizardSetup.DEEQ_LOW_SIGNAL_DB;
                // One equalized front is enough for filters to be synthesized for every heard
                // front.
                equalized |= WizardSetup.IsEqualized(de);
            }
            if (heard.Count == 0)
            {
                status = PageDeEqualizationAnalysisStatus.NO_SIGNAL;
                SetText(view.TxtBody, "020404");
                // No signal: only Back and Cancel remain, so the user must analyse again or leave.
                SetButtons("0104", null, null, "0102");
                return;
            }
            // Fronts not heard, or all fronts when none is equalized, get their filters reset and
            // synthesis curve cleared.
            foreach (DESettings de in dc.FrontDeeq)
            {
                if (equalized && heard.Contains(de))
                {
                    WizardSetup.Synthesize(de);
                }
                else
                {
                    de.ResetFilters();
                    Array.Clear(de.Synthesis, 0, de.Synthesis.Length);
                }
            }
            // The flattener is enabled only when filters were synthesized.
            dc.FlattenerStatus = (byte)(equalized ? GENERICSTATUS.STATUS_ENABLED : GENERICSTATUS.STATUS_DISABLED);
            status = PageDeEqualizationAnalysisStatus.ALL_FRONTS_COMPLETE;
            SetText(view.TxtBody, equalized ? "020406" : "020407");
            if (low)
                SetText(view.TxtWarning, "020408");
            // The graph shows the first heard front only.
            view.GraphDeeq.SetAnalysisCurve(heard[0].Analysis);
            view.GraphDeeq.SetSynthesisCurve(heard[0].Synthesis);
            SetButtons("0104", null, "0103", "0102");
        }
    }

    public class WizardPageAmplifierOutputSetup : WizardPage
    {
        private PageAmplifierOutputSetup view;

        public WizardPageAmplifierOutputSetup(Wizard wizard, int index, PageAmplifierOutputSetup page, LanguagePack langpack)
            : base(wizard, index, page, langpack)
        {
            view = page;
            // Index 1 stands for the external 4-channel amplifier, index 0 for none.
            view.CmbModel.Items.Add("-");
            view.CmbModel.Items.Add("P650");
            view.CmbModel.SelectionChanged += (s, e) => ShowScheme();
            view.ChkSubAmp.Checked += (s, e) => ShowScheme();
            view.ChkSubAmp.Unchecked += (s, e) => ShowScheme();
        }

        public override void Init()
        {
            SetText(view.TxtBody, "020501");
            SetText(view.LabelModel, "020503");
            SetText(view.TxtSubAmp, "020504");
            SetText(view.LabelScheme, "020502");
            // only the AP4.9bit (model 1, 4-channel and sub amplifier) and AP5.9bit (model 2,
            // 4-channel amplifier) take external amplifiers
            byte model = wizard.devconf.DeviceModel;
            // The low two bits of ExternalAmplifiers hold the external amplifiers, tested as
            // EXTAMP_4 and EXTAMP_1.
            int ext = wizard.devconf.ExternalAmplifiers & 3;
            view.CmbModel.IsEnabled = model == (byte)DEVICEMODELS.MODEL_APF4 || model == (byte)DEVICEMODELS.MODEL_APF5;
            view.ChkSubAmp.IsEnabled = model == (byte)DEVICEMODELS.MODEL_APF4;
            view.CmbModel.SelectedIndex = (ext & (int)EXTERNAL_AMPLIFIERS.EXTAMP_4) != 0 ? 1 : 0;
            view.ChkSubAmp.IsChecked = (ext & (int)EXTERNAL_AMPLIFIERS.EXTAMP_1) != 0;
            ShowScheme();
            SetButtons("0104", null, "0103", "0102");
        }

        private byte External()
        {
            // A disabled control counts as not chosen, so a model that takes no external amplifier
            // yields 0 whatever the controls show.
            int ext = (view.CmbModel.IsEnabled && view.CmbModel.SelectedIndex == 1) ? (int)EXTERNAL_AMPLIFIERS.EXTAMP_4 : 0;
            if (view.ChkSubAmp.IsEnabled && view.ChkSubAmp.IsChecked == true)
                ext |= (int)EXTERNAL_AMPLIFIERS.EXTAMP_1;
            return (byte)ext;
        }

        /// <summary>Lists the outputs the chosen amplifiers give, as SetIOConfig lays them out.</summary>
        private void ShowScheme()
        {
            // A scratch IOSettings keeps the preview from changing devconf.
            IOSettings io = new IOSettings();
            io.SetIOConfig(wizard.devconf.DeviceModel, External());
            // e.g. an enabled, sub-only, external, bridgeable output 3 shows as "OUT 3 SUB (EXT)
            // bridge 3+4".
            view.TxtScheme.Text = string.Join("\n", Enumerable.Range(0, IOSettings.NOMAX).Where(i => io.OutChannels[i].Enabled).Select(i =>
                "OUT " + (i + 1) + (io.OutChannels[i].SubOnly ? " SUB" : "") + (io.OutChannels[i].External != 0 ? " (EXT)" : "") + (io.OutChannels[i].CanBridge == 1 ? " bridge " + (i + 1) + "+" + (i + 2) : "")));
        }

        public override void BtnCommand3()
        {
            DeviceConfiguration dc = wizard.devconf;
            byte ext = External();
            // Bits 6-7, the SubComp choice from the input step, are kept and only the amplifier
            // bits replaced.
            dc.ExternalAmplifiers = (byte)((dc.ExternalAmplifiers & 0xC0) | ext);
            dc.SetDeviceOutput(dc.DeviceModel, ext);
            wizard.GoToNextPage();
        }
    }

    public class WizardPageSpeakerConnectionSetup : WizardPage
    {
        /// <summary>
        /// Position list in the order of the combo box; its selected index maps straight back into
        /// this array.
        /// </summary>
        private static readonly CHANNEL_TYPE[] Types =
        {
            CHANNEL_TYPE.CH_NC,
            CHANNEL_TYPE.CH_FL, CHANNEL_TYPE.CH_FL_WF, CHANNEL_TYPE.CH_FL_MD, CHANNEL_TYPE.CH_FL_MH, CHANNEL_TYPE.CH_FL_TW,
            CHANNEL_TYPE.CH_FR, CHANNEL_TYPE.CH_FR_WF, CHANNEL_TYPE.CH_FR_MD, CHANNEL_TYPE.CH_FR_MH, CHANNEL_TYPE.CH_FR_TW,
            CHANNEL_TYPE.CH_RL, CHANNEL_TYPE.CH_RL_WF, CHANNEL_TYPE.CH_RL_TW, CHANNEL_TYPE.CH_RR, CHANNEL_TYPE.CH_RR_WF, CHANNEL_TYPE.CH_RR_TW,
            CHANNEL_TYPE.CH_CN, CHANNEL_TYPE.CH_CN_WF, CHANNEL_TYPE.CH_CN_TW, CHANNEL_TYPE.CH_SB, CHANNEL_TYPE.CH_SL, CHANNEL_TYPE.CH_SR
        };
        /// <summary>
        /// Parallel to the kinds captions in Init, index for index.
        /// </summary>
        private static readonly LOUDSPEAKER_TYPE[] Speakers =
        {
            LOUDSPEAKER_TYPE.LS_NO, LOUDSPEAKER_TYPE.LS_WF, LOUDSPEAKER_TYPE.LS_MD, LOUDSPEAKER_TYPE.LS_TW, LOUDSPEAKER_TYPE.LS_SB,
            LOUDSPEAKER_TYPE.LS_PS | LOUDSPEAKER_TYPE.LS_2W, LOUDSPEAKER_TYPE.LS_PS | LOUDSPEAKER_TYPE.LS_3W
        };

        private PageSpeakerConnectionSetup view;
        private ComboBox[] types = new ComboBox[SpeakerOutConfig.NCHSOUT];
        private ComboBox[] speakers = new ComboBox[SpeakerOutConfig.NCHSOUT];
        private CheckBox[] bridged = new CheckBox[SpeakerOutConfig.NCHSOUT];

        public WizardPageSpeakerConnectionSetup(Wizard wizard, int index, PageSpeakerConnectionSetup page, LanguagePack langpack)
            : base(wizard, index, page, langpack)
        {
            view = page;
        }

        /// <summary>One row per output the amplifier setup enabled: speaker position, speaker kind, bridge.</summary>
        public override void Init()
        {
            SetText(view.TxtBody, "020601");
            string[] kinds = { WizardSetup.ChannelCaption(langpack, 0), langpack.GetItem("03", "1004")?.Label, langpack.GetItem("03", "1001")?.Label,
                langpack.GetItem("03", "1003")?.Label, langpack.GetItem("03", "1180")?.Label, "2 way (passive)", "3 way (passive)" };
            OutChannelConfig[] outs = wizard.devconf.DeviceIO.OutChannels;
            SpeakerOutConfig spk = wizard.spkconf;
            view.Rows.Children.Clear();
            for (int i = 0; i < SpeakerOutConfig.NCHSOUT; i++)
            {
                // A null entry marks an output with no row; ShowBridge and BtnCommand3 skip it.
                types[i] = null;
                if (!outs[i].Enabled)
                    continue;
                int ch = i;
                types[i] = new ComboBox { Width = 200, ItemsSource = Types.Select(t => WizardSetup.ChannelCaption(langpack, (int)t)).ToList() };
                // Prefers a setup made earlier in this wizard run, else the device's current
                // output; a value not in Types selects the first entry, not connected.
                types[i].SelectedIndex = Math.Max(0, Array.IndexOf(Types, spk != null ? spk.ChannelType[i] : (CHANNEL_TYPE)outs[i].ChannelType));
                speakers[i] = new ComboBox { Width = 140, ItemsSource = kinds };
                speakers[i].SelectedIndex = Math.Max(0, Array.IndexOf(Speakers, spk != null ? spk.LoudspeakerType[i] : (LOUDSPEAKER_TYPE)outs[i].LoudspeakerType));
                bridged[i] = new CheckBox { Content = "bridge", IsEnabled = outs[i].CanBridge == 1, IsChecked = spk != null ? spk.IsBridged[i] : outs[i].Bridged };
                bridged[i].Checked += (s, e) => ShowBridge(ch);
                bridged[i].Unchecked += (s, e) => ShowBridge(ch);
                StackPanel row = new StackPanel { Orientation = Orientation.Horizontal };
                row.Children.Add(new TextBlock { Text = "OUT " + (i + 1), Width = 60 });
                row.Children.Add(types[i]);
                row.Children.Add(speakers[i]);
                row.Children.Add(bridged[i]);
                view.Rows.Children.Add(row);
            }
            // Run after all rows exist, since a bridge disables the following row.
            for (int i = 0; i < SpeakerOutConfig.NCHSOUT; i++)
                if (types[i] != null)
                    ShowBridge(i);
            SetButtons("0104", null, "0103", "0102");
        }

        /// <summary>A bridged output drives the next one too, so that output's row is disabled.</summary>
        private void ShowBridge(int i)
        {
            // e.g. bridging OUT 1 disables both combo boxes of OUT 2, and unchecking enables them
            // again; an output that cannot bridge changes nothing.
            if (i + 1 < SpeakerOutConfig.NCHSOUT && types[i + 1] != null && bridged[i].IsEnabled)
                types[i + 1].IsEnabled = speakers[i + 1].IsEnabled = bridged[i].IsChecked != true;
        }

        public override void BtnCommand3()
        {
            // Starts from a new SpeakerOutConfig, so outputs without a row keep its defaults; the
            // output step treats PhysicalIndex below 0 as not connected.
            SpeakerOutConfig spk = new SpeakerOutConfig();
            for (int i = 0; i < SpeakerOutConfig.NCHSOUT; i++)
            {
                if (types[i] == null)
                    continue;
                spk.PhysicalIndex[i] = i;
                spk.ChannelIndex[i] = wizard.devconf.DeviceIO.OutChannels[i].ChannelIndex;
                spk.ChannelType[i] = Types[types[i].SelectedIndex];
                spk.LoudspeakerType[i] = Speakers[speakers[i].SelectedIndex];
                // Bridged counts only where the output can bridge.
                spk.IsBridged[i] = bridged[i].IsEnabled && bridged[i].IsChecked == true;
            }
            wizard.spkconf = spk;
            wizard.GoToNextPage();
        }
    }

    public class WizardPageOutputConfiguration : WizardPage
    {
        private PageOutputConfiguration view;
        private List<ObjectUpDown> pickers = new List<ObjectUpDown>();

        public WizardPageOutputConfiguration(Wizard wizard, int index, PageOutputConfiguration page, LanguagePack langpack)
            : base(wizard, index, page, langpack)
        {
            view = page;
        }

        /// <summary>One channel-number picker (1..n) per connected output.</summary>
        public override void Init()
        {
            SetText(view.TxtBody, "020701");
            SpeakerOutConfig spk = wizard.spkconf;
            // Outputs that got a row in the speaker step, found by PhysicalIndex >= 0.
            int[] outs = Enumerable.Range(0, SpeakerOutConfig.NCHSOUT).Where(i => spk.PhysicalIndex[i] >= 0).ToArray();
            view.Rows.Children.Clear();
            pickers.Clear();
            for (int pos = 0; pos < outs.Length; pos++)
            {
                int i = outs[pos];
                ObjectUpDown up = new ObjectUpDown { Width = 100 };
                for (int k = 0; k < outs.Length; k++)
                    up.ObjectList.Add(new UpDownItem(i, k, (k + 1).ToString()));
                // A stored channel number outside 0..n-1 falls back to the row position, e.g. the
                // third connected output gets 3.
                up.CurrentIndex = (0 <= spk.ChannelIndex[i] && spk.ChannelIndex[i] < outs.Length) ? spk.ChannelIndex[i] : pos;
                up.OnSelectedItemChanged += (s, e) => CheckNumbers();
                pickers.Add(up);
                StackPanel row = new StackPanel { Orientation = Orientation.Horizontal };
                row.Children.Add(new TextBlock { Text = "OUT " + (i + 1) + ": " + WizardSetup.ChannelCaption(langpack, (int)spk.ChannelType[i]), Width = 240 });
                row.Children.Add(up);
                view.Rows.Children.Add(row);
            }
            SetButtons("0104", null, "0103", "0102");
            CheckNumbers();
        }

        /// <summary>Next only while every output has a number of its own.</summary>
        private void CheckNumbers()
        {
            // Button 2 is Next; two outputs both on 1 make Distinct count fewer than pickers,
            // which disables it.
            wizard.SetButtonEnable(2, pickers.Select(p => p.CurrentLogicalIndex).Distinct().Count() == pickers.Count);
        }

        public override void BtnCommand3()
        {
            SpeakerOutConfig spk = wizard.spkconf;
            foreach (ObjectUpDown up in pickers)
                spk.ChannelIndex[up.CurrentPhysicalIndex] = up.CurrentLogicalIndex;
            spk.ApplyTo(wizard.devconf);
            wizard.GoToNextPage();
        }
    }

    public class WizardPageFinish : WizardPage
    {
        private PageFinish view;

        public WizardPageFinish(Wizard wizard, int index, PageFinish page, LanguagePack langpack)
            : base(wizard, index, page, langpack)
        {
            view = page;
        }

        public override void Init()
        {
            SetText(view.TxtBody, "020801");
            SetButtons("0104", null, "0107", "0102");
        }

        /// <summary>Finish: the host copies devconf into its configuration (WizardSetup.CopyResult) and writes it.</summary>
        public override void BtnCommand3()
        {
            // No page change here; the host takes over once it gets WIZARD_FINISH.
            wizard.SendMessageToParent(index, (int)WIZARD_MESSAGE.WIZARD_FINISH, null);
        }
    }
}
