/*
 * Runs a page-based setup wizard inside a WPF user control. InitWizard builds the ordered page
 * list, the step headers and the four buttons: five pages when customization is 1, eight pages
 * otherwise. Changing CurrentPage calls the leave hook, puts the new page into ViewContainer,
 * highlights its header, calls the page's Init and then the enter hook. Button clicks go to the
 * current page's BtnCommand methods. Pages call back into navigation, button labels and
 * visibility, cancel, messaging and the timer. InitWizard must run before any navigation or button
 * call, because the page, header and button lists start out null.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Language;
using WizardCtrl.Properties;
using TelteZo;


namespace WizardCtrl
{
    public partial class Wizard : UserControl
    {
        //top level Wizard
        public const int NUM_BUTTONS = 4;
        public delegate void OnCancelRequestHandler(object sender, System.EventArgs e);
        /// <summary>
        /// Raised only by Cancel; any cancel handling belongs to the host that subscribes.
        /// </summary>
        public event OnCancelRequestHandler OnCancelRequest;
        public delegate void OnWizardMessageHandler(object sender, WizardEventArgs e);
        /// <summary>
        /// Raised by SendMessageToParent with the sender's page index, a message id and a payload.
        /// </summary>
        public event OnWizardMessageHandler OnWizardMessage;

        /// <summary>
        /// Created empty in the constructor. InitWizard copies six Sensitivity values into it, and
        /// SetDeviceModel sets its DeviceModel.
        /// </summary>
        public DeviceConfiguration devconf;
        public SpeakerOutConfig spkconf=null;

        // Dependency Properties
        public static DependencyProperty LangProperty = DependencyProperty.Register("Lang", typeof(LanguagePack), typeof(Wizard),
           new FrameworkPropertyMetadata(null, new PropertyChangedCallback(LangChanged)));

        public LanguagePack Lang   
        {
            get { return (LanguagePack)GetValue(LangProperty); }
            set { SetValue(LangProperty, value); }
        }

        private static void LangChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }


        public static DependencyProperty CurrentPageProperty = DependencyProperty.Register("CurrentPage", typeof(int), typeof(Wizard),
            new FrameworkPropertyMetadata(0, new PropertyChangedCallback(CurrentPageChanged)));

        public int CurrentPage
        {
            get 
            {
                return (int)GetValue(CurrentPageProperty);
            }
            set
            {
                // Values outside the page list are dropped silently, so this setter needs
                // listPages, and therefore a prior InitWizard call.
                if (0 <= value && value < listPages.Count)
                {
                    SetValue(CurrentPageProperty, value);
                }
                else
                {
                    //ignore request
                }
            }
        }

        /// <summary>
        /// WPF calls this only when the value really changes, so setting the current page again
        /// does not reload it. CurrentPage already holds the new value here, so the order is: the
        /// old page is left, LoadPage reads the new value, and then the new page is entered.
        /// </summary>
        private static void CurrentPageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Wizard wiz = d as Wizard;
            wiz.OnLeavingPage((int)e.OldValue);

            wiz.LoadPage();
            wiz.OnEnteringPage((int)e.NewValue);
        }

        private void OnLeavingPage(int page)
        {
        }

        private void OnEnteringPage(int page)
        {
        }


        //Common Pages

        private PageWelcome pWelcome = null;
        private PageInputConfiguration pInputConfiguration = null;
        private PageInputLevelSetup pInputLevelSetup = null;
        private PageDeEqualizationAnalysis pDeEqualizationAnalysis = null;
        private PageAmplifierOutputSetup pAmplifierOutputSetup = null;
        private PageSpeakerConnectionSetup pSpeakerConnectionSetup = null;
        private PageOutputConfiguration pOutputConfiguration = null;
        private PageFinish pFinish = null;

        //5.2 customization Pages
        private int customization;

        public Wizard()
        {
            InitializeComponent();
            devconf = new DeviceConfiguration();
            spkconf = null;
        }

        
        public void InitWizard(DeviceConfiguration ori_device_config, LanguagePack langpack, int customization)
        {
            this.customization=customization;
            // A value of 1 builds the short path of five pages: welcome, amplifier output, speaker
            // connection, output configuration and finish. Any other value builds the full
            // eight-page path, and the input pages stay null on the short path.
            if (customization == 1)
            {
                //5.2 customization
                for (int i = 0; i < 6; i++)
                {
                    // Copies element by element into devconf's own array, so both Sensitivity
                    // arrays must hold at least six entries.
                    devconf.Sensitivity[i] = ori_device_config.Sensitivity[i];
                }

                pWelcome = new PageWelcome();
                pAmplifierOutputSetup = new PageAmplifierOutputSetup();
                pSpeakerConnectionSetup = new PageSpeakerConnectionSetup();
                pOutputConfiguration = new PageOutputConfiguration();
                pFinish = new PageFinish();

                listPages = new List<WizardPage>();

                // The index given to each page matches its position in listPages, which is the
                // index that SendMessageToWizard and SelectHeader use.
                listPages.Add(new WizardPageWelcome(this, 0, pWelcome, langpack));
                listPages.Add(new WizardPageAmplifierOutputSetup(this, 1, pAmplifierOutputSetup, langpack));
                listPages.Add(new WizardPageSpeakerConnectionSetup(this, 2, pSpeakerConnectionSetup, langpack));
                listPages.Add(new WizardPageOutputConfiguration(this, 3, pOutputConfiguration, langpack));
                listPages.Add(new WizardPageFinish(this, 4, pFinish, langpack));

                // Only five headers are listed, so TxtHeader6 to TxtHeader8 are never restyled or
                // highlighted on this path. The labels reuse the full path's items 0201 and 0205
                // to 0208 and skip the three input steps.
                listHeaders = new List<TextBlock>();
                listHeaders.Add(TxtHeader1);
                listHeaders.Add(TxtHeader2);
                listHeaders.Add(TxtHeader3);
                listHeaders.Add(TxtHeader4);
                listHeaders.Add(TxtHeader5);
                LanguageManager.SetElementStyle(TxtHeader1, langpack.GetItem("06", "0201"));
                LanguageManager.SetElementStyle(TxtHeader2, langpack.GetItem("06", "0205"));
                LanguageManager.SetElementStyle(TxtHeader3, langpack.GetItem("06", "0206"));
                LanguageManager.SetElementStyle(TxtHeader4, langpack.GetItem("06", "0207"));
                LanguageManager.SetElementStyle(TxtHeader5, langpack.GetItem("06", "0208"));

                listButtons = new List<Button>();
                listButtons.Add(Btn1);
                listButtons.Add(Btn2);
                listButtons.Add(Btn3);
                listButtons.Add(Btn4);

                // Shows the page at CurrentPage, which is 0 on a fresh control because no change
                // callback has fired yet.
                this.LoadPage();
            }
            else
            {
                //ANEQ customization
                for (int i = 0; i < 6; i++)
                {
                    devconf.Sensitivity[i] = ori_device_config.Sensitivity[i];
                }

                pWelcome = new PageWelcome();
                pInputConfiguration = new PageInputConfiguration();
                pInputLevelSetup = new PageInputLevelSetup();
                pDeEqualizationAnalysis = new PageDeEqualizationAnalysis();
                pAmplifierOutputSetup = new PageAmplifierOutputSetup();
                pSpeakerConnectionSetup = new PageSpeakerConnectionSetup();
                pOutputConfiguration = new PageOutputConfiguration();
                pFinish = new PageFinish();

                listPages = new List<WizardPage>();

                listPages.Add(new WizardPageWelcome(this, 0, pWelcome, langpack));
                listPages.Add(new WizardPageInputConfiguration(this, 1, pInputConfiguration, langpack));
                listPages.Add(new WizardPageInputLevelSetup(this, 2, pInputLevelSetup, langpack));
                listPages.Add(new WizardPageDeEqualizationAnalysis(this, 3, pDeEqualizationAnalysis, langpack));
                listPages.Add(new WizardPageAmplifierOutputSetup(this, 4, pAmplifierOutputSetup, langpack));
                listPages.Add(new WizardPageSpeakerConnectionSetup(this, 5, pSpeakerConnectionSetup, langpack));
                listPages.Add(new WizardPageOutputConfiguration(this, 6, pOutputConfiguration, langpack));
                listPages.Add(new WizardPageFinish(this, 7, pFinish, langpack));

                // Header i belongs to page i, so SelectHeader(CurrentPage) lights the matching
                // step.
                listHeaders = new List<TextBlock>();
                listHeaders.Add(TxtHeader1);
                listHeaders.Add(TxtHeader2);
                listHeaders.Add(TxtHeader3);
                listHeaders.Add(TxtHeader4);
                listHeaders.Add(TxtHeader5);
                listHeaders.Add(TxtHeader6);
                listHeaders.Add(TxtHeader7);
                listHeaders.Add(TxtHeader8);
                LanguageManager.SetElementStyle(TxtHeader1, langpack.GetItem("06", "0201"));
                LanguageManager.SetElementStyle(TxtHeader2, langpack.GetItem("06", "0202"));
                LanguageManager.SetElementStyle(TxtHeader3, langpack.GetItem("06", "0203"));
                LanguageManager.SetElementStyle(TxtHeader4, langpack.GetItem("06", "0204"));
                LanguageManager.SetElementStyle(TxtHeader5, langpack.GetItem("06", "0205"));
                LanguageManager.SetElementStyle(TxtHeader6, langpack.GetItem("06", "0206"));
                LanguageManager.SetElementStyle(TxtHeader7, langpack.GetItem("06", "0207"));
                LanguageManager.SetElementStyle(TxtHeader8, langpack.GetItem("06", "0208"));

                listButtons = new List<Button>();
                listButtons.Add(Btn1);
                listButtons.Add(Btn2);
                listButtons.Add(Btn3);
                listButtons.Add(Btn4);

                this.LoadPage();
            }
        }

        public void SetDeviceModel(byte model)
        {
            devconf.DeviceModel = model;
        }


        List<WizardPage> listPages = null;
        List<TextBlock> listHeaders = null;


        private void LoadPage()
        {

            // Skips the update when CurrentPage does not fit the current listPages.
            if (0 <= CurrentPage && CurrentPage < listPages.Count)
            {
                //update page
                ViewContainer.Child = listPages[CurrentPage].Page;
                // Forces measure and arrange so the new page has its layout before its Init runs.
                ViewContainer.UpdateLayout();
                this.UpdateLayout();
                this.SelectHeader(CurrentPage);
                listPages[CurrentPage].Init();
            }
        }

        private void SelectHeader(int index)
        {
            // Every header is reset on each call, so an index outside the list leaves them all
            // white and normal.
            for (int i = 0; i < listHeaders.Count; i++)
            {
                if (i != index)
                {
                    listHeaders[i].Foreground = Brushes.White;
                    listHeaders[i].FontWeight = FontWeights.Normal;
                }
                else
                {
                    listHeaders[i].Foreground = Brushes.Red;
                    listHeaders[i].FontWeight = FontWeights.Bold;
                }
            }

        }

        List<Button> listButtons = null;
        public const int SENSITIVITY_AVG_COUNTS = 150;
        public const int SENSITIVITY_STARTUP_TIME = 3000;
        public const int SENSITIVITY_REFRESH_TIME = 233;

        public const int REFRESH_TIME = 1000;

        public const int ANALYSIS_TIME_S = 20;    // analyis time for 1 speaker

        /// <summary>
        /// With these values, one speaker's 20 s analysis at one sample every 2 s gives 10 power
        /// samples.
        /// </summary>
        public const int SAMPLING_TIME_S = 2;    // interval between each power sample
        public const int AVERAGES_COUNT = 15;   // number of averages to take for singal presence, to nullify any spikes in data

        public const double ANALYSIS_THR = 6;  // 6dB is thr for class D to be significantly different

        /// <summary>
        /// A null item blanks the label instead of leaving the previous page's text. The index must
        /// be 0 to 3, matching Btn1 to Btn4.
        /// </summary>
        public void SetButtonContent(int index, LabelItem item)
        {
            if (item != null)
            {
                LanguageManager.SetElementStyle(listButtons[index], item);
            }
            else
            {
                listButtons[index].Content = string.Empty;
            }
        }

        /// <summary>
        /// Hidden keeps the button's slot in the horizontal panel, so the remaining buttons do not
        /// shift when one disappears.
        /// </summary>
        public void SetButtonEnable(int index, bool enable)
        {
            if (enable == true)
            {
                listButtons[index].Visibility = Visibility.Visible;
            }
            else
            {
                listButtons[index].Visibility = Visibility.Hidden;
            }

        }

        public void GoToNextPage()
        {
            // For example, on the last of eight pages CurrentPage is 7; 7 + 1 < 8 fails, so
            // nothing happens.
            if (CurrentPage + 1 < listPages.Count)
            {
                CurrentPage++;
            }
        }

        public void GoToPrevPage()
        {
            // On page 0 the test 0 <= -1 fails and the call is ignored.
            if (0 <= CurrentPage - 1)
            {
                CurrentPage--;
            }
        }

        public void Cancel()
        {
            if (OnCancelRequest != null)
            {
                OnCancelRequest(this, new System.EventArgs());
            }
        }

        public void SendMessageToParent(int index, int msgid, object data)
        {
            if (OnWizardMessage != null)
            {
                OnWizardMessage(this, new WizardEventArgs(index, msgid, data));
            }
        }

        public void SendMessageToWizard(int index, int msgid, object param)
        {
            // Delivers to the page at position index, which need not be the visible page. The
            // index must lie within listPages.
            listPages[index].NewIncomingMessage(new IncomingMessage(index, msgid, param));
        }


        System.Threading.Timer timer;
        /// <summary>
        /// Each call replaces the stored reference, so StopTimer reaches only the timer from the
        /// latest call. Due time and period are in milliseconds, and the callbacks run on
        /// thread-pool threads, not the UI thread.
        /// </summary>
        public void StartTimer(System.Threading.TimerCallback tcb, object state, int due_time, int period)
        {
            timer = new System.Threading.Timer(tcb, state, due_time, period);
        }

        public void StopTimer()
        {
            if (timer != null)
            {
                // Change(Infinite, Infinite) halts further callbacks before Dispose. Clearing the
                // field makes a repeated StopTimer do nothing.
                timer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
                timer.Dispose();
                timer = null;
            }
        }

        private void Btn1_Click(object sender, RoutedEventArgs e)
        {
            // Btn1 to Btn4 map to BtnCommand1 to BtnCommand4 of whichever page is shown now.
            if (0 <= CurrentPage && CurrentPage < listPages.Count)
            {
                listPages[CurrentPage].BtnCommand1();
            }
        }

        private void Btn2_Click(object sender, RoutedEventArgs e)
        {
            if (0 <= CurrentPage && CurrentPage < listPages.Count)
            {
                listPages[CurrentPage].BtnCommand2();
            }
        }

        private void Btn3_Click(object sender, RoutedEventArgs e)
        {
            if (0 <= CurrentPage && CurrentPage < listPages.Count)
            {
                listPages[CurrentPage].BtnCommand3();
            }
        }

        private void Btn4_Click(object sender, RoutedEventArgs e)
        {
            if (0 <= CurrentPage && CurrentPage < listPages.Count)
            {
                listPages[CurrentPage].BtnCommand4();
            }
        }
    }

    /// <summary>
    /// Carries a page index, a message id and an untyped payload to OnWizardMessage subscribers.
    /// The parameterless constructor gives 0, 0 and null.
    /// </summary>
    public class WizardEventArgs : System.EventArgs
    {
        public int Index;
        public int MsgId;
        public object Data;

        public WizardEventArgs()
        {
            Index = 0;
            MsgId = 0;
            Data = null;
        }

        public WizardEventArgs(int index, int msgid, object data)
        {
            Index = index;
            MsgId = msgid;
            Data = data;
        }
    }

}
