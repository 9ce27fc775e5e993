/*
 * Builds the Chinese language pack as a LanguagePack whose Items hold one LabelItem per on-screen
 * string. Each LabelItem gets a two-digit group code, a string id, simplified-Chinese text, a font
 * family name and a font size. The private constants fix the font families and a size scale. The
 * public two-digit constants name the groups and also serve as the ids of heading entries inside
 * other groups. CreateChineseLanguagePack holds no state, so each call builds a new pack and no
 * call order is needed. Inside a group, a child id adds two digits to its parent's id, as "0204"
 * does for "020401" to "020404" in the menu group.
 */
using System;
using System.Windows.Media;


namespace Language
{
    /// <summary>
    /// The class holds only compile-time constants and one factory method, so there are no fields
    /// to set up and nothing to reset between calls. The private constants are visible only here
    /// and are inlined at each use. The public ones are const, so their values are copied into the
    /// compiled code of any other assembly that reads them. Such an assembly keeps the old value
    /// after a change here until it is rebuilt.
    /// </summary>
    public static class Chinese
    {
        /// <summary>
        /// This is a verbatim string, so each backslash is one literal character and the value
        /// starts and ends with a separator. Joined by plain concatenation, as in a base folder
        /// plus this value plus a file name, it puts one separator on each side of "lang". Passed
        /// as a later argument to Path.Combine, the leading backslash makes it a rooted path on
        /// Windows, and Path.Combine then drops every earlier part.
        /// </summary>
        public const string LANG_DIRECTORY = @"\lang\";
        #region Fonts Family
        /// <summary>
        /// Almost every entry in the pack gets this family name, in every group. The only
        /// exceptions are the group 02 entries "0501", which uses QUALENIA_FONTFAMILY, and "0601"
        /// to "0603", which use APBIT_FONTFAMILY. Changing this value therefore restyles nearly
        /// every label at once.
        /// </summary>
        private const String DEFAULT_FONTFAMILY = "Segoe UI";
        /// <summary>
        /// Only the group 02 entry "0501" uses this family, with text "qualenia" at
        /// DEFAULT_DISPLAY_ROW1_FONTSIZE (20). That makes it the largest text in group 02.
        /// </summary>
        private const String QUALENIA_FONTFAMILY = "Qualenia";
        /// <summary>
        /// Used by the group 02 entries "0601", "0602" and "0603" at a literal size of 16. Those
        /// three texts also appear in GROUP_MENU under the same ids, but there they use
        /// DEFAULT_FONTFAMILY and the menu size of 12. So the same strings are styled two ways
        /// depending on the group.
        /// </summary>
        private const String APBIT_FONTFAMILY = "bitFont";
        /// <summary>
        /// Has the same value as DEFAULT_FONTFAMILY but is a separate constant. Editing one of the
        /// two leaves the other at "Segoe UI".
        /// </summary>
        private const String DISPLAY_FONTFAMILY = "Segoe UI";
        /// <summary>
        /// Holds the four-character text "null", not a null reference. A check against null will
        /// not match it; only a string comparison with this value will.
        /// </summary>
        private const String NULL_FONTFAMILY = "null";
        #endregion
        #region fonts size
        /// <summary>
        /// Every GROUP_MENU entry passes this constant, from the heading "01" down to "070302".
        /// Changing it resizes the whole menu tree and no other group.
        /// </summary>
        private const Double DEFAULT_MENU_FONTSIZE = 12;
        /// <summary>
        /// Has the same value, 12, as DEFAULT_MENU_FONTSIZE and DEFAULT_LARGE_FONTSIZE, but each is
        /// its own constant. Changing any one of them leaves the other two at 12.
        /// </summary>
        private const Double DEFAULT_BUTTON_FONTSIZE = 12;
        //display
        private const Double DEFAULT_DISPLAY_ROW1_FONTSIZE = 20; //max size in row 1
        /// <summary>
        /// The row maxima are 20, 16, 12, 12, 10 and 12 for rows 1 to 6, so they do not fall
        /// steadily with the row number. Each row needs its own constant rather than a formula.
        /// </summary>
        private const Double DEFAULT_DISPLAY_ROW2_FONTSIZE = 16; //max size in row 2
        /// <summary>
        /// Has the same value as row 4 and row 6. Only the name keeps them apart.
        /// </summary>
        private const Double DEFAULT_DISPLAY_ROW3_FONTSIZE = 12; //max size in row 3
        /// <summary>
        /// Equals DEFAULT_LARGE_FONTSIZE and DEFAULT_MENU_FONTSIZE by value, but is a separate
        /// constant.
        /// </summary>
        private const Double DEFAULT_DISPLAY_ROW4_FONTSIZE = 12; //max size in row 4
        /// <summary>
        /// At 10 this is the smallest of the six row maxima. It equals DEFAULT_NORMAL_FONTSIZE by
        /// value.
        /// </summary>
        private const Double DEFAULT_DISPLAY_ROW5_FONTSIZE = 10; //max size in row 5
        /// <summary>
        /// Goes back up to 12 after row 5's 10, so row 6 allows larger text than row 5.
        /// </summary>
        private const Double DEFAULT_DISPLAY_ROW6_FONTSIZE = 12; //max size in row 6
        //general
        private const Double DEFAULT_TINY_FONTSIZE = 8;
        /// <summary>
        /// Second step of the general scale, which runs TINY 8, SMALL 9, NORMAL 10, MEDIUM 11,
        /// LARGE 12, HUGE 16. GROUP_CHANNELS uses it for the first sizing entry "0001" and for
        /// every channel name. That covers "1001" to "1005", the position names "1128" to "1190",
        /// and the inputs "1101" and "1110".
        /// </summary>
        private const Double DEFAULT_SMALL_FONTSIZE = 9;
        /// <summary>
        /// The most used general size. It applies to the crossover and equalizer labels, most
        /// GROUP_WINDOWS entries, the "1001" to "1010" status texts of GROUP_MESSAGES, every
        /// GROUP_BUTTONS caption, and the GROUP_CHANNELS title "0101".
        /// </summary>
        private const Double DEFAULT_NORMAL_FONTSIZE = 10;
        /// <summary>
        /// Used by the group 02 labels "0101" to "0105", by most wizard panel titles such as
        /// "0201", and by most message bodies under the "警告" and "最终化" headings. The other titles
        /// and bodies use LARGE or HUGE instead.
        /// </summary>
        private const Double DEFAULT_MEDIUM_FONTSIZE = 11;
        /// <summary>
        /// Used by the wizard button captions "0101" to "0107" and the wizard instruction texts,
        /// and by the error bodies "0301" to "0309" in GROUP_MESSAGES. The literal 12s in group 02
        /// do not follow this constant if it changes.
        /// </summary>
        private const Double DEFAULT_LARGE_FONTSIZE = 12;
        /// <summary>
        /// Used by each two-digit title in GROUP_MESSAGES ("01", "02", through "08"). It is also
        /// used by the bodies "0701", "0801" and "0802", which therefore show at the same size as
        /// their titles.
        /// </summary>
        private const Double DEFAULT_HUGE_FONTSIZE = 16;

