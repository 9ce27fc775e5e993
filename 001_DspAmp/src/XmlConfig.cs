/*
 * The program's settings file (manufacturer, language, check for updates on startup): read into an
 * XmlConfig, created with the defaults when missing or unreadable, and single attributes rewritten.
 */
using System;
using System.IO;
using System.Xml;

namespace DspAmp
{
    public class XmlConfig
    {
        public string manufacturer;
        public string language;
        public string check_for_updates_on_startup;

        /// <summary>
        /// Loads manufacturer, language and the startup update flag into a new xml_config, or
        /// writes a default file when loading fails. The two arguments are joined directly, so
        /// filepath must end with a path separator.
        /// </summary>
        public static XmlConfig ReadConfigFile(string filepath, string filename)
        {
            bool loaded = false;

            XmlDocument xml_document = new XmlDocument();
            XmlConfig xml_config = new XmlConfig();

            if (File.Exists(filepath + filename)) // check if the file exists
            {
                try
                {
                    xml_document.Load(filepath + filename); // load the file
                    // A missing software node or attribute throws here and is caught below, which
                    // counts as a failed load.
                    XmlNode xml_node = xml_document.DocumentElement.SelectSingleNode("software");
                    xml_config.manufacturer = xml_node.Attributes["manufacturer"].InnerText;
                    xml_config.language = xml_node.Attributes["lang"].InnerText; // language file to load
                    xml_config.check_for_updates_on_startup = xml_node.Attributes["check_for_updates_on_startup"].InnerText;
                    loaded = true;
                }
                catch (Exception e) // can't open file
                {
                    Console.WriteLine(e.Message);
                }
            }
            // Reached when the file is missing or could not be read. Values set before the
            // exception are all overwritten with defaults. For example, a file with lang="de" but
            // no check_for_updates_on_startup ends with language "en", and that file on disk is
            // replaced with the default text.
            if (loaded == false) // create a new file and save it
            {
                string configText = "" +
                "<config>\n" +
                "\t<software manufacturer=\"\" lang=\"en\" check_for_updates_on_startup=\"yes\"/>\n" +
                "</config>"; // default config

                // Defaults go into xml_config before the save is tried, so the settings are filled
                // in even when the folder or file cannot be written.
                xml_config.language = "en";
                xml_config.manufacturer = "";
                xml_config.check_for_updates_on_startup = "yes";

                try
                {
                    // CreateDirectory also creates any missing parent folders in the path.
                    if (!Directory.Exists(filepath))
                    {
                        Directory.CreateDirectory(filepath);
                    }
                    xml_document.LoadXml(configText); // try to create the file with the default config text
                    xml_document.Save(filepath + filename); // try to save it
                }
                catch (Exception e) // can't create the file
                {
                    Console.WriteLine(e.Message);
                }
            }
            return xml_config;
        }
        /// <summary>
        /// Replaces the lang attribute in an existing settings file, given as one full path. A
        /// missing file makes this do nothing, and xml_config.language changes only after the save
        /// succeeds.
        /// </summary>
        public void WriteLanguageValue(string filename, string value)
        {
            XmlDocument xml_document = new XmlDocument();
            if (File.Exists(filename)) // check if the file exists
            {
                try
                {
                    xml_document.Load(filename); // load the file
                    XmlNode xml_node = xml_document.DocumentElement.SelectSingleNode("software");
                    xml_node.Attributes["lang"].Value = value;
                    xml_document.Save(filename); // save it
                    language = value;
                }
                catch (Exception e) // can't open/save file
                {
                    Console.WriteLine(e.Message);
                }
            }
        }
        /// <summary>
        /// Same pattern as the language writer, for the check_for_updates_on_startup attribute;
        /// xml_config is updated only once the file has been saved.
        /// </summary>
        public void WriteCheckForUpdatesOnStartupValue(string filename, string value)
        {
            XmlDocument xml_document = new XmlDocument();
            if (File.Exists(filename)) // check if the file exists
            {
                try
                {
                    xml_document.Load(filename); // load the file
                    XmlNode xml_node = xml_document.DocumentElement.SelectSingleNode("software");
                    xml_node.Attributes["check_for_updates_on_startup"].Value = value;
                    xml_document.Save(filename); // save it
                    check_for_updates_on_startup = value;
                }
                catch (Exception e) // can't open/save file
                {
                    Console.WriteLine(e.Message);
                }
            }
        }
    }
}
