/*
 * Builds the Greek text table for the program's menus, windows, wizard, messages and buttons: one
 * static factory creates a LanguagePack tagged "el" and fills its Items with LabelItem entries.
 * Each entry pairs a two-digit group code and an element code with its display text, a font family
 * and a font size. The private constants fix the shared families and sizes, and the public group
 * codes name the sections the entries are filed under. Within a group, a two-digit element code
 * heads a section and longer codes extend it by two digits per level, e.g. "02" → "0204" →
 * "020401" in the menu group. Nothing is cached, so every call builds a new pack.
 */
namespace Language
{
    /// <summary>
    /// Holds only constants and one factory method, so it has no instance state, needs no setup
    /// before CreateGreekLanguagePack is called, and keeps nothing from one call to the next.
    /// </summary>
    public static class Greek
    {
        // all the constants
        public const string LANG_DIRECTORY = "\\lang\\";
        /// <summary>
        /// All but four entries in the table use this family, so changing it restyles nearly every
        /// label; the qualenia label and the three device-model labels in the levels group use
        /// their own families instead.
        /// </summary>
        private const string DEFAULT_FONTFAMILY = "Segoe UI";
        /// <summary>
        /// In this method only the "0501" entry of the levels group, the single "qualenia" label,
        /// uses this family, at the 20 size.
        /// </summary>
        private const string QUALENIA_FONTFAMILY = "Qualenia";
        /// <summary>
        /// Gives the three device-model names "0601"–"0603" in the levels group their own family;
        /// the menu group shows the same three names in the default family.
        /// </summary>
        private const string APBIT_FONTFAMILY = "bitFont";
        private const string DISPLAY_FONTFAMILY = "Segoe UI";
        private const string NULL_FONTFAMILY = "null";
        /// <summary>
        /// Most entries use this size; it has the same value, 12, as DEFAULT_NORMAL_FONTSIZE, but
        /// the two are separate constants, so changing one leaves the other at 12.
        /// </summary>
        private const double DEFAULT_MENU_FONTSIZE = 12.0;    // to use normally in form items
        private const double DEFAULT_BUTTON_FONTSIZE = 12.0;  // to use normally in form buttons
        private const double DEFAULT_DISPLAY_ROW1_FONTSIZE = 20;  // to use normally in the display of the APF
        /// <summary>
        /// Gives the three device-model labels in the levels group, which also use the bitFont
        /// family, a size of 16, larger than the 12 their menu counterparts get.
        /// </summary>
        private const double DEFAULT_DISPLAY_ROW2_FONTSIZE = 16;  // to use normally in the display of the APF
        private const double DEFAULT_DISPLAY_ROW3_FONTSIZE = 12;  // to use normally in the display of the APF
        private const double DEFAULT_DISPLAY_ROW4_FONTSIZE = 12;  // to use normally in the display of the APF
        private const double DEFAULT_DISPLAY_ROW5_FONTSIZE = 10;  // to use normally in the display of the APF
        private const double DEFAULT_DISPLAY_ROW6_FONTSIZE = 12;  // to use normally in the display of the APF
        /// <summary>
        /// The tiny-to-huge ladder runs 8, 10, 12, 13, 14, 20; the whole-number literals are
        /// converted to double when the constants are declared, so 20 and 20.0 mean the same here.
        /// </summary>
        private const double DEFAULT_TINY_FONTSIZE = 8.0;      // used only in particular cases
        private const double DEFAULT_SMALL_FONTSIZE = 10;      // used only in particular cases
        private const double DEFAULT_NORMAL_FONTSIZE = 12;     // used only in particular cases
        private const double DEFAULT_MEDIUM_FONTSIZE = 13;     // used only in particular cases
        /// <summary>
        /// Size 14 is used for the source and memory labels, the wizard's body texts and the error
        /// bodies in the messages group.
        /// </summary>
        private const double DEFAULT_LARGE_FONTSIZE = 14;      // used only in particular cases
        /// <summary>
        /// Size 20 is used for each two-digit heading of the messages group, which act as dialog
        /// titles, for the qualenia label, and for a few message bodies.
        /// </summary>
        private const double DEFAULT_HUGE_FONTSIZE = 20;       // used only in particular cases

        // define language elements codes
        public const string GROUP_MENU = "01";
        public const string GROUP_LEVELS_PRESETS_SOURCES_DISPLAY = "02";
        public const string GROUP_CHANNELS = "03";
        public const string GROUP_CROSSOVER = "04";
        public const string GROUP_EQUALIZER = "05";
        public const string GROUP_WIZARD = "06";
        public const string GROUP_WINDOWS = "07";
        public const string GROUP_MESSAGES = "08";
        public const string GROUP_LIST = "09";
        /// <summary>
        /// Tooltips and buttons use "88" and "99", set apart from the consecutive "01"–"09" run of
        /// the other groups.
        /// </summary>
        public const string GROUP_TOOLTIPS = "88";
        /// <summary>
        /// Entries filed under this group also begin their own element codes with "99", e.g.
        /// "9904", unlike the other groups, whose element codes restart at "01".
        /// </summary>
        public const string GROUP_BUTTONS = "99";