        #endregion
        #region GROUPS
        /// <summary>
        /// Code for the menu group. Inside GROUP_MENU it is also the id of the first heading, "文件".
        /// GROUP_MENU + "01" through + "05" give that heading's five items, so "0102" is "保存". In
        /// GROUP_MESSAGES the same value is the id of the title "设备升级", whose bodies use the
        /// literal ids "0101" and "0102". If this value changed, the menu items built with + would
        /// follow it, but those literal message ids would not.
        /// </summary>
        public const String GROUP_MENU = "01";
        /// <summary>
        /// Code for level, source, A/B mode, connection-state, logo/model and info-prefix labels.
        /// The prefixes "fw: ", "drc: ", "sn: " and "bl: " end in a space, so text appended after
        /// them is set apart. This value is also the heading id "02" for "模式" in GROUP_MENU, "设备升级"
        /// in GROUP_WINDOWS and "警告" in GROUP_MESSAGES. The children of all three headings are
        /// literal "02xx" ids that would not change with it.
        /// </summary>
        public const String GROUP_LEVELS_PRESETS_SOURCES_DISPLAY = "02";
        /// <summary>
        /// Code for channel labels. Apart from the title "0101" and the sizing entries "0001" to
        /// "0004", its ids are four-digit numbers such as "1128" or "1190" rather than two-digit
        /// chains. The entries are added in source order, so "1003" comes before "1001". The value
        /// is reused as the heading id "03" for "设置" in the menu, "诊断" in GROUP_WINDOWS and "错误" in
        /// GROUP_MESSAGES.
        /// </summary>
        public const String GROUP_CHANNELS = "03";
        /// <summary>
        /// Code for crossover labels: filter type and mode, low- and high-pass frequency and slope,
        /// phase and L/R linking in "01xx", and distance, delay, fine tune and units in "02xx".
        /// "0206" and "0207" both read "ms" under different ids. This value is also the heading id
        /// "04" for "设备" in the menu, "选项" in GROUP_WINDOWS and "最终化" in GROUP_MESSAGES.
        /// </summary>
        public const String GROUP_CROSSOVER = "04";
        /// <summary>
        /// Code for the six equalizer labels "0101" to "0106". The value is reused as the heading
        /// id "05" for "帮助" in the menu and "同步" in GROUP_MESSAGES.
        /// </summary>
        public const String GROUP_EQUALIZER = "05";
        /// <summary>
        /// Code for the setup wizard. Button captions are "0101" to "0107", panel titles are "0201"
        /// to "0208", each panel's texts add two digits, and answer options add two more, as in
        /// "02020201". Several texts quote button captions, such as '进行', '下一步', '返回' and '跳过',
        /// which match "0106", "0103", "0104" and "0105". Renaming a button should keep those
        /// quotes in step. The value is also the heading id "06" for "离线" in the menu and "诊断" in
        /// GROUP_MESSAGES.
        /// </summary>
        public const String GROUP_WIZARD = "06";
        /// <summary>
        /// Code for dialog-window texts. Its own value is used here as the id "07" for the heading
        /// "选项", and ids go as deep as eight digits, as with "07030201". The output-layout names
        /// run from "090101" to "090111" under the same group code, so the leading "09" in those
        /// ids does not refer to GROUP_LIST. In GROUP_MESSAGES this value is the title id "07" for
        /// "在线要求".
        /// </summary>
        public const String GROUP_WINDOWS = "07";
        /// <summary>
        /// Code for messages. The "10xx" ids are short status texts, most ending in "...". The
        /// remaining sections each have a two-digit title at HUGE size followed by bodies that add
        /// two digits. This group's own value is the title id "08" for "在线升级", whose bodies are
        /// "0801" to "0803". Bodies such as "0101" and "0803" contain a \n escape, which becomes a
        /// real line break in the text.
        /// </summary>
        public const String GROUP_MESSAGES = "08";
        public const String GROUP_LIST = "09";

        public const String GROUP_TOOLTIPS = "88";
        /// <summary>
        /// Code for shared button captions. The ids "9901" to "9908" begin with this same "99", but
        /// they are literals and would not follow a change to it. The message body "0205" quotes
        /// '是', which is the caption of "9902", so the two should change together.
        /// </summary>
        public const String GROUP_BUTTONS = "99";
        #endregion

