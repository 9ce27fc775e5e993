/*
 * Lets callers choose one of eleven configuration options on this user control by number. After
 * InitializeComponent has built the controls declared in XAML, SelectOption checks exactly one of
 * the OptionConfig1 to OptionConfig11 toggles and clears the other ten. It also shows the SubComp
 * selector and its LabelSubComp caption only for options 1 and 6, and hides them for every other
 * option. Each handled option also resets SubComp to its first entry. The page keeps no state of
 * its own; the checked flags on the controls are the only record of the current choice.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WizardCtrl
{
    public partial class PageInputConfiguration : UserControl
    {
        /// <summary>
        /// Builds the page without selecting anything, so the toggles keep whatever checked state
        /// the XAML declares until SelectOption is called.
        /// </summary>
        public PageInputConfiguration()
        {
            // Creates the elements declared in the matching XAML and assigns the named fields such
            // as OptionConfig1 and SubComp; SelectOption uses those fields, so this call has to
            // stay first in the constructor.
            InitializeComponent();
        }

        /// <summary>
        /// Makes option i the single checked toggle. Every case writes all eleven toggles, so the
        /// result does not depend on which one was checked before: calling SelectOption(4) after
        /// SelectOption(9) leaves only OptionConfig4 checked.
        /// </summary>
        public void SelectOption(int i)
        {
            // Only 1 through 11 are handled. A value of 0, a negative value, or 12 and above
            // matches no case, so the call changes nothing: the previous selection, the SubComp
            // visibility and the SubComp index all stay as they were.
            switch(i)
            {
                // Option 1 is one of the two options that use the sub-choice, so besides checking
                // OptionConfig1 it also reveals SubComp and its label.
                case 1:
                    OptionConfig1.IsChecked = true;
                    OptionConfig2.IsChecked = false;
                    OptionConfig3.IsChecked = false;
                    OptionConfig4.IsChecked = false;
                    OptionConfig5.IsChecked = false;
                    OptionConfig6.IsChecked = false;
                    OptionConfig7.IsChecked = false;
                    OptionConfig8.IsChecked = false;
                    OptionConfig9.IsChecked = false;
                    OptionConfig10.IsChecked = false;
                    OptionConfig11.IsChecked = false;
                    // The selector and its caption are always switched together, so the label
                    // never shows without the list, or the list without the label.
                    SubComp.Visibility = Visibility.Visible;
                    LabelSubComp.Visibility = Visibility.Visible;
                    // The reset to index 0 happens in every case. Switching from option 1 to
                    // option 6, which both show SubComp, therefore still starts the sub-choice
                    // over at the first item instead of keeping the earlier pick.
                    SubComp.SelectedIndex = 0;
                    break;
                case 2:
                    OptionConfig1.IsChecked = false;
                    OptionConfig2.IsChecked = true;
                    OptionConfig3.IsChecked = false;
                    OptionConfig4.IsChecked = false;
                    OptionConfig5.IsChecked = false;
                    OptionConfig6.IsChecked = false;
                    OptionConfig7.IsChecked = false;
                    OptionConfig8.IsChecked = false;
                    OptionConfig9.IsChecked = false;
                    OptionConfig10.IsChecked = false;
                    OptionConfig11.IsChecked = false;
                    // Hidden, unlike Collapsed, keeps the space the two controls take up in the
                    // layout. As a result, the rest of the page does not shift when an option
                    // without a sub-choice is picked.
                    SubComp.Visibility = Visibility.Hidden;
                    LabelSubComp.Visibility = Visibility.Hidden;
                    // The index is reset even while the selector is hidden, so when a later call
                    // to option 1 or 6 shows it again, it already starts at the first entry.
                    SubComp.SelectedIndex = 0;
                    break;
                case 3:
                    OptionConfig1.IsChecked = false;
                    OptionConfig2.IsChecked = false;
                    OptionConfig3.IsChecked = true;
                    OptionConfig4.IsChecked = false;
                    OptionConfig5.IsChecked = false;
                    OptionConfig6.IsChecked = false;
                    OptionConfig7.IsChecked = false;
                    OptionConfig8.IsChecked = false;
                    OptionConfig9.IsChecked = false;
                    OptionConfig10.IsChecked = false;
                    OptionConfig11.IsChecked = false;
                    SubComp.Visibility = Visibility.Hidden;
                    LabelSubComp.Visibility = Visibility.Hidden;
                    SubComp.SelectedIndex = 0;
                    break;
                case 4:
                    OptionConfig1.IsChecked = false;
                    OptionConfig2.IsChecked = false;
                    OptionConfig3.IsChecked = false;
                    OptionConfig4.IsChecked = true;
                    OptionConfig5.IsChecked = false;
                    OptionConfig6.IsChecked = false;
                    OptionConfig7.IsChecked = false;
                    OptionConfig8.IsChecked = false;
                    OptionConfig9.IsChecked = false;
                    OptionConfig10.IsChecked = false;
                    OptionConfig11.IsChecked = false;
                    SubComp.Visibility = Visibility.Hidden;
                    LabelSubComp.Visibility = Visibility.Hidden;
                    SubComp.SelectedIndex = 0;
                    break;
                case 5:
                    OptionConfig1.IsChecked = false;
                    OptionConfig2.IsChecked = false;
                    OptionConfig3.IsChecked = false;
                    OptionConfig4.IsChecked = false;
                    OptionConfig5.IsChecked = true;
                    OptionConfig6.IsChecked = false;
                    OptionConfig7.IsChecked = false;
                    OptionConfig8.IsChecked = false;
                    OptionConfig9.IsChecked = false;
                    OptionConfig10.IsChecked = false;
                    OptionConfig11.IsChecked = false;
                    SubComp.Visibility = Visibility.Hidden;
                    LabelSubComp.Visibility = Visibility.Hidden;
                    SubComp.SelectedIndex = 0;
                    break;
                // Option 6 is the other option that shows SubComp; every case from 2 to 11 except
                // this one hides it.
                case 6:
                    OptionConfig1.IsChecked = false;
                    OptionConfig2.IsChecked = false;
                    OptionConfig3.IsChecked = false;
                    OptionConfig4.IsChecked = false;
                    OptionConfig5.IsChecked = false;
                    OptionConfig6.IsChecked = true;
                    OptionConfig7.IsChecked = false;
                    OptionConfig8.IsChecked = false;
                    OptionConfig9.IsChecked = false;
                    OptionConfig10.IsChecked = false;
                    OptionConfig11.IsChecked = false;
                    SubComp.Visibility = Visibility.Visible;
                    LabelSubComp.Visibility = Visibility.Visible;
                    SubComp.SelectedIndex = 0;
                    break;
                case 7:
                    OptionConfig1.IsChecked = false;
                    OptionConfig2.IsChecked = false;
                    OptionConfig3.IsChecked = false;
                    OptionConfig4.IsChecked = false;
                    OptionConfig5.IsChecked = false;
                    OptionConfig6.IsChecked = false;
                    OptionConfig7.IsChecked = true;
                    OptionConfig8.IsChecked = false;
                    OptionConfig9.IsChecked = false;
                    OptionConfig10.IsChecked = false;
                    OptionConfig11.IsChecked = false;
                    SubComp.Visibility = Visibility.Hidden;
                    LabelSubComp.Visibility = Visibility.Hidden;
                    SubComp.SelectedIndex = 0;
                    break;
                case 8:
                    OptionConfig1.IsChecked = false;
                    OptionConfig2.IsChecked = false;
                    OptionConfig3.IsChecked = false;
                    OptionConfig4.IsChecked = false;
                    OptionConfig5.IsChecked = false;
                    OptionConfig6.IsChecked = false;
                    OptionConfig7.IsChecked = false;
                    OptionConfig8.IsChecked = true;
                    OptionConfig9.IsChecked = false;
                    OptionConfig10.IsChecked = false;
                    OptionConfig11.IsChecked = false;
                    SubComp.Visibility = Visibility.Hidden;
                    LabelSubComp.Visibility = Visibility.Hidden;
                    SubComp.SelectedIndex = 0;
                    break;
                case 9:
                    OptionConfig1.IsChecked = false;
                    OptionConfig2.IsChecked = false;
                    OptionConfig3.IsChecked = false;
                    OptionConfig4.IsChecked = false;
                    OptionConfig5.IsChecked = false;
                    OptionConfig6.IsChecked = false;
                    OptionConfig7.IsChecked = false;
                    OptionConfig8.IsChecked = false;
                    OptionConfig9.IsChecked = true;
                    OptionConfig10.IsChecked = false;
                    OptionConfig11.IsChecked = false;
                    SubComp.Visibility = Visibility.Hidden;
                    LabelSubComp.Visibility = Visibility.Hidden;
                    SubComp.SelectedIndex = 0;
                    break;
                case 10:
                    OptionConfig1.IsChecked = false;
                    OptionConfig2.IsChecked = false;
                    OptionConfig3.IsChecked = false;
                    OptionConfig4.IsChecked = false;
                    OptionConfig5.IsChecked = false;
                    OptionConfig6.IsChecked = false;
                    OptionConfig7.IsChecked = false;
                    OptionConfig8.IsChecked = false;
                    OptionConfig9.IsChecked = false;
                    OptionConfig10.IsChecked = true;
                    OptionConfig11.IsChecked = false;
                    SubComp.Visibility = Visibility.Hidden;
                    LabelSubComp.Visibility = Visibility.Hidden;
                    SubComp.SelectedIndex = 0;
                    break;
                // This is the highest option handled. Adding a twelfth toggle would need a new
                // case here and an extra false assignment in each of the existing eleven cases to
                // keep the single-selection rule.
                case 11:
                    OptionConfig1.IsChecked = false;
                    OptionConfig2.IsChecked = false;
                    OptionConfig3.IsChecked = false;
                    OptionConfig4.IsChecked = false;
                    OptionConfig5.IsChecked = false;
                    OptionConfig6.IsChecked = false;
                    OptionConfig7.IsChecked = false;
                    OptionConfig8.IsChecked = false;
                    OptionConfig9.IsChecked = false;
                    OptionConfig10.IsChecked = false;
                    OptionConfig11.IsChecked = true;
                    SubComp.Visibility = Visibility.Hidden;
                    LabelSubComp.Visibility = Visibility.Hidden;
                    SubComp.SelectedIndex = 0;
                    break;
            }
        }
    }
}