        // create the greek language
        public static LanguagePack CreateGreekLanguagePack()
        {
            // "el" is the ISO 639-1 code for Greek and "ελληνικά" is the language's own name for
            // itself; the third argument is passed as the string "0".
            LanguagePack greek = new LanguagePack("el", "ελληνικά", "0");

            // MENU GROUP, main menu options
            greek.Items.Add(new LabelItem(GROUP_MENU, GROUP_MENU, "Αρχείο", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "0101", "Άνοιγμα", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "0102", "Αποθήκευση", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "0103", "Περισσότερα αρχεία εγκατάστασης (online)", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "0104", "Προτιμήσεις...", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "0105", "Εξοδος", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));

            // Here the constant GROUP_LEVELS_PRESETS_SOURCES_DISPLAY only supplies the element
            // code "02", the menu heading for the memory items "0201"–"0204"; the entry stays in
            // GROUP_MENU. Renumbering that group constant would also move this heading's code, so
            // the children's prefixes would no longer match it.
            greek.Items.Add(new LabelItem(GROUP_MENU, GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "Μνήμες", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "0201", "Αντιγραφή A σε Β", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "0202", "Αντιγραφή Β σε Α", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "0203", "Επαναφορά τρέχουσας μνήμης", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            // "0204" is the parent of the four six-digit items "020401"–"020404". They cover each
            // pairing of memory A or B as source with A or B as target, e.g. "020402" loads A into
            // B.
            greek.Items.Add(new LabelItem(GROUP_MENU, "0204", "Φορτώστε τη μνήμη από τον φάκελο", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "020401", "Φορτώστε το Α στο Α", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "020402", "Φορτώστε το Α στο Β", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "020403", "Φορτώστε το Β στο Α", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "020404", "Φορτώστε το Β στο Β", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));

            // GROUP_CHANNELS supplies only its value "03" here, the code of the settings heading
            // whose items are "0301"–"0307".
            greek.Items.Add(new LabelItem(GROUP_MENU, GROUP_CHANNELS, "Ρυθμίσεις", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "0301", "Βοηθός διαμόρφωσης...", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            // Toggle items carry their states one level down: "0302" has the off and on texts
            // "030201" and "030202". "0303" below has the same pair plus a third child, "030303",
            // for reset.
            greek.Items.Add(new LabelItem(GROUP_MENU, "0302", "Ελεγχόμενη ενίσχυση μπάσου (bass-boost)", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "030201", "Απενεργοποιημένο", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "030202", "Ενεργοποιημένο", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "0303", "Απενεργοποίηση ισοσταθμιστή ", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "030301", "Απενεργοποιημένο", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "030302", "Ενεργοποιημένο", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "030303", "Επαναφορά", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            // The operating-mode item "0304" offers a standard and an expert choice as "030401"
            // and "030402". The short forms STD and EXP appear later as "070301" and "070302".
            greek.Items.Add(new LabelItem(GROUP_MENU, "0304", "Τρόπο λειτουργίας", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "030401", "Τυπικό", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "030402", "Εξειδικευμένο", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "0305", "Ευαισθησία...", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "0306", "Διαμόρφωση εισόδου...", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));

            greek.Items.Add(new LabelItem(GROUP_MENU, "0307", "Επιλογές...", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));

            // GROUP_CROSSOVER supplies only its value "04", the code of the device heading; its
            // items include sync ("0401" with read and write children), finalize, presets, upgrade
            // and factory reset.
            greek.Items.Add(new LabelItem(GROUP_MENU, GROUP_CROSSOVER, "Συσκευή", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "0401", "Συγχρονισμός", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "040101", "Διαβάστε από τη συσκευή", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "040102", "Γράψτε τη συσκευή", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "0402", "Οριστικοποίηση της συσκευής", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "0403", "Φόρτωση προκαθορισμένης ρύθμισης", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            // Seven preset slots, "040301" to "040307"; the last two digits of each code match the
            // number at the start of its text, e.g. "040305" shows "5 - N/A".
            greek.Items.Add(new LabelItem(GROUP_MENU, "040301", "1 - N/A", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "040302", "2 - N/A", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "040303", "3 - N/A", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "040304", "4 - N/A", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "040305", "5 - N/A", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "040306", "6 - N/A", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "040307", "7 - N/A", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "0404", "Αναβάθμιση λογισμικού...", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "0405", "Επαναφορά εργοστασιακών ρυθμίσεων", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));

            // GROUP_EQUALIZER supplies only its value "05", the code of the help heading; its
            // items run from "0501" to "0508".
            greek.Items.Add(new LabelItem(GROUP_MENU, GROUP_EQUALIZER, "Βοήθεια", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "0501", "Βοήθεια (online)", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "0502", "Εκμάθηση (online)", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "0503", "Εγχειρίδιο χρήσης (online)", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "0504", "Διαγνωστικό...", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "0505", "Έλεγχος για ενημερώσεις (online)", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "0506", "---", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "0507", "Καταχώρηση προϊόντος (online)", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "0508", "Σχετικά", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));

            // GROUP_WIZARD supplies only its value "06", the code of the offline heading. Its
            // three children repeat the device-model names that "0601"–"0603" in the levels group
            // show in bitFont at 16, but here they use the default menu font.
            greek.Items.Add(new LabelItem(GROUP_MENU, GROUP_WIZARD, "Εκτος σύνδεσης", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "0601", "APF8.9bit", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "0602", "APF4.9bit", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "0603", "APF5.9bit", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));

            // The "07" items start straight at "0701" and "0702"; "0703" has two children one
            // level down, "070301" and "070302".
            greek.Items.Add(new LabelItem(GROUP_MENU, "0701", "Ενίσχυση μπάσου", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "0702", "Αποισοστάθμιση", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "0703", "Τύπος", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "070301", "STD", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MENU, "070302", "EXP", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));

            // LEVELS GROUP, parameters and graphs
            greek.Items.Add(new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0101", "solo", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0102", "mute", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0103", "link", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0104", "vol", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0105", "sub", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));

            greek.Items.Add(new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0201", "Master", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0202", "Optical", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0203", "Aux", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));

            greek.Items.Add(new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0301", "Μνήμη Α", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0302", "Μνήμη B", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));

            // Four connection-state texts, "0401"–"0404", at the menu size: connected, restart
            // procedure, offline procedure and connection error.
            greek.Items.Add(new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0401", "Συνδεδεμένη συσκευή", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0402", "Διαδικασία επανεκκίνησης", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0403", "Διαδικασία εκτός σύνδεσης", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0404", "Σφάλμα σύνδεσης", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));

            // This is the only entry in the table that uses QUALENIA_FONTFAMILY; it pairs that
            // family with the 20 size.
            greek.Items.Add(new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0501", "qualenia", QUALENIA_FONTFAMILY, DEFAULT_HUGE_FONTSIZE));

            greek.Items.Add(new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0601", "APF8.9bit", APBIT_FONTFAMILY, DEFAULT_DISPLAY_ROW2_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0602", "APF4.9bit", APBIT_FONTFAMILY, DEFAULT_DISPLAY_ROW2_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0603", "APF5.9bit", APBIT_FONTFAMILY, DEFAULT_DISPLAY_ROW2_FONTSIZE));

            // Each of these four prefixes ends in a colon and a space, so appending a value keeps
            // them apart, e.g. "fw: " + "1.2" reads "fw: 1.2".
            greek.Items.Add(new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0701", "fw: ", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));

            greek.Items.Add(new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0801", "drc: ", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));

            // "sn: " uses the 10 size, while the other three prefixes, "fw: ", "drc: " and "bl: ",
            // use 12. "bl: " takes code "1001", the first code of a new "10" section in this
            // group.
            greek.Items.Add(new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0901", "sn: ", DEFAULT_FONTFAMILY, DEFAULT_SMALL_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "1001", "bl: ", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));

            // GROUP_CHANNELS, channels list
            //      0001-0004 channel frames
            //      0101      channel labels
            //      1001-1999 defs of channel types
            greek.Items.Add(new LabelItem(GROUP_CHANNELS, "0001", "", DEFAULT_FONTFAMILY, DEFAULT_SMALL_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_CHANNELS, "0002", "", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_CHANNELS, "0003", "", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_CHANNELS, "0004", "", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_CHANNELS, "0101", "Επιλογή καναλιού", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));

            // The channel types are added as 1003, 1002, 1001, 1004, not in numeric order;
            // anything that walks Items in sequence meets them in that order.
            greek.Items.Add(new LabelItem(GROUP_CHANNELS, "1003", "Tweeter", DEFAULT_FONTFAMILY, DEFAULT_SMALL_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_CHANNELS, "1002", "Mid-Hi", DEFAULT_FONTFAMILY, DEFAULT_SMALL_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_CHANNELS, "1001", "Midrange", DEFAULT_FONTFAMILY, DEFAULT_SMALL_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_CHANNELS, "1004", "Woofer", DEFAULT_FONTFAMILY, DEFAULT_SMALL_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_CHANNELS, "1005", "Μη συνδεδεμένο", DEFAULT_FONTFAMILY, DEFAULT_SMALL_FONTSIZE));
            // The position codes run 1128, 1130, 1148, 1150, 1160, 1180, 1188, 1190, with gaps
            // between them; each text belongs to its exact code, so a new entry cannot simply take
            // the next number.
            greek.Items.Add(new LabelItem(GROUP_CHANNELS, "1128", "Front Left", DEFAULT_FONTFAMILY, DEFAULT_SMALL_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_CHANNELS, "1130", "Front Right", DEFAULT_FONTFAMILY, DEFAULT_SMALL_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_CHANNELS, "1148", "Rear Left", DEFAULT_FONTFAMILY, DEFAULT_SMALL_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_CHANNELS, "1150", "Rear Right", DEFAULT_FONTFAMILY, DEFAULT_SMALL_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_CHANNELS, "1160", "Center", DEFAULT_FONTFAMILY, DEFAULT_SMALL_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_CHANNELS, "1180", "Subwoofer", DEFAULT_FONTFAMILY, DEFAULT_SMALL_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_CHANNELS, "1188", "Subwoofer Left", DEFAULT_FONTFAMILY, DEFAULT_SMALL_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_CHANNELS, "1190", "Subwoofer Right", DEFAULT_FONTFAMILY, DEFAULT_SMALL_FONTSIZE));

            // The two AUX channel codes, 1101 and 1110, are added after the higher 11xx position
            // codes, so this list is not sorted by code either.
            greek.Items.Add(new LabelItem(GROUP_CHANNELS, "1101", "AUX/L", DEFAULT_FONTFAMILY, DEFAULT_SMALL_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_CHANNELS, "1110", "AUX/R", DEFAULT_FONTFAMILY, DEFAULT_SMALL_FONTSIZE));

            // GROUP_CROSSOVER, parameters of the crossover
            greek.Items.Add(new LabelItem(GROUP_CROSSOVER, "0101", "Τύπος φίλτρου", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_CROSSOVER, "0102", "Μοντέλο φίλτρου", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_CROSSOVER, "0103", "Lo-P Hz", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_CROSSOVER, "0104", "Hi-P Hz", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_CROSSOVER, "0105", "Lo-P slope", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_CROSSOVER, "0106", "Hi-P slope", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_CROSSOVER, "0107", "Αντ. φάσης", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_CROSSOVER, "0108", "XOver L/R link", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));

            // "0201"–"0203" are the distance, delay and alignment labels, and "0204"–"0207" are
            // unit labels. "0206" and "0207" carry the same text, "ms", under two distinct codes.
            greek.Items.Add(new LabelItem(GROUP_CROSSOVER, "0201", "Ρύθμ. απόστασης", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_CROSSOVER, "0202", "Καθυστέρηση", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_CROSSOVER, "0203", "Σωστή ρύθμιση", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_CROSSOVER, "0204", "in", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_CROSSOVER, "0205", "cm", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_CROSSOVER, "0206", "ms", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_CROSSOVER, "0207", "ms", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));

            // GROUP_EQUALIZER, parameters of the equalizer
            greek.Items.Add(new LabelItem(GROUP_EQUALIZER, "0101", "Flat", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_EQUALIZER, "0102", "EQ bypass", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_EQUALIZER, "0103", "L/R link", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_EQUALIZER, "0104", "Filter", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_EQUALIZER, "0105", "Filter+EQ", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_EQUALIZER, "0106", "Ισοσταθμιστής", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));

            // WIZARD GROUP, used by the automatic wizard
            //      0001-0900, general information and buttons
            //      1000-1900, step1
            //      2000-2900, step2
            //      3000-3900, step3
            //      4000-4900, step4
            //      5000-5900, step5
            //      6000-6900, step6
            //      7000-7900, step7
            //      8000-8900, step8
            greek.Items.Add(new LabelItem(GROUP_WIZARD, "0101", "Εκκίνηση", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WIZARD, "0102", "Ακύρωση", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WIZARD, "0103", "Επόμενο", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WIZARD, "0104", "Πίσω", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WIZARD, "0105", "Παράλειψη", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            // The instruction texts of pages "0203" and "0204" quote button labels by their text:
            // 'Μετάβαση' here, plus 'Επόμενο' ("0103"), 'Πίσω' ("0104") and 'Παράλειψη' ("0105").
            // Changing one of these button texts leaves the quoted word inside those instructions
            // unchanged, so the two must be edited together.
            greek.Items.Add(new LabelItem(GROUP_WIZARD, "0106", "Μετάβαση", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WIZARD, "0107", "Τερματισμός", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));

            // Page titles mostly use the 13 size and their body texts 14; the titles of "0206" and
            // "0207" use 14, and the bodies "020305" and "020306" drop to 13 for their longer
            // texts.
            greek.Items.Add(new LabelItem(GROUP_WIZARD, "0201", "Βοηθός διαμόρφωσης...", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WIZARD, "020101", "Αυτός ο οδηγός θα σας καθοδηγήσει για να ρυθμίσετε τη συσκευή σας.", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));

            greek.Items.Add(new LabelItem(GROUP_WIZARD, "0202", "Διαμόρφωση εισόδου", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WIZARD, "020201", "Επιλογή Διαμόρφωσης εισόδου", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WIZARD, "020202", "Tροφοδοσία sub από", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));
            // Eight-digit codes hold the three sub feed choices of "020202": front, rear, and
            // front plus rear.
            greek.Items.Add(new LabelItem(GROUP_WIZARD, "02020201", "Μπροστινά", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WIZARD, "02020202", "Πίσω", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WIZARD, "02020203", "Μπροστινά + πίσω", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));

            greek.Items.Add(new LabelItem(GROUP_WIZARD, "0203", "Επιλογή επιπέδου ρύθμισης", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));
            // The + joins the literals into one text, \n starts each new line, giving four
            // numbered steps, and \" puts quote marks inside the text; the last step tells the
            // user to press the 'Μετάβαση' button, "0106".
            greek.Items.Add(new LabelItem(GROUP_WIZARD, "020301", "1) Τοποθετήστε το \"CD εγκατάστασης\" στο CD player του αυτοκινήτου σας και επιλέξτε το Track 1.\n"
                + "2) Τοποθετήστε όλες τις παραμέτρους στο 0 καθώς επίσης ελέγξτε επίσης το balance και το fader να είναι στο 0.\n"
                + "3) Τοποθετήστε την ένταση του CD player στο μέγιστο σημείο μη παραμορφωμένου σήματος.\n"
                + "4) Πιέστε 'Μετάβαση'.", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WIZARD, "020302", "Παρακαλώ περιμένετε μέχρι η συσκευή να ολοκληρώσει αυτόματα την διαδικασία.", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WIZARD, "020303", "Διαδικασία επεξεργασίας...", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));
            // Three lines: a colour key for the level result, an instruction naming the 'Επόμενο'
            // button ("0103"), and a line about returning to the restart procedure.
            greek.Items.Add(new LabelItem(GROUP_WIZARD, "020304", "ΠΡΑΣΙΝΟ = ok, ΚΟΚΚΙΝΟ = ψαλίδισμα, OFF = πολύ χαμηλή είσοδος\n"
                + "Πιέστε 'Επόμενο' για να συνεχίσετε.\n"
                + "Επιστροφή στην διαδικασία επανεκκίνησης.", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));
            // The first line of this text serves as its title and the second as its explanation;
            // "020306" below follows the same title-then-detail layout and adds a warning
            // paragraph.
            greek.Items.Add(new LabelItem(GROUP_WIZARD, "020305", "Ρύθμιση αναφοράς 0dB\n"
                + "Ρυθμίζει την ευαισθησία εισόδου για να αποφευχθεί \"o ψαλιδισμός\" όταν το κομμάτι δοκιμής 0dBFS αναπαράγεται σε μέγιστη μη παραμορφωμένη ένταση.", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WIZARD, "020306", "Ρύθμιση Μουσικής\n"
                + "Αυξάνει την ευαισθησία εισόδου για να κερδίσουμε \"όγκο\" όταν τα μουσικά κομμάτια παίζονται σε κανονική ένταση.\n"
                + "ΠΡΟΕΙΔΟΠΟΙΗΣΗ: μπορεί να υπάρξει παραμόρφωση όταν τα μουσικά κομμάτια έχουν εγγραφεί με μέσο επίπεδο κοντά στα 0 dBFS και παίζονται σε υψηλή ένταση. Μειώστε την ένταση της πηγής ή ρυθμίστε την ευαισθησία εισόδου με μη αυτόματο τρόπο.", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));

            greek.Items.Add(new LabelItem(GROUP_WIZARD, "0204", "Απενεργοποίηση ισοσταθμιστή", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));
            // Names both 'Μετάβαση' ("0106"), which starts the check, and 'Παράλειψη' ("0105"),
            // which skips it, so both button texts must keep matching these words.
            greek.Items.Add(new LabelItem(GROUP_WIZARD, "020401", "Μεταβείτε στο δεύτερο κομμάτι του CD και πιέστε 'Μετάβαση' για να ελέγξετε την ισοστάθμιση της πηγής.\n"
                + "Πιέστε 'Παράλειψη' για να παρακάμψετε τη διαδικασία.", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WIZARD, "020402", "Παρακαλώ περιμένετε μέχρι η συσκευή να ολοκληρώσει αυτόματα την διαδικασία.\n"
                + "Κατά τη διάρκεια της διεργασίας παρακαλούμε μην αλλάζετε την ένταση της φωνής στην πηγή ή αποσυνδέετε οποιαδήποτε γραμμή.", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WIZARD, "020403", "Επεξεργασία", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));
            // Points the user to the 'Πίσω' button, "0104", to restart the procedure; "020408"
            // below covers the low-signal case where the analysis still goes on.
            greek.Items.Add(new LabelItem(GROUP_WIZARD, "020404", "Σήμα πολύ χαμηλό, πιέστε 'Πίσω' για την επανεκκίνηση της διαδικασίας.", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WIZARD, "020405", "Διαδικασία ανάλυσης...", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));
            // The two outcomes of the analysis: "020406" for an equalized source and "020407" for
            // one that is not; each ends by pointing to 'Επόμενο', "0103".
            greek.Items.Add(new LabelItem(GROUP_WIZARD, "020406", "Η πηγή είναι ισοσταθμισμένη, το de-equalizer εινα ενεργοποιημένο.\n"
                + "Πιέστε 'Επόμενο' για να συνεχίσετε.", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WIZARD, "020407", "Η πηγή ΔΕΝ είναι ισοσταθμισμένη. Πιέστε 'Επόμενο' για να συνεχίσετε.", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WIZARD, "020408", "Σήμα πολύ χαμηλό, η ανάλυση σε αυτό το πεδίο μπορεί να είναι λανθασμένη.", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));

            greek.Items.Add(new LabelItem(GROUP_WIZARD, "0205", "Ρύθμιση εξόδου ενισχυτή", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));
            // The amplifier-output page "0205" has four body texts, "020501"–"020504", all at the
            // 14 size; the first names the device models it applies to.
            greek.Items.Add(new LabelItem(GROUP_WIZARD, "020501", "Παρακαλώ επιλέξτε κάποιο εξωτερικό ενισχυτή (AP4.9bit - AP5.9bit ΜΟΝΟ)", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WIZARD, "020502", "Σχηματική απεικόνιση εξόδου", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WIZARD, "020503", "Μοντέλο", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WIZARD, "020504", "AP1D η άλλος ενισχυτής SUB (προαιρετικα)", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));

            greek.Items.Add(new LabelItem(GROUP_WIZARD, "0206", "Ρύθμιση σύνδεσης ηχείου", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WIZARD, "020601", "Παρακαλώ,ορίστε τα διαθέσιμα ηχεία και τα παθητικά crossovers. Ελέγξτε τα κανάλια που επιθυμείτε να χρησιμοποιήσετε σε bridged mode/κατάσταση γέφυρας.", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));

            greek.Items.Add(new LabelItem(GROUP_WIZARD, "0207", "Ρύθμιση εξόδου", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WIZARD, "020701", "Καθορίστε τον αριθμό των καναλιών", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));

            // The final page title, "0208", has the same text as the wizard's finish button "0107"
            // but is a separate entry with its own size, 13 against 12.
            greek.Items.Add(new LabelItem(GROUP_WIZARD, "0208", "Τερματισμός", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WIZARD, "020801", "Καθορισμός συσκευής ολοκληρώθηκε", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));

            // WINDOWS GROUP, separate windows
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "Αναβάθμιση λογισμικού συσκευής", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "0201", "Επισυνάπτοντας δεδομένα...", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "0202", "Καταγραφή λογισμικού...", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "0203", "Επανεκκίνηση της συσκευής...", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "0204", "Λάθος αναβάθμισης", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));

            // GROUP_CHANNELS supplies only the element code "03", the diagnostics window title; no
            // deeper codes follow it.
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, GROUP_CHANNELS, "Διαγνωστικό", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));

            // GROUP_CROSSOVER supplies only the element code "04", the options window title, with
            // the language label "0401" and the language-pack download label "0402".
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, GROUP_CROSSOVER, "Επιλογές", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "0401", "Γλώσσα", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "0402", "Κατάβασμα πακέτου γλώσσας(online)", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));

            // Writing and reading each get a title ("0501", "0502") and a progress text one level
            // down ("050101", "050201"), all at the 13 size.
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "0501", "Eγγραφή", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "050101", "Εγγραφή ρυθμίσεων στη συσκευή...", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));

            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "0502", "Ανάγνωση", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "050201", "Ανάγνωση ρυθμίσεων από τη συσκευή...", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));

            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "060101", "Τρέχων καθορισμός ρύθμισης", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));

            // GROUP_WINDOWS doubles as its own element code "07", heading the device option
            // sections "0701"–"0705"; its text is the same as the "04" title but the entries are
            // distinct.
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, GROUP_WINDOWS, "Επιλογές", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            // "0701" holds five signal settings, "070101"–"070105"; eight-digit codes under
            // "070101" give off/on and under "070102" give the input choices. "07010202" and
            // "07010204" carry the same text.
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "0701", "Σήματα", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "070101", "Ενεργοποίηση μέσω SPEAKER DC (ART)", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "070102", "Ενεργοποίηση μέσω SIGNAL PRESENCE (AST)", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "070103", "Οπτική επιλέξτε λειτουργία pin", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "070104", "Είσοδος επιλογέα", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "070105", "Εκκίνηση", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "07010101", "Απενεργοποιημένο", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "07010102", "Ενεργοποιημένο", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "07010201", "Οπτικό", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "07010202", "AUX", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "07010203", "MASTER", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "07010204", "AUX", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "07010205", "MASTER and AUX", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));

            // The timing labels "070201"–"070204" put their unit in parentheses, seconds for the
            // first three and minutes for the last.
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "0702", "Xρόνοι", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "070201", "Καθυστέρηση Remote out (sec)", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "070202", "Καθυστέρηση Mute release (sec)", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "070203", "Eνεργοποίηση καθυστέρησης από κατάσταση αναμονής (sec)", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "070204", "Κατάσταση αναμονής αναλογικής εισόδου (min)", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));