        /// <summary>
        /// Builds the pack with an object initializer. The LanguagePack constructor runs first,
        /// then each LabelItem is created and added to Items one by one in source order: menu,
        /// group 02, channels, crossover, equalizer, wizard, windows, messages, buttons. An id
        /// appears in several groups; "0101" exists in at least six of them with different texts,
        /// so an entry is told apart only by its group and id together. Any exception from a
        /// LabelItem constructor or from adding it stops the build, and no pack is returned.
        /// </summary>
        public static LanguagePack CreateChineseLanguagePack()
        {
            // The constructor gets "zh", the ISO 639-1 code for Chinese, the language name "中國"
            // written in traditional characters, and the string "0". Items is filled without new,
            // so C# calls Add on the collection the constructor leaves in Items. If that property
            // were null, the first Add would throw a NullReferenceException.
            var chinese = new LanguagePack("zh", "中國", "0")
            {
                Items =
                {

                #region Menu
                    //首层目录
                    new LabelItem(GROUP_MENU,       GROUP_MENU,                 "文件",                                  DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),//01
                    //二层1 文件File
                    new LabelItem(GROUP_MENU,       GROUP_MENU + "01",          "读取",                                  DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       GROUP_MENU + "02",          "保存",                                  DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       GROUP_MENU + "03",          "更多设置文件 (需要联网获取)",           DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       GROUP_MENU + "04",          "偏好设置...",                            DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       GROUP_MENU + "05",          "退出",                                  DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    //二层2 模式
                    new LabelItem(GROUP_MENU,       GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "模式",                         DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),//02
                    new LabelItem(GROUP_MENU,       "0201",                     "复制A到B",                              DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),//Copy A to B
                    new LabelItem(GROUP_MENU,       "0202",                     "复制B到A",                              DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),//Copy B to A
                    new LabelItem(GROUP_MENU,       "0203",                     "重置当前模式",                          DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "0204",                     "从文件读取内存 ",              DEFAULT_FONTFAMILY,       DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "020401",                   "将A加载到A",                           DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "020402",                   "将A加载到B",                           DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "020403",                   "将B加载到A",                           DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "020404",                   "将B加载到B",                           DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    //二层3 设置
                    new LabelItem(GROUP_MENU,       GROUP_CHANNELS,             "设置",                               DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),//03
                    new LabelItem(GROUP_MENU,       "0301",                     "设置向导...",                            DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "0302",                     "控制低音增强",                          DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "030201",                   "关闭",                                    DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "030202",                   "开启",                                     DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "0303",                     "去EQ",                                  DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "030301",                   "关闭",                                     DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "030302",                   "开启",                                      DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "030303",                   "重置",                                  DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "0304",                     "工作模式",                              DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "030401",                   "标准",                                  DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "030402",                   "专家",                                  DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "0305",                     "灵敏度...",                                DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "0306",                     "输入设置...",                              DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "0307",                     "选项...",                               DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    //二层4 设备
                    new LabelItem(GROUP_MENU,       GROUP_CROSSOVER,            "设备",                               DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),//04
                    new LabelItem(GROUP_MENU,       "0401",                     "同步",                                  DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "040101",                   "从设备读取信息",                        DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "040102",                   "将信息写入到设备",                      DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "0402",                     "最终化设备信",                      DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "0403",                     "读取预存设置",                          DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "040301",                   "1 - N/A",                          DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "040302",                   "2 - N/A",                          DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "040303",                   "3 - N/A",                          DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "040304",                   "4 - N/A",                          DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "040305",                   "5 - N/A",                          DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "040306",                   "6 - N/A",                          DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "040307",                   "7 - N/A",                          DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "0404",                     "升级固件...",                     DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "0405",                     "恢复至出厂状态",                    DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    //二层5 帮助
                    new LabelItem(GROUP_MENU,       GROUP_EQUALIZER,            "帮助",                                DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),//05
                    new LabelItem(GROUP_MENU,       "0501",                     "帮助 (需要联网获取)",                   DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "0502",                     "教程 (需要联网获取)",                   DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "0503",                     "用户手册 (需要联网获取)",           DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "0504",                     "诊断信息...",                     DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "0505",                     "检查升级 (需要联网获取)",         DEFAULT_FONTFAMILY,       DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "0506",                     "检查是否有新软件",                      DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "0507",                     "注册产品 (需要联网获取)",           DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "0508",                     "关于",                            DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                    //二层6 离线
                    new LabelItem(GROUP_MENU,       GROUP_WIZARD,               "离线",                                DEFAULT_FONTFAMILY,          DEFAULT_MENU_FONTSIZE),//06
                    new LabelItem(GROUP_MENU,       "0601",                     "APF8.9bit",                         DEFAULT_FONTFAMILY,          DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "0602",                     "APF4.9bit",                         DEFAULT_FONTFAMILY,          DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "0603",                     "APF5.9bit",                         DEFAULT_FONTFAMILY,          DEFAULT_MENU_FONTSIZE),
                    //二层7 Windows
                    new LabelItem(GROUP_MENU,       "0701",                     "低音增强",                         DEFAULT_FONTFAMILY,          DEFAULT_MENU_FONTSIZE),//07
                    new LabelItem(GROUP_MENU,       "0702",                     "去均衡",                        DEFAULT_FONTFAMILY,          DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "0703",                     "模式",                                DEFAULT_FONTFAMILY,          DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "070301",                   "标准模式",                           DEFAULT_FONTFAMILY,          DEFAULT_MENU_FONTSIZE),
                    new LabelItem(GROUP_MENU,       "070302",                   "专家模式",                           DEFAULT_FONTFAMILY,         DEFAULT_MENU_FONTSIZE),
                #endregion Menu
                #region Group 02 Levels_Presets_Sources_Display
                    new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0101","独立",                  DEFAULT_FONTFAMILY,          DEFAULT_MEDIUM_FONTSIZE),//01
                    new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0102","静音",                   DEFAULT_FONTFAMILY,         DEFAULT_MEDIUM_FONTSIZE),//02
                    new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0103","合并",                         DEFAULT_FONTFAMILY,         DEFAULT_MEDIUM_FONTSIZE),//03
                    new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0104","音量",                          DEFAULT_FONTFAMILY,         DEFAULT_MEDIUM_FONTSIZE),//04
                    new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0105","超低音",                          DEFAULT_FONTFAMILY,         DEFAULT_MEDIUM_FONTSIZE),//05
                    //原图标
                    new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0201","主输入",                             DEFAULT_FONTFAMILY,         12),//06
                    new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0202","光纤",                              DEFAULT_FONTFAMILY,           12),//07
                    new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0203","辅助输入",                         DEFAULT_FONTFAMILY,          12),//08

                    new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0301","A模式",                         DEFAULT_FONTFAMILY,          12),//09
                    new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0302","B模式",                         DEFAULT_FONTFAMILY,          12),//10

                    new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0401","设备已连接",                   DEFAULT_FONTFAMILY,          12),//11
                    new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0402","引导程序模式",                   DEFAULT_FONTFAMILY,          12),//12
                    new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0403","离线模式",                 DEFAULT_FONTFAMILY,         12),//13
                    new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0404","设备错误",                      DEFAULT_FONTFAMILY,         12),//14

                //文字图标
                    new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0501","qualenia",      QUALENIA_FONTFAMILY,      DEFAULT_DISPLAY_ROW1_FONTSIZE),
                    new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0601","APF8.9bit",      APBIT_FONTFAMILY,      16),
                    new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0602","APF4.9bit",      APBIT_FONTFAMILY,      16),
                    new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0603","APF5.9bit",      APBIT_FONTFAMILY,      16),
                //display
                    //原display 固件软件
                    new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0701","fw: ",                 DEFAULT_FONTFAMILY,         12),
                    new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0801","drc: ",               DEFAULT_FONTFAMILY,         12),
                    new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "0901","sn: ",               DEFAULT_FONTFAMILY,          10),
                    new LabelItem(GROUP_LEVELS_PRESETS_SOURCES_DISPLAY, "1001","bl: ",               DEFAULT_FONTFAMILY,          12),

                #endregion group 02

                #region Group 03 frmChannelSelection_channelTagContent Channels
                    new LabelItem(GROUP_CHANNELS, "0001",      "",             DEFAULT_FONTFAMILY,         DEFAULT_SMALL_FONTSIZE),
                    new LabelItem(GROUP_CHANNELS, "0002",      "",             DEFAULT_FONTFAMILY,         DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_CHANNELS, "0003",      "",             DEFAULT_FONTFAMILY,         DEFAULT_MEDIUM_FONTSIZE),
                    new LabelItem(GROUP_CHANNELS, "0004",      "",             DEFAULT_FONTFAMILY,         DEFAULT_LARGE_FONTSIZE),
                    //标题
                    new LabelItem(GROUP_CHANNELS, "0101",      "选择声道",             DEFAULT_FONTFAMILY,         DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_CHANNELS, "1003",      "高音",                 DEFAULT_FONTFAMILY,         DEFAULT_SMALL_FONTSIZE),
                    new LabelItem(GROUP_CHANNELS, "1002",      "中高音",               DEFAULT_FONTFAMILY,         DEFAULT_SMALL_FONTSIZE),
                    new LabelItem(GROUP_CHANNELS, "1001",      "中音",                 DEFAULT_FONTFAMILY,         DEFAULT_SMALL_FONTSIZE),
                    new LabelItem(GROUP_CHANNELS, "1004",      "中低音",               DEFAULT_FONTFAMILY,         DEFAULT_SMALL_FONTSIZE),
                    new LabelItem(GROUP_CHANNELS, "1005",      "未连接",               DEFAULT_FONTFAMILY,         DEFAULT_SMALL_FONTSIZE),
                    //前后左右和低音选择
                    new LabelItem(GROUP_CHANNELS, "1128",      "前左",                 DEFAULT_FONTFAMILY,         DEFAULT_SMALL_FONTSIZE),
                    new LabelItem(GROUP_CHANNELS, "1130",      "前右",                 DEFAULT_FONTFAMILY,         DEFAULT_SMALL_FONTSIZE),
                    new LabelItem(GROUP_CHANNELS, "1148",      "后左",       DEFAULT_FONTFAMILY,          DEFAULT_SMALL_FONTSIZE),
                    new LabelItem(GROUP_CHANNELS, "1150",      "后右",       DEFAULT_FONTFAMILY,          DEFAULT_SMALL_FONTSIZE),
                    new LabelItem(GROUP_CHANNELS, "1160",      "中置",                 DEFAULT_FONTFAMILY,         DEFAULT_SMALL_FONTSIZE),
                    new LabelItem(GROUP_CHANNELS, "1180",      "超低音",               DEFAULT_FONTFAMILY,         DEFAULT_SMALL_FONTSIZE),
                    new LabelItem(GROUP_CHANNELS, "1188",      "超低音左",               DEFAULT_FONTFAMILY,         DEFAULT_SMALL_FONTSIZE),
                    new LabelItem(GROUP_CHANNELS, "1190",      "超低音右",               DEFAULT_FONTFAMILY,         DEFAULT_SMALL_FONTSIZE),
                    //辅助输入
                    new LabelItem(GROUP_CHANNELS, "1101",      "辅助输入/左",        DEFAULT_FONTFAMILY,         DEFAULT_SMALL_FONTSIZE),
                    new LabelItem(GROUP_CHANNELS, "1110",      "辅助输入/右",        DEFAULT_FONTFAMILY,         DEFAULT_SMALL_FONTSIZE),
                #endregion channels

                #region Group 04 frmCrossover
                    new LabelItem(GROUP_CROSSOVER,       "0101", "滤波器类型", DEFAULT_FONTFAMILY, DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_CROSSOVER,       "0102", "滤波器模式",   DEFAULT_FONTFAMILY, DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_CROSSOVER,       "0103", "低通Hz",    DEFAULT_FONTFAMILY, DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_CROSSOVER,       "0104", "高通Hz",    DEFAULT_FONTFAMILY, DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_CROSSOVER,       "0105", "低通斜率",         DEFAULT_FONTFAMILY, DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_CROSSOVER,       "0106", "高通斜率",         DEFAULT_FONTFAMILY, DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_CROSSOVER,       "0107", "反转相位",          DEFAULT_FONTFAMILY, DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_CROSSOVER,       "0108", "电子分频器L/R合并",    DEFAULT_FONTFAMILY, DEFAULT_NORMAL_FONTSIZE),

                    new LabelItem(GROUP_CROSSOVER,       "0201", "设定距离",            DEFAULT_FONTFAMILY, DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_CROSSOVER,       "0202", "延时",              DEFAULT_FONTFAMILY, DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_CROSSOVER,       "0203", "微调",              DEFAULT_FONTFAMILY, DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_CROSSOVER,       "0204", "in",             DEFAULT_FONTFAMILY, DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_CROSSOVER,       "0205", "cm",             DEFAULT_FONTFAMILY, DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_CROSSOVER,       "0206", "ms",            DEFAULT_FONTFAMILY, DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_CROSSOVER,       "0207", "ms",           DEFAULT_FONTFAMILY, DEFAULT_NORMAL_FONTSIZE),
                #endregion crossover 04

                #region Group 05 frmEqualizer
                    new LabelItem(GROUP_EQUALIZER,       "0101", "全通",       DEFAULT_FONTFAMILY, DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_EQUALIZER,       "0102", "无EQ",      DEFAULT_FONTFAMILY, DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_EQUALIZER,       "0103", "L/R合并",    DEFAULT_FONTFAMILY, DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_EQUALIZER,       "0104", "滤波器",    DEFAULT_FONTFAMILY, DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_EQUALIZER,       "0105", "滤波器+EQ", DEFAULT_FONTFAMILY, DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_EQUALIZER,       "0106", "均衡器",         DEFAULT_FONTFAMILY, DEFAULT_NORMAL_FONTSIZE),
                #endregion EQ 05

                #region Group 06 Wizard
                    //button
                    new LabelItem(GROUP_WIZARD, "0101",
                        "开始", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE),
                    new LabelItem(GROUP_WIZARD, "0102",
                        "取消", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE),
                    new LabelItem(GROUP_WIZARD, "0103",
                        "下一步", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE),
                    new LabelItem(GROUP_WIZARD, "0104",
                        "返回", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE),
                    new LabelItem(GROUP_WIZARD, "0105",
                        "跳过", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE),
                    new LabelItem(GROUP_WIZARD, "0106",
                        "进行", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE),
                    new LabelItem(GROUP_WIZARD, "0107",
                        "完成", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE),
                //欢迎界面 Welcome Panel
                    new LabelItem(GROUP_WIZARD, "0201",
                        "设置向导", DEFAULT_FONTFAMILY,
                        DEFAULT_MEDIUM_FONTSIZE),
                    new LabelItem(GROUP_WIZARD, "020101",
                        "此向导将带你完成配置设备的各个步骤", DEFAULT_FONTFAMILY,
                        DEFAULT_LARGE_FONTSIZE),
                //输入设置 Input Panel
                    new LabelItem(GROUP_WIZARD, "0202",
                        "输入设置", DEFAULT_FONTFAMILY,
                        DEFAULT_MEDIUM_FONTSIZE),
                    new LabelItem(GROUP_WIZARD, "020201",
                        "选择输入设置", DEFAULT_FONTFAMILY,
                        DEFAULT_LARGE_FONTSIZE),
                    new LabelItem(GROUP_WIZARD, "020202",
                        "超重低音信号取自", DEFAULT_FONTFAMILY,
                        DEFAULT_LARGE_FONTSIZE),
                    new LabelItem(GROUP_WIZARD, "02020201",
                        "前声场", DEFAULT_FONTFAMILY,
                        DEFAULT_LARGE_FONTSIZE),
                    new LabelItem(GROUP_WIZARD, "02020202",
                        "后声场", DEFAULT_FONTFAMILY,
                        DEFAULT_LARGE_FONTSIZE),
                    new LabelItem(GROUP_WIZARD, "02020203",
                        "前声场+后声场", DEFAULT_FONTFAMILY,
                        DEFAULT_LARGE_FONTSIZE),
                //灵敏度设置 Sensitivity Panel
                    new LabelItem(GROUP_WIZARD, "0203",
                        "输入灵敏度设置", DEFAULT_FONTFAMILY,
                        DEFAULT_MEDIUM_FONTSIZE),
                    new LabelItem(GROUP_WIZARD, "020301",
                        "1) 插入'安装CD'到你的主机光驱中. 播放第一首歌曲.\n2) 将所有音质调节选项都设置为0; 将前后和左 右平衡都设置为0.\n3) 打开CD主机并将音量设置到最大不失真位置.\n4)点击'进行'.\n", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE),
                    new LabelItem(GROUP_WIZARD, "020302",
                        "请耐心等待设置完成自动调整.", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE),
                    new LabelItem(GROUP_WIZARD, "020303",
                        "处理中...", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE),
                    new LabelItem(GROUP_WIZARD, "020304",
                        "绿灯=正常,红灯=峰值, 灯灭=过低\n点击'下一步'来继续\n点击'返回'来重新启动程序", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE),
                    new LabelItem(GROUP_WIZARD, "020305",
                        "0dB参考设置\n设置输入灵敏度以避免在最大不失真音量下播放0dB FS测试曲时发生削波.",
                        DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE),
                    new LabelItem(GROUP_WIZARD, "020306",
                        "音乐设置\n当测试曲以正常音量播放时，提高输入灵敏度以获得更好的动态.\n警告：当用高音量播放以平均电平接近0 dB FS录制的曲目时会引起声音失真，此时应调低音量或调整输入灵敏度.",
                        DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE),
                //EQ Panel
                    new LabelItem(GROUP_WIZARD, "0204",
                        "去EQ", DEFAULT_FONTFAMILY,
                        DEFAULT_MEDIUM_FONTSIZE),
                    new LabelItem(GROUP_WIZARD, "020401",
                        "切换至第二首歌并点击'进行'来检查主机的EQ状态...\n点击'跳过'以省略掉这个步骤",
                        DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE),
                    new LabelItem(GROUP_WIZARD, "020402",
                        "请耐心等待设备完成处理...在整个处理过程中, 请不要调整音源的音量 或者是断开任何一条线.",
                        DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE),
                    new LabelItem(GROUP_WIZARD, "020403",
                        "处理中", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE),
                    new LabelItem(GROUP_WIZARD, "020404",
                        "信号太弱，点击“返回”以重新开始处理.", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE),
                    new LabelItem(GROUP_WIZARD, "020405",
                        "分析中...", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE),
                    new LabelItem(GROUP_WIZARD, "020406",
                        "主机存在EQ，去EQ程序激活\n点击 '下一步' 来继续", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE),
                    new LabelItem(GROUP_WIZARD, "020407",
                        "主机未存在EQ\n点击 '下一步' 来继续.", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE),
                    new LabelItem(GROUP_WIZARD, "020408",
                        "信号太弱对于前声场的分析可能存在错误", DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE),

                //AMP-OUT panel
                    new LabelItem(GROUP_WIZARD, "0205",
                        "功放输出设置", DEFAULT_FONTFAMILY,
                        13),
                    new LabelItem(GROUP_WIZARD, "020501",
                        "请选择任意一台外置功放 (仅限于AP4.9bit-AP5.9bit)",
                        DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE),
                    new LabelItem(GROUP_WIZARD, "020502",
                        "输出配置模式", DEFAULT_FONTFAMILY,
                        DEFAULT_LARGE_FONTSIZE),
                    new LabelItem(GROUP_WIZARD, "020503",
                        "型号", DEFAULT_FONTFAMILY,
                        DEFAULT_LARGE_FONTSIZE),
                    new LabelItem(GROUP_WIZARD, "020504",
                        "AP1D或者是其他超低音功放", DEFAULT_FONTFAMILY,
                        DEFAULT_LARGE_FONTSIZE),
                //Speaker Connect panel
                    new LabelItem(GROUP_WIZARD, "0206",
                        "喇叭连接设置", DEFAULT_FONTFAMILY,
                        DEFAULT_LARGE_FONTSIZE),
                    new LabelItem(GROUP_WIZARD, "020601",
                        "请设置所有喇叭与被动分频器.检查你想使用 桥接的那两路输出",
                        DEFAULT_FONTFAMILY, DEFAULT_LARGE_FONTSIZE),
                //Channels 0207
                    new LabelItem(GROUP_WIZARD, "0207",
                        "输出配置", DEFAULT_FONTFAMILY,
                        DEFAULT_LARGE_FONTSIZE),
                    new LabelItem(GROUP_WIZARD, "020701",
                        "设置声道数量", DEFAULT_FONTFAMILY,
                        DEFAULT_LARGE_FONTSIZE),
                //Complete 0208
                    new LabelItem(GROUP_WIZARD, "0208",
                        "完成", DEFAULT_FONTFAMILY,
                        DEFAULT_MEDIUM_FONTSIZE),
                    new LabelItem(GROUP_WIZARD, "020801",
                        "设备设置完成", DEFAULT_FONTFAMILY,
                        DEFAULT_LARGE_FONTSIZE),
                #endregion wizard 06

                #region Group 07 Windows
                    //01
                     new LabelItem(GROUP_WINDOWS, GROUP_LEVELS_PRESETS_SOURCES_DISPLAY,
                        "设备升级", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "0201",
                        "写入覆盖数据...", DEFAULT_FONTFAMILY,
                        DEFAULT_MEDIUM_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "0202",
                        "写入固件...", DEFAULT_FONTFAMILY,
                        DEFAULT_MEDIUM_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "0203",
                        "重启设备...", DEFAULT_FONTFAMILY,
                        DEFAULT_MEDIUM_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "0204",
                        "升级错误", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    //02
                    new LabelItem(GROUP_WINDOWS, GROUP_CHANNELS,
                        "诊断", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    //03
                    new LabelItem(GROUP_WINDOWS, GROUP_CROSSOVER,
                        "选项", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "0401",
                        "语音", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "0402",
                        "下载语言包 (需要联网获取)", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    //04
                    new LabelItem(GROUP_WINDOWS, "0501",
                        "写入", DEFAULT_FONTFAMILY,
                        DEFAULT_MEDIUM_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "050101",
                        "写入设置信息到设备...", DEFAULT_FONTFAMILY,
                        DEFAULT_MEDIUM_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "0502",
                        "读取", DEFAULT_FONTFAMILY,
                        DEFAULT_MEDIUM_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "050201",
                        "从设备中读取设置信息...",
                        DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE),
                    //05
                    new LabelItem(GROUP_WINDOWS, "060101",
                        "当前输入设置",
                        DEFAULT_FONTFAMILY, DEFAULT_MEDIUM_FONTSIZE),
                    //06
                    new LabelItem(GROUP_WINDOWS, GROUP_WINDOWS,
                        "选项", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "0701",
                        "信号", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "070101",
                        "通过喇叭直流自动开机 (ART)", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "070102",
                        "通过检测信号自动开机 (AST)", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "070103",
                        "光纤选择pin功能", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "070104",
                        "输入选择", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "070105",
                        "打开", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "07010101",
                        "关闭", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "07010102",
                        "开启", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "07010201",
                        "光纤", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "07010202",
                        "辅助", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "07010203",
                        "主输出", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "07010204",
                        "AUX", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "07010205",
                        "主输出和AUX输出", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "0702",
                        "次数", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "070201",
                        "远程控制输出延迟 (秒)", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "070202",
                        "静音延迟 (秒)", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "070203",
                        "从休眠状态唤醒的延时 (秒)", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "070204",
                        "模拟输入睡眠超时 (min)", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "0703",
                        "主输出优先", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "070301",
                        "主输出启用音量", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "070302",
                        "主输出主机信号启用", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "07030201",
                        "禁用", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "07030202",
                        "光纤", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "07030203",
                        "AUX", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "07030204",
                        "光纤和AUX", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "070303",
                        "返回延时 (秒)", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "070304",
                        "检查主音量启用", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "0704",
                        "功率吸收", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "070401",
                        "吸收限制器开启", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "070402",
                        "最大电流降", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "0705",
                        "先取记忆", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "070501",
                        "主输入先取记忆", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "070502",
                        "光纤输入先取记忆", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "070503",
                        "AUX输入先取记忆", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    //07
                    new LabelItem(GROUP_WINDOWS, "0801",
                        "选择扬声器类型，并设置提升低音曲线轮廓", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "080101",
                        "超重低音扬声器", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "080102",
                        "低音扬声器", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "0802",
                        "限制器", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    // 08 輸出配置 Bridging
                    new LabelItem(GROUP_WINDOWS, "090101",
                        "前声场+后声场", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "090102",
                        "前声场+后声场+超重低音", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "090103",
                        "前声场+后声场+超重低音 (左/右)", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "090104",
                        "前声场+后声场+中置+超重低音", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "090105",
                        "前声场", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "090106",
                        "两分频前声场+后声场", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "090107",
                        "两分频前声场", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "090108",
                        "两分频前声场+超重低音 (左/右)", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "090109",
                        "两分频前声场+超重低音", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "090110",
                        "两分频前声场+中置+超重低音", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_WINDOWS, "090111",
                        "三路频前声场", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    //超重低音 Subwoofer
                    new LabelItem(GROUP_WINDOWS, "0902",
                        "超重低音信号取自", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                #endregion windows 07

                #region Group 08 Messages
                    new LabelItem(GROUP_MESSAGES, "1001",
                        "准备", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "1002",
                        "繁忙...", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "1003",
                        "读取设置...", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "1004",
                        "保存当前设置...", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "1005",
                        "运行设置向导...", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "1006",
                        "升级设备固件...", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "1007",
                        "将设备还原至出厂设置...", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "1008",
                        "写入设备...", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "1009",
                        "读取设备...", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "1010",
                        "最终化设备信息...", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    // 01
                    new LabelItem(GROUP_MESSAGES, GROUP_MENU,
                        "设备升级", DEFAULT_FONTFAMILY,
                        DEFAULT_HUGE_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "0101",
                        "升级完成,程序即将关闭.\n请关闭引导装载选择器来重启设备", DEFAULT_FONTFAMILY,
                        DEFAULT_MEDIUM_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "0102",
                        "升级完成,设备重启完毕", DEFAULT_FONTFAMILY,
                        DEFAULT_MEDIUM_FONTSIZE),
                    // 02
                    new LabelItem(GROUP_MESSAGES, GROUP_LEVELS_PRESETS_SOURCES_DISPLAY,
                        "警告", DEFAULT_FONTFAMILY,
                        DEFAULT_HUGE_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "0201",
                        "这是距离最远的喇叭.\n请设置新的距离来减少延迟.", DEFAULT_FONTFAMILY,
                        DEFAULT_MEDIUM_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "0202",
                        "这是默认允许的最大增长.", DEFAULT_FONTFAMILY,
                        DEFAULT_MEDIUM_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "0203",
                        "你已经更换了当前的听音位置而且重设了新的距离.需要重新设置之前的数据吗？", DEFAULT_FONTFAMILY,
                        DEFAULT_MEDIUM_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "0204",
                        "此行为可能会改变你当前DSP的设定.", DEFAULT_FONTFAMILY,
                        DEFAULT_MEDIUM_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "0205",
                        "此行为将覆盖当前设备的设定点击'是'以继续.", DEFAULT_FONTFAMILY,
                        DEFAULT_MEDIUM_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "0206",
                        "此行为将重置所有当前设定.", DEFAULT_FONTFAMILY,
                        DEFAULT_MEDIUM_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "0207",
                        "编码器位置没有设定为0.", DEFAULT_FONTFAMILY,
                        DEFAULT_MEDIUM_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "0208",
                        "文件的版本与当前的软件版本不匹配.", DEFAULT_FONTFAMILY,
                        DEFAULT_MEDIUM_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "0209",
                        "此行为将重置当前模式的设定至出厂设定.", DEFAULT_FONTFAMILY,
                        DEFAULT_MEDIUM_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "0210",
                        "程序可能受阻，仍然继续吗？", DEFAULT_FONTFAMILY,
                        DEFAULT_MEDIUM_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "0211",
                        "文件与当前设备不兼容.", DEFAULT_FONTFAMILY,
                        DEFAULT_MEDIUM_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "0212",
                        "文件是使用旧版本软件创建的，检查装载设备的设置.", DEFAULT_FONTFAMILY,
                        DEFAULT_MEDIUM_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "0213",
                        "必需选择主输入.", DEFAULT_FONTFAMILY,
                        DEFAULT_MEDIUM_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "0214",
                        "设备的固件版本与当前的软件版本不兼容.\n如果你想更新它，请重启设备并进入引导模式进行操作.", DEFAULT_FONTFAMILY,
                        DEFAULT_MEDIUM_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "0215",
                        "文件输出配置与设备输出配置不兼容.", DEFAULT_FONTFAMILY,
                        DEFAULT_MEDIUM_FONTSIZE),
                    //错误 03
                    new LabelItem(GROUP_MESSAGES, GROUP_CHANNELS,
                        "错误", DEFAULT_FONTFAMILY,
                        DEFAULT_HUGE_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "0301",
                        "引导程序模式错误", DEFAULT_FONTFAMILY,
                        DEFAULT_LARGE_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "0302",
                        "文件错误", DEFAULT_FONTFAMILY,
                        DEFAULT_LARGE_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "0303",
                        "最终化错误", DEFAULT_FONTFAMILY,
                        DEFAULT_LARGE_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "0304",
                        "重置默认出厂设置错误", DEFAULT_FONTFAMILY,
                        DEFAULT_LARGE_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "0305",
                        "预设读取错误", DEFAULT_FONTFAMILY,
                        DEFAULT_LARGE_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "0306",
                        "设备写入错误", DEFAULT_FONTFAMILY,
                        DEFAULT_LARGE_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "0307",
                        "设备读取错误", DEFAULT_FONTFAMILY,
                        DEFAULT_LARGE_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "0308",
                        "信息交换错误", DEFAULT_FONTFAMILY,
                        DEFAULT_LARGE_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "0309",
                        "在刷新图形界面时发生了某些错误", DEFAULT_FONTFAMILY,
                        DEFAULT_LARGE_FONTSIZE),
                    //最终化 04
                    new LabelItem(GROUP_MESSAGES, GROUP_CROSSOVER,
                        "最终化", DEFAULT_FONTFAMILY,
                        DEFAULT_HUGE_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "0401",
                        "在关闭程序前最终化当前设置?", DEFAULT_FONTFAMILY,
                        DEFAULT_MEDIUM_FONTSIZE),
                    // 05 同步
                    new LabelItem(GROUP_MESSAGES, GROUP_EQUALIZER,
                        "同步", DEFAULT_FONTFAMILY,
                        DEFAULT_HUGE_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "0501",
                        "请选择同步模式...", DEFAULT_FONTFAMILY,
                        DEFAULT_MEDIUM_FONTSIZE),
                    //06
                    new LabelItem(GROUP_MESSAGES, GROUP_WIZARD,
                        "诊断", DEFAULT_FONTFAMILY,
                        DEFAULT_HUGE_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "0601",
                        "诊断文件被保存到你的桌面", DEFAULT_FONTFAMILY,
                        DEFAULT_MEDIUM_FONTSIZE),
                    //07
                    new LabelItem(GROUP_MESSAGES, GROUP_WINDOWS,
                        "在线要求", DEFAULT_FONTFAMILY,
                        DEFAULT_HUGE_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "0701",
                        "连接错误.", DEFAULT_FONTFAMILY,
                        DEFAULT_HUGE_FONTSIZE),
                    //08
                    new LabelItem(GROUP_MESSAGES, GROUP_MESSAGES,
                        "在线升级", DEFAULT_FONTFAMILY,
                        DEFAULT_HUGE_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "0801",
                        "没有可用更新", DEFAULT_FONTFAMILY,
                        DEFAULT_HUGE_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "0802",
                        "远程服务器错误", DEFAULT_FONTFAMILY,
                        DEFAULT_HUGE_FONTSIZE),
                    new LabelItem(GROUP_MESSAGES, "0803",
                        "有新软件可以更新\n你需要下载吗", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),

                #endregion win message 08

                #region Buttons
                    new LabelItem(GROUP_BUTTONS, "9901",
                        "关闭", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_BUTTONS, "9902",
                        "是", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_BUTTONS, "9903",
                        "否", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_BUTTONS, "9904",
                        "好", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_BUTTONS, "9905",
                        "取消", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_BUTTONS, "9906",
                        "保存", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_BUTTONS, "9907",
                        "读取设备", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE),
                    new LabelItem(GROUP_BUTTONS, "9908",
                        "写入设备", DEFAULT_FONTFAMILY,
                        DEFAULT_NORMAL_FONTSIZE)
                #endregion buttons
            }

            };
            // The pack returned here is created by this call and not kept by this class. Each call
            // therefore hands its caller a separately built instance with its own LabelItem
            // objects.
            return chinese;
        }
    }
}
