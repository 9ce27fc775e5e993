/*
 * Settings > Options: picks one of the language packs. After OK, LanguageCode holds the chosen
 * pack's code; the main window saves and applies it.
 */
using System.Windows;
using System.Windows.Controls;
using Language;

namespace DspAmp
{
    /// <summary>
    /// Lists every pack by name in a combo box, preselecting the one whose code matches the current
    /// pack. OK copies the selected pack's code into LanguageCode and closes the dialog with a true
    /// result, while Cancel closes it and leaves LanguageCode untouched.
    /// </summary>
    public class WndOptions : Window
    {
        /// <summary>
        /// Items are added in the same order as packs, so SelectedIndex also indexes packs.
        /// </summary>
        private readonly ComboBox languages = new ComboBox();

        /// <summary>
        /// Stays null unless OK closes the dialog.
        /// </summary>
        public string LanguageCode;

        public WndOptions(LanguagePack langpack, LanguagePack[] packs)
        {
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Title = langpack.GetItem("07", "04").Label;

            foreach (LanguagePack pack in packs)
            {
                languages.Items.Add(pack.Name);
                // When several packs share the current code, the last one found stays selected.
                if (pack.Code == langpack.Code)
                    languages.SelectedIndex = languages.Items.Count - 1;
            }

            Label caption = new Label();
            LanguageManager.SetElementStyle(caption, langpack.GetItem("07", "0401"));
            Button ok = new Button() { IsDefault = true, MinWidth = 80, Margin = new Thickness(4) };
            LanguageManager.SetElementStyle(ok, langpack.GetItem("99", "9904"));
            ok.Click += (sender, e) =>
            {
                // Setting DialogResult closes the modal dialog after the code is stored.
                LanguageCode = packs[languages.SelectedIndex].Code;
                DialogResult = true;
            };
            // IsCancel lets both this button and Escape close the dialog with a false result.
            Button cancel = new Button() { IsCancel = true, MinWidth = 80, Margin = new Thickness(4) };
            LanguageManager.SetElementStyle(cancel, langpack.GetItem("99", "9905"));

            StackPanel buttons = new StackPanel() { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            StackPanel panel = new StackPanel() { Margin = new Thickness(8), MinWidth = 240 };
            panel.Children.Add(caption);
            panel.Children.Add(languages);
            panel.Children.Add(buttons);
            Content = panel;
        }
    }
}