            // Under the priority section, "070302" has four eight-digit choices,
            // "07030201"–"07030204": off, optical, AUX, and optical plus AUX.
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "0703", "Κύρια προτεραιότητα", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "070301", "Ενεργοποίηση έντασης", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "070302", "Ενεργοποίηση σίγασης σήματος πηγής", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "07030201", "Απενεργοποιημένο", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "07030202", "Οπτικό", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "07030203", "AUX", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "07030204", "Οπτικό και AUX", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "070303", "Επαναφορά καθυστέρησης (sec)", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "070304", "Ελέγξτε να ακούσετε για την ενεργοποίηση της έντασης", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));

            // "0704" covers the current-draw limiter with two labels; "0705" follows with one
            // preset-memory label per input, "070501"–"070503" for Master, optical and AUX.
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "0704", "Aπορρόφηση ισχύος", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "070401", "Ενεργοποίηση περιοριστή απορρόφησης", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "070402", "Μέγιστο ρεύμα", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));

            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "0705", "Μνήμη επιθυμητών ρυθμίσεων", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "070501", "Είσοδος μνήμης επιθυμητών ρυθμίσεων (Master)", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "070502", "Είσοδος μνήμης επιθυμητών ρυθμίσεων (Oπτικό)", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "070503", "Είσοδος μνήμης επιθυμητών ρυθμίσεων (AUX)", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));

            // "0801" is a long prompt with the speaker types "080101" and "080102" one level
            // below; "0802" is a separate limiter label.
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "0801", "Επιλέξτε τον τύπο ηχείου και δημιουργία προφίλ καμπύλης για την ενίσχυση του μπάσου (Bass-boost)", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "080101", "Ηχεία subwoofer", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "080102", "Ηχεία Woofer", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));

            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "0802", "Περιοριστή", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));


            // Eleven output layouts, "090101"–"090111"; "0902" reuses the sub feed text of the
            // wizard's "020202" under its own code.
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "090101", "Front + Rear", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "090102", "Front + Rear + SUB", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "090103", "Front + Rear + SUB L/R", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "090104", "Front + Rear + Center + SUB", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "090105", "Front", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "090106", "2way Front + Rear", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "090107", "2way Front", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "090108", "2way Front + SUB L/R", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "090109", "2way Front + SUB", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "090110", "2way Front + Center + SUB", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "090111", "3way Front", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));

            greek.Items.Add(new LabelItem(GROUP_WINDOWS, "0902", "Tροφοδοσία sub από", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));

            // GROUP_MESSAGES, used to show messages
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "1001", "Έτοιμο", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "1002", "Απασχολημένο...", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "1003", "Φόρτωση ρύθμισης...", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "1004", "Αποθήκευση τρέχουσων ρυθμίσεων...", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "1005", "Εκτέλεση βοηθού διαμόρφωσης...", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "1006", "Αναβάθμιση λογισμικού συσκευής...", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "1007", "Επαναφορά συσκευής στις εργοστασιακές ρυθμίσεις...", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "1008", "Καταγραφή συσκευής...", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "1009", "Ανάγνωση συσκευής...", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "1010", "Καθορισμός συσκευής...", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));

            // Each dialog section starts with a two-digit heading at size 20, used as a title,
            // followed by its bodies; this one, "01", has the two upgrade-result bodies "0101" and
            // "0102".
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, GROUP_MENU, "Αναβάθμιση συσκευής", DEFAULT_FONTFAMILY, DEFAULT_HUGE_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "0101", "Η αναβάθμιση ολοκληρώθηκε, Η εφαρμοφή θα κλείσει.\n"
                + "Παρακαλώ επαναφέρετε τον επιλογέα επανεκκίνησης για να επανεκκινήσει η συσκευή.", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "0102", "Η αναβάθμιση ολοκληρώθηκε. Η συσκευή επανεκκινήθηκε.", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));

            // The "02" heading covers fifteen warning bodies, "0201"–"0215", all at the 13 size;
            // "0201" and "0203" each hold two lines joined with \n.
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "ΠΡΟΣΟΧΗ", DEFAULT_FONTFAMILY, DEFAULT_HUGE_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "0201", "Αυτό είναι το πιο απομακρυσμένο ηχείο.\n" +
                "Καθορίστε τη νεα απόσταση για να μειώσετε την καθυστέρηση.", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "0202", "Αυτό είναι το μέγιστο επιτρεπόμενο όριο από τις προκαθορισμένες ρυθμίσεις.", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "0203", "Έχετε αλλάξει το τρέχον ακούστικο σημείο και καθορίσατε νέες αποστάσεις για τη νεα μνήμη.\n" +
                "Θέλετε να επαναφέρετε τις προηγούμενες αποστάσεις;", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "0204", "Αυτή η ενέργεια μπορεί να τροποποιήσει τις τρέχουσες ρυθμίσεις του DSP.", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));
            // Quotes the 'Ναι' button label, "9902" in GROUP_BUTTONS, so that button's text and
            // this quote have to stay the same word.
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "0205", "Αυτή η ενέργεια θα διαγράψει τις τρέχουσες ρυθμίσεις της συσκευής. Πιέστε 'Ναι' για να συνεχίσετε.", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "0206", "Αυτή η ενέργεια επαναφέρει ολες τις τρέχουσες ρυθμίσεις.", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "0207", "Η θέση του κωδικοποιητή δεν είναι στο 0.", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "0208", "Η έκδοση του αρχείου δεν είναι συμβατή με αυτή της τρέχουσας έκδοσης του λογισμικού.", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "0209", "Αυτή η ενέργεια θα επαναφέρει την τρέχουσα μνήμη στις εργοστασιακές ρυθμίσεις.", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "0210", "Η διαδικασία μπορεί να τεθεί σε κίνδυνο, θα συνεχίσετε;", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));

            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "0211", "Το αρχείο δεν είναι συμβατό με την συγκεκριμένη συσκεύη.", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "0212", "Το αρχείο δημιουργήθηκε με παλαιότερο λογισμικό. Ελέγξτε τις ρυθμίσεις της συσκευής.", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "0213", "Πρέπει να επιλέξετε την είσοδο Master.", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "0214", "Η έκδοση του λογισμικού της συσκευής δεν είναι συμβατή με την τρέχουσα έκδοση λογισμικού λειτουργίας.\n"
                +"Παρακαλώ επανεκκινήστε τη συσκευή από την λειτουργία bootloader εάν επιθυμείτε να την αναβαθμίσετε.", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "0215", "Το αποτέλεσμα δημιουργίας αρχείου δεν είναι συμβατό με την τρέχουσα ρύθμιση της συσκευής.", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));

            // The "03" error heading takes its code from GROUP_CHANNELS; its bodies "0301"–"0309"
            // use the 14 size instead of the 13 used by the warning bodies.
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, GROUP_CHANNELS, "ΣΦΑΛΜΑ", DEFAULT_FONTFAMILY, DEFAULT_HUGE_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "0301", "Σφάλμα εκκίνησης", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));  // startup errors
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "0302", "Σφάλμα αρχείου", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "0303", "Τερματισμός λάθους", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "0304", "Αποτυχία επαναφοράς εργοστασιακών ρυθμίσεων", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "0305", "Αποτυχία φόρτωσης προκαθορισμένων ρυθμίσεων", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "0306", "Αποτυχία εγγραφής στη συσκευή", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "0307", "Αποτυχία ανάγνωσης της συσκευής", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "0308", "Αποτυχία επικοινωνίας/σύνδεσης", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "0309", "Κάποιο λαθος συνέβη κατά την ανανέωση του περιβάλλοντος εργασίας", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE));

            // "04", "05" and "06" reuse the crossover, equalizer and wizard group values as
            // heading codes for the finalize, sync and diagnostics dialogs, each with one 13-size
            // body.
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, GROUP_CROSSOVER, "Οριστικοποίηση", DEFAULT_FONTFAMILY, DEFAULT_HUGE_FONTSIZE));  // finalize
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "0401", "Θα θέλατε οριστικοποιήστε τις τρέχουσες ρυθμίσεις στη συσκευή πριν κλείσετε την εφαρμογή;", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));

            greek.Items.Add(new LabelItem(GROUP_MESSAGES, GROUP_EQUALIZER, "Συγχρονισμός", DEFAULT_FONTFAMILY, DEFAULT_HUGE_FONTSIZE));  // sync
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "0501", "Παρακαλώ επιλέξτε τη μέθοδο συγχρονισμού...", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));

            greek.Items.Add(new LabelItem(GROUP_MESSAGES, GROUP_WIZARD, "Δισγνωστικά", DEFAULT_FONTFAMILY, DEFAULT_HUGE_FONTSIZE));  // diagnostics
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "0601", "Ο φάκελος διάγνωσης έχει αποθηκευτεί στην επιφάνεια εργασίας σας.", DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE));

            // The "07" heading's body "0701" uses the 20 size, the same as the heading, unlike the
            // 13 or 14 used by bodies in the earlier sections.
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, GROUP_WINDOWS, "Διαδικτυακό αίτημα", DEFAULT_FONTFAMILY, DEFAULT_HUGE_FONTSIZE));  // web remote diagnostics
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "0701", "Σφάλμα σύνδεσης.", DEFAULT_FONTFAMILY, DEFAULT_HUGE_FONTSIZE));

            // GROUP_MESSAGES is used as its own element code "08"; its bodies "0801" and "0802"
            // are at size 20, while "0803" drops to the menu size 12.
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, GROUP_MESSAGES, "Online αναβάθμιση", DEFAULT_FONTFAMILY, DEFAULT_HUGE_FONTSIZE));  // web remote software upgrade
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "0801", "Καμμία διαθέσιμη αναβάθμιση.", DEFAULT_FONTFAMILY, DEFAULT_HUGE_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "0802", "Σφάλμα remote server.", DEFAULT_FONTFAMILY, DEFAULT_HUGE_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_MESSAGES, "0803", "---", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));

            // The eight shared button labels "9901"–"9908" (close, yes, no, OK, cancel, save, and
            // two device actions) all use the menu family and size.
            greek.Items.Add(new LabelItem(GROUP_BUTTONS, "9901", "Κλείσιμο", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_BUTTONS, "9902", "Ναι", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_BUTTONS, "9903", "Όχι", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_BUTTONS, "9904", "Εντάξει", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_BUTTONS, "9905", "Ακύρωση", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_BUTTONS, "9906", "Αποθήκευση", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_BUTTONS, "9907", "Αναγνώριση συσκεύης", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));
            greek.Items.Add(new LabelItem(GROUP_BUTTONS, "9908", "Καταχώρηση συσκευής", DEFAULT_FONTFAMILY, DEFAULT_MENU_FONTSIZE));

            // Returns the pack just built; since each call constructs a new LanguagePack, two
            // calls give two separate packs with their own Items.
            return greek;
        }
    }
}
