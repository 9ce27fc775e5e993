/*
 * Shows which of eleven fixed input layouts the amplifier uses and what label belongs on each of
 * its six inputs. The constructor fills an eleven-by-six table of localized labels from the
 * language pack, one row per layout. When the window loads, Window_Loaded compares the six input
 * channel types and the aux flag against each layout in turn. On a match it calls SelectOption
 * with the layout number and copies that layout's row into the six input text blocks. SelectOption
 * also decodes the subwoofer source from the top two bits of ExternalAmplifiers, and shows it only
 * for layouts 1 and 6.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Language;

namespace DspAmp
{
    /// <summary>
    /// Interaction logic for WndInputConfiguration.xaml
    /// </summary>
    public partial class WndInputConfiguration : Window
    {

        /// <summary>
        /// Label table indexed [layout − 1, input − 1]: eleven layouts by six inputs, matching the
        /// option numbers 1 to 11 passed to SelectOption and the IN 1 to IN 6 rows of the window.
        /// The constructor writes every cell, so no cell is null when Window_Loaded reads it.
        /// </summary>
        private string[,] InputConfigList = new string[11, 6];
        /// <summary>
        /// Device state read on load. Window_Loaded needs DeviceIO.InChannels to hold at least six
        /// entries, and SelectOption reads ExternalAmplifiers from it. The window only reads this
        /// object and never writes to it.
        /// </summary>
        private TelteZo.DeviceConfiguration devcon;
        /// <summary>
        /// Kept for SelectOption, which looks up the layout description after construction; the
        /// table below is filled from the same object through lp.
        /// </summary>
        private Language.LanguagePack langpack;
        /// <summary>
        /// Fills the label table before the window is shown, so the table is complete by the time
        /// Loaded fires and Window_Loaded reads from it.
        /// </summary>
        public WndInputConfiguration(TelteZo.DeviceConfiguration dc, Language.LanguagePack lp)
        {
            // Must run first so that the named elements exist before the styling calls below touch
            // them.
            InitializeComponent();
            devcon = dc;
            langpack = lp;
            LanguageManager.SetElementStyle(btnClose, langpack.GetItem("99", "9901"));
            // TxtBody gets its introductory text here, and nothing later in this window changes
            // it.
            LanguageManager.SetElementStyle(TxtBody, langpack.GetItem("06", "0202"));

            // All six input texts get the same language item. When no layout matches in
            // Window_Loaded, nothing overwrites them, so this styling is what stays shown.
            LanguageManager.SetElementStyle(TextCh1, langpack.GetItem("03", "0004"));
            LanguageManager.SetElementStyle(TextCh2, langpack.GetItem("03", "0004"));
            LanguageManager.SetElementStyle(TextCh3, langpack.GetItem("03", "0004"));
            LanguageManager.SetElementStyle(TextCh4, langpack.GetItem("03", "0004"));
            LanguageManager.SetElementStyle(TextCh5, langpack.GetItem("03", "0004"));
            LanguageManager.SetElementStyle(TextCh6, langpack.GetItem("03", "0004"));

            // Row 0, layout 1. Across the whole table each channel type tested in Window_Loaded
            // maps to one label key: 40 to 1128, 48 to 1130, 72 to 1148, 80 to 1150, 96 to 1160,
            // 128 to 1180, 136 to 1188, 144 to 1190 and 0 to 1005. A new row must keep that
            // pairing for its input positions. Here inputs 5 and 6 have type 0, so they get 1005.
            InputConfigList[0,0] = lp.GetItem("03","1128").Label;
            InputConfigList[0,1] = lp.GetItem("03","1130").Label;
            InputConfigList[0,2] = lp.GetItem("03","1148").Label;
            InputConfigList[0,3] = lp.GetItem("03","1150").Label;
            InputConfigList[0,4] = lp.GetItem("03","1005").Label;
            InputConfigList[0,5] = lp.GetItem("03","1005").Label;

            // Row 1, layout 2: the same as row 0, except that input 5 has type 128 and so gets
            // 1180.
            InputConfigList[1,0] = lp.GetItem("03","1128").Label;
            InputConfigList[1,1] = lp.GetItem("03","1130").Label;
            InputConfigList[1,2] = lp.GetItem("03","1148").Label;
            InputConfigList[1,3] = lp.GetItem("03","1150").Label;
            InputConfigList[1,4] = lp.GetItem("03","1180").Label;
            InputConfigList[1,5] = lp.GetItem("03","1005").Label;

            // Row 2, layout 3: inputs 5 and 6 have types 136 and 144, which give 1188 and 1190.
            InputConfigList[2,0] = lp.GetItem("03","1128").Label;
            InputConfigList[2,1] = lp.GetItem("03","1130").Label;
            InputConfigList[2,2] = lp.GetItem("03","1148").Label;
            InputConfigList[2,3] = lp.GetItem("03","1150").Label;
            InputConfigList[2,4] = lp.GetItem("03","1188").Label;
            InputConfigList[2,5] = lp.GetItem("03","1190").Label;

            // Row 3, layout 4: inputs 5 and 6 have types 96 and 128, which give 1160 and 1180. The
            // label follows the channel type rather than the input position, so 1180 sits on input
            // 6 here but on input 5 in row 1.
            InputConfigList[3,0] = lp.GetItem("03","1128").Label;
            InputConfigList[3,1] = lp.GetItem("03","1130").Label;
            InputConfigList[3,2] = lp.GetItem("03","1148").Label;
            InputConfigList[3,3] = lp.GetItem("03","1150").Label;
            InputConfigList[3,4] = lp.GetItem("03","1160").Label;
            InputConfigList[3,5] = lp.GetItem("03","1180").Label;

            // Row 4, layout 5: only inputs 1 and 2 carry a type, so inputs 3 to 6 all get 1005.
            InputConfigList[4,0] = lp.GetItem("03","1128").Label;
            InputConfigList[4,1] = lp.GetItem("03","1130").Label;
            InputConfigList[4,2] = lp.GetItem("03","1005").Label;
            InputConfigList[4,3] = lp.GetItem("03","1005").Label;
            InputConfigList[4,4] = lp.GetItem("03","1005").Label;
            InputConfigList[4,5] = lp.GetItem("03","1005").Label;

            // Rows 5 to 10 cover layouts whose first inputs have types 43, 51, 44, 52, 41 or 49.
            // Each such label is two items joined by one space. The base is 1128 for 43, 44 and
            // 41, or 1130 for 51, 52 and 49. The suffix is 1003 for 43 and 51, 1004 for 44 and 52,
            // or 1001 for 41 and 49. In row 5 (layout 6), types 72 and 80 sit on inputs 5 and 6,
            // so 1148 and 1150 move there.
            InputConfigList[5,0] = lp.GetItem("03","1128").Label+" "+lp.GetItem("03","1003").Label;
            InputConfigList[5,1] = lp.GetItem("03","1130").Label+" "+lp.GetItem("03","1003").Label;
            InputConfigList[5,2] = lp.GetItem("03","1128").Label+" "+lp.GetItem("03","1004").Label;
            InputConfigList[5,3] = lp.GetItem("03","1130").Label+" "+lp.GetItem("03","1004").Label;
            InputConfigList[5,4] = lp.GetItem("03","1148").Label;
            InputConfigList[5,5] = lp.GetItem("03","1150").Label;

            // Row 6, layout 7: the same four combined labels, with inputs 5 and 6 at type 0 and
            // therefore 1005.
            InputConfigList[6,0] = lp.GetItem("03","1128").Label+" "+lp.GetItem("03","1003").Label;
            InputConfigList[6,1] = lp.GetItem("03","1130").Label+" "+lp.GetItem("03","1003").Label;
            InputConfigList[6,2] = lp.GetItem("03","1128").Label+" "+lp.GetItem("03","1004").Label;
            InputConfigList[6,3] = lp.GetItem("03","1130").Label+" "+lp.GetItem("03","1004").Label;
            InputConfigList[6,4] = lp.GetItem("03","1005").Label;
            InputConfigList[6,5] = lp.GetItem("03","1005").Label;

            // Row 7, layout 8: inputs 5 and 6 have types 136 and 144, which give 1188 and 1190 as
            // in row 2.
            InputConfigList[7,0] = lp.GetItem("03","1128").Label+" "+lp.GetItem("03","1003").Label;
            InputConfigList[7,1] = lp.GetItem("03","1130").Label+" "+lp.GetItem("03","1003").Label;
            InputConfigList[7,2] = lp.GetItem("03","1128").Label+" "+lp.GetItem("03","1004").Label;
            InputConfigList[7,3] = lp.GetItem("03","1130").Label+" "+lp.GetItem("03","1004").Label;
            InputConfigList[7,4] = lp.GetItem("03","1188").Label;
            InputConfigList[7,5] = lp.GetItem("03","1190").Label;

            // Row 8, layout 9: input 5 has type 128 (1180) and input 6 has type 0 (1005), as in
            // row 1.
            InputConfigList[8,0] = lp.GetItem("03","1128").Label+" "+lp.GetItem("03","1003").Label;
            InputConfigList[8,1] = lp.GetItem("03","1130").Label+" "+lp.GetItem("03","1003").Label;
            InputConfigList[8,2] = lp.GetItem("03","1128").Label+" "+lp.GetItem("03","1004").Label;
            InputConfigList[8,3] = lp.GetItem("03","1130").Label+" "+lp.GetItem("03","1004").Label;
            InputConfigList[8,4] = lp.GetItem("03","1180").Label;
            InputConfigList[8,5] = lp.GetItem("03","1005").Label;

            // Row 9, layout 10: inputs 5 and 6 have types 96 and 128, which give 1160 and 1180 as
            // in row 3.
            InputConfigList[9,0] = lp.GetItem("03","1128").Label+" "+lp.GetItem("03","1003").Label;
            InputConfigList[9,1] = lp.GetItem("03","1130").Label+" "+lp.GetItem("03","1003").Label;
            InputConfigList[9,2] = lp.GetItem("03","1128").Label+" "+lp.GetItem("03","1004").Label;
            InputConfigList[9,3] = lp.GetItem("03","1130").Label+" "+lp.GetItem("03","1004").Label;
            InputConfigList[9,4] = lp.GetItem("03","1160").Label;
            InputConfigList[9,5] = lp.GetItem("03","1180").Label;

            // Row 10, layout 11: all six inputs get combined labels. Types 41 and 49 sit on inputs
            // 3 and 4 with suffix 1001, and types 44 and 52 move to inputs 5 and 6 with suffix
            // 1004.
            InputConfigList[10,0] = lp.GetItem("03","1128").Label + " " + lp.GetItem("03","1003").Label;
            InputConfigList[10,1] = lp.GetItem("03","1130").Label + " " + lp.GetItem("03","1003").Label;
            InputConfigList[10,2] = lp.GetItem("03","1128").Label + " " + lp.GetItem("03","1001").Label;
            InputConfigList[10,3] = lp.GetItem("03","1130").Label + " " + lp.GetItem("03","1001").Label;
            InputConfigList[10,4] = lp.GetItem("03","1128").Label + " " + lp.GetItem("03","1004").Label;
            InputConfigList[10,5] = lp.GetItem("03","1130").Label + " " + lp.GetItem("03","1004").Label;
        }
        

        /// <summary>
        /// Runs once the window is shown. It finds the single layout whose six channel types match
        /// exactly and fills the window from that layout.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Each test fixes all six channel types and requires AuxInputEnable to be false, so at
            // most one test can match and the order of the cascade does not change the result. If
            // aux input is on, or the types form any other combination, no branch runs. In that
            // case SelectOption is never called, and LabelConfig, LabelSubComp and the six input
            // texts keep their constructor state. Example: types 40, 48, 72, 80, 0, 0 with aux off
            // match here, which gives option 1 and row 0.
            if (devcon.DeviceIO.InChannels[0].ChannelType == 40 &&
                devcon.DeviceIO.InChannels[1].ChannelType == 48 &&
                devcon.DeviceIO.InChannels[2].ChannelType == 72 &&
                devcon.DeviceIO.InChannels[3].ChannelType == 80 &&
                devcon.DeviceIO.InChannels[4].ChannelType == 0 &&
                devcon.DeviceIO.InChannels[5].ChannelType == 0 &&
                devcon.DeviceIO.AuxInputEnable == false)
            {
                // The number passed to SelectOption is always one more than the table row copied
                // below; the two must stay in step when layouts are added.
                SelectOption(1);
                TextCh1.Text = InputConfigList[0,0];
                TextCh2.Text = InputConfigList[0,1];
                TextCh3.Text = InputConfigList[0,2];
                TextCh4.Text = InputConfigList[0,3];
                TextCh5.Text = InputConfigList[0,4];
                TextCh6.Text = InputConfigList[0,5];
            }
            else
            {
                // Layout 2: the same as layout 1, except that input 5 must have type 128.
                if (devcon.DeviceIO.InChannels[0].ChannelType == 40 &&
                    devcon.DeviceIO.InChannels[1].ChannelType == 48 &&
                    devcon.DeviceIO.InChannels[2].ChannelType == 72 &&
                    devcon.DeviceIO.InChannels[3].ChannelType == 80 &&
                    devcon.DeviceIO.InChannels[4].ChannelType == 128 &&
                    devcon.DeviceIO.InChannels[5].ChannelType == 0 &&
                    devcon.DeviceIO.AuxInputEnable == false)
                {
                    SelectOption(2);
                    TextCh1.Text = InputConfigList[1,0];
                    TextCh2.Text = InputConfigList[1,1];
                    TextCh3.Text = InputConfigList[1,2];
                    TextCh4.Text = InputConfigList[1,3];
                    TextCh5.Text = InputConfigList[1,4];
                    TextCh6.Text = InputConfigList[1,5];
                }
                else
                {
                    // Layout 3: inputs 5 and 6 must have types 136 and 144.
                    if (devcon.DeviceIO.InChannels[0].ChannelType == 40 &&
                        devcon.DeviceIO.InChannels[1].ChannelType == 48 &&
                        devcon.DeviceIO.InChannels[2].ChannelType == 72 &&
                        devcon.DeviceIO.InChannels[3].ChannelType == 80 &&
                        devcon.DeviceIO.InChannels[4].ChannelType == 136 &&
                        devcon.DeviceIO.InChannels[5].ChannelType == 144 &&
                        devcon.DeviceIO.AuxInputEnable == false)
                    {
                        SelectOption(3);
                        TextCh1.Text = InputConfigList[2,0];
                        TextCh2.Text = InputConfigList[2,1];
                        TextCh3.Text = InputConfigList[2,2];
                        TextCh4.Text = InputConfigList[2,3];
                        TextCh5.Text = InputConfigList[2,4];
                        TextCh6.Text = InputConfigList[2,5];
                    }
                    else
                    {
                        // Layout 4: inputs 5 and 6 must have types 96 and 128.
                        if (devcon.DeviceIO.InChannels[0].ChannelType == 40 &&
                            devcon.DeviceIO.InChannels[1].ChannelType == 48 &&
                            devcon.DeviceIO.InChannels[2].ChannelType == 72 &&
                            devcon.DeviceIO.InChannels[3].ChannelType == 80 &&
                            devcon.DeviceIO.InChannels[4].ChannelType == 96 &&
                            devcon.DeviceIO.InChannels[5].ChannelType == 128 &&
                            devcon.DeviceIO.AuxInputEnable == false)
                        {
                            SelectOption(4);
                            TextCh1.Text = InputConfigList[3, 0];
                            TextCh2.Text = InputConfigList[3, 1];
                            TextCh3.Text = InputConfigList[3, 2];
                            TextCh4.Text = InputConfigList[3, 3];
                            TextCh5.Text = InputConfigList[3, 4];
                            TextCh6.Text = InputConfigList[3, 5];
                        }
                        else
                        {
                            // Layout 5: only inputs 1 and 2 carry a type; inputs 3 to 6 must all
                            // be 0.
                            if (devcon.DeviceIO.InChannels[0].ChannelType == 40 &&
                                devcon.DeviceIO.InChannels[1].ChannelType == 48 &&
                                devcon.DeviceIO.InChannels[2].ChannelType == 0 &&
                                devcon.DeviceIO.InChannels[3].ChannelType == 0 &&
                                devcon.DeviceIO.InChannels[4].ChannelType == 0 &&
                                devcon.DeviceIO.InChannels[5].ChannelType == 0 &&
                                devcon.DeviceIO.AuxInputEnable == false)
                            {
                                SelectOption(5);
                                TextCh1.Text = InputConfigList[4, 0];
                                TextCh2.Text = InputConfigList[4, 1];
                                TextCh3.Text = InputConfigList[4, 2];
                                TextCh4.Text = InputConfigList[4, 3];
                                TextCh5.Text = InputConfigList[4, 4];
                                TextCh6.Text = InputConfigList[4, 5];
                            }
                            else
                            {
                                // Layouts 6 to 10 share types 43, 51, 44 and 52 on inputs 1 to 4
                                // and differ only on inputs 5 and 6. This layout needs 72 and 80
                                // there.
                                if (devcon.DeviceIO.InChannels[0].ChannelType == 43 &&
                                    devcon.DeviceIO.InChannels[1].ChannelType == 51 &&
                                    devcon.DeviceIO.InChannels[2].ChannelType == 44 &&
                                    devcon.DeviceIO.InChannels[3].ChannelType == 52 &&
                                    devcon.DeviceIO.InChannels[4].ChannelType == 72 &&
                                    devcon.DeviceIO.InChannels[5].ChannelType == 80 &&
                                    devcon.DeviceIO.AuxInputEnable == false)
                                {
                                    SelectOption(6);
                                    TextCh1.Text = InputConfigList[5, 0];
                                    TextCh2.Text = InputConfigList[5, 1];
                                    TextCh3.Text = InputConfigList[5, 2];
                                    TextCh4.Text = InputConfigList[5, 3];
                                    TextCh5.Text = InputConfigList[5, 4];
                                    TextCh6.Text = InputConfigList[5, 5];
                                }
                                else
                                {
                                    // Layout 7: inputs 5 and 6 must both be 0.
                                    if (devcon.DeviceIO.InChannels[0].ChannelType == 43 &&
                                        devcon.DeviceIO.InChannels[1].ChannelType == 51 &&
                                        devcon.DeviceIO.InChannels[2].ChannelType == 44 &&
                                        devcon.DeviceIO.InChannels[3].ChannelType == 52 &&
                                        devcon.DeviceIO.InChannels[4].ChannelType == 0 &&
                                        devcon.DeviceIO.InChannels[5].ChannelType == 0 &&
                                        devcon.DeviceIO.AuxInputEnable == false)
                                    {
                                        SelectOption(7);
                                        TextCh1.Text = InputConfigList[6, 0];
                                        TextCh2.Text = InputConfigList[6, 1];
                                        TextCh3.Text = InputConfigList[6, 2];
                                        TextCh4.Text = InputConfigList[6, 3];
                                        TextCh5.Text = InputConfigList[6, 4];
                                        TextCh6.Text = InputConfigList[6, 5];
                                    }
                                    else
                                    {
                                        // Layout 8: inputs 5 and 6 must have types 136 and 144.
                                        if (devcon.DeviceIO.InChannels[0].ChannelType == 43 &&
                                            devcon.DeviceIO.InChannels[1].ChannelType == 51 &&
                                            devcon.DeviceIO.InChannels[2].ChannelType == 44 &&
                                            devcon.DeviceIO.InChannels[3].ChannelType == 52 &&
                                            devcon.DeviceIO.InChannels[4].ChannelType == 136 &&
                                            devcon.DeviceIO.InChannels[5].ChannelType == 144 &&
                                            devcon.DeviceIO.AuxInputEnable == false)
                                        {
                                            SelectOption(8);
                                            TextCh1.Text = InputConfigList[7, 0];
                                            TextCh2.Text = InputConfigList[7, 1];
                                            TextCh3.Text = InputConfigList[7, 2];
                                            TextCh4.Text = InputConfigList[7, 3];
                                            TextCh5.Text = InputConfigList[7, 4];
                                            TextCh6.Text = InputConfigList[7, 5];
                                        }
                                        else
                                        {
                                            // Layout 9: input 5 must have type 128 and input 6
                                            // must be 0.
                                            if (devcon.DeviceIO.InChannels[0].ChannelType == 43 &&
                                                devcon.DeviceIO.InChannels[1].ChannelType == 51 &&
                                                devcon.DeviceIO.InChannels[2].ChannelType == 44 &&
                                                devcon.DeviceIO.InChannels[3].ChannelType == 52 &&
                                                devcon.DeviceIO.InChannels[4].ChannelType == 128 &&
                                                devcon.DeviceIO.InChannels[5].ChannelType == 0 &&
                                                devcon.DeviceIO.AuxInputEnable == false)
                                            {
                                                SelectOption(9);
                                                TextCh1.Text = InputConfigList[8, 0];
                                                TextCh2.Text = InputConfigList[8, 1];
                                                TextCh3.Text = InputConfigList[8, 2];
                                                TextCh4.Text = InputConfigList[8, 3];
                                                TextCh5.Text = InputConfigList[8, 4];
                                                TextCh6.Text = InputConfigList[8, 5];
                                            }
                                            else
                                            {
                                                // Layout 10: inputs 5 and 6 must have types 96 and
                                                // 128.
                                                if (devcon.DeviceIO.InChannels[0].ChannelType == 43 &&
                                                    devcon.DeviceIO.InChannels[1].ChannelType == 51 &&
                                                    devcon.DeviceIO.InChannels[2].ChannelType == 44 &&
                                                    devcon.DeviceIO.InChannels[3].ChannelType == 52 &&
                                                    devcon.DeviceIO.InChannels[4].ChannelType == 96 &&
                                                    devcon.DeviceIO.InChannels[5].ChannelType == 128 &&
                                                    devcon.DeviceIO.AuxInputEnable == false)
                                                {
                                                    SelectOption(10);
                                                    TextCh1.Text = InputConfigList[9, 0];
                                                    TextCh2.Text = InputConfigList[9, 1];
                                                    TextCh3.Text = InputConfigList[9, 2];
                                                    TextCh4.Text = InputConfigList[9, 3];
                                                    TextCh5.Text = InputConfigList[9, 4];
                                                    TextCh6.Text = InputConfigList[9, 5];
                                                }
                                                else
                                                {
                                                    // Layout 11: types 41 and 49 sit on inputs 3 and 4,
                                                    // and types 44 and 52 move to inputs 5 and 6. This
                                                    // is the last test, with no fallback branch after
                                                    // it.
                                                    if (devcon.DeviceIO.InChannels[0].ChannelType == 43 &&
                                                        devcon.DeviceIO.InChannels[1].ChannelType == 51 &&
                                                        devcon.DeviceIO.InChannels[2].ChannelType == 41 &&
                                                        devcon.DeviceIO.InChannels[3].ChannelType == 49 &&
                                                        devcon.DeviceIO.InChannels[4].ChannelType == 44 &&
                                                        devcon.DeviceIO.InChannels[5].ChannelType == 52 &&
                                                        devcon.DeviceIO.AuxInputEnable == false)
                                                    {
                                                        SelectOption(11);
                                                        TextCh1.Text = InputConfigList[10, 0];
                                                        TextCh2.Text = InputConfigList[10, 1];
                                                        TextCh3.Text = InputConfigList[10, 2];
                                                        TextCh4.Text = InputConfigList[10, 3];
                                                        TextCh5.Text = InputConfigList[10, 4];
                                                        TextCh6.Text = InputConfigList[10, 5];
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Closes the window without writing anything back to the device configuration.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Sets the layout description and the subwoofer source text for layout number option, from 1 to
        /// 11. For a value outside that range, LabelConfig is not set and LabelSubComp's visibility
        /// is left as it was, but the subwoofer text is still updated.
        /// </summary>
        public void SelectOption(int option)
        {
            // Takes bits 7 and 6 of ExternalAmplifiers as a two-bit value from 0 to 3. For
            // example, 0x80 gives (0x80 & 0xC0) >> 6 = 2, and 0x7F gives (0x40) >> 6 = 1.
            byte sub_source = (byte)((devcon.ExternalAmplifiers & 0xC0) >> 6);

            // Value 3 has no case, so LabelSubComp keeps whatever text it already had.
            switch(sub_source)
            {
                case 0x00:
                    LabelSubComp.Text = "SUB derived from FRONTS";
                    break;
                case 0x01:
                    LabelSubComp.Text = "SUB derived from REAR";
                    break;
                case 0x02: 
                    LabelSubComp.Text = "SUB derived from REAR + FRONTS";
                    break;
            }

            // The subwoofer line is visible only for layouts 1 and 6 and is collapsed for all
            // others, so its text is computed every time but seen only in those two cases. The
            // description key is 0901 followed by the layout number as two decimal digits, so case
            // 0x0A looks up 090110.
            switch (option)
	        {
                case 0x01:
                    LanguageManager.SetElementStyle(LabelConfig, langpack.GetItem("07", "090101"));
                    LabelSubComp.Visibility = System.Windows.Visibility.Visible;
                    break;
                case 0x02 :
                    LanguageManager.SetElementStyle(LabelConfig, langpack.GetItem("07", "090102"));
                    LabelSubComp.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                case 0x03 :
                    LanguageManager.SetElementStyle(LabelConfig, langpack.GetItem("07", "090103"));
                    LabelSubComp.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                case 0x04 :
                    LanguageManager.SetElementStyle(LabelConfig, langpack.GetItem("07", "090104"));
                    LabelSubComp.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                case 0x05 :
                    LanguageManager.SetElementStyle(LabelConfig, langpack.GetItem("07", "090105"));
                    LabelSubComp.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                case 0x06 :
                    LanguageManager.SetElementStyle(LabelConfig, langpack.GetItem("07", "090106"));
                    LabelSubComp.Visibility = System.Windows.Visibility.Visible;
                    break;
                case 0x07 :
                    LanguageManager.SetElementStyle(LabelConfig, langpack.GetItem("07", "090107"));
                    LabelSubComp.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                case 0x08 :
                    LanguageManager.SetElementStyle(LabelConfig, langpack.GetItem("07", "090108"));
                    LabelSubComp.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                case 0x09 :
                    LanguageManager.SetElementStyle(LabelConfig, langpack.GetItem("07", "090109"));
                    LabelSubComp.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                case 0x0A :
                    LanguageManager.SetElementStyle(LabelConfig, langpack.GetItem("07", "090110"));
                    LabelSubComp.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                case 0x0B :
                    LanguageManager.SetElementStyle(LabelConfig, langpack.GetItem("07", "090111"));
                    LabelSubComp.Visibility = System.Windows.Visibility.Collapsed;
                    break;
            }
        }
    }
}
