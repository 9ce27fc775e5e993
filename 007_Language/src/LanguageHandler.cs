/*
 * Moves language packs between three forms: an XML file, an in-memory LanguagePack, and a binary
 * file ending in a checksum. XML is parsed into a pack, and a pack can be written back as XML on
 * the desktop. Binary files go through one shared formatter and carry a four-byte sum of their
 * bytes, which loading recomputes before it deserializes. The reading and binary-writing methods
 * catch failures and return null or -1.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Xml;
using System.Windows.Forms;

namespace Language
{
    public static class LanguageHandler
    {
        /// <summary>
        /// Shared by SerializeItem and LoadLanguagePackage; the binder admits only the pack types,
        /// so any other type name in a file throws and the load returns null.
        /// </summary>
        private static IFormatter formatter = new BinaryFormatter() { Binder = new LanguagePackBinder() };


        public static LanguagePack CreateLanguagePackFromXML(string filename)
        {
            try
            {
                string code = string.Empty;
                string name = string.Empty;
                string version = "0";


                XmlDocument xmldoc = new XmlDocument();
                // With a null resolver, Load does not fetch external DTDs or entities that the
                // file refers to.
                xmldoc.XmlResolver = null;
                xmldoc.Load(filename);
                // A missing attribute yields null here, and the InnerText access then throws; the
                // catch turns this into a message and a null result.
                code = xmldoc.DocumentElement.Attributes["code"].InnerText;
                name = xmldoc.DocumentElement.Attributes["name"].InnerText;
                version = xmldoc.DocumentElement.Attributes["version"].InnerText;
                LanguagePack langpack = new LanguagePack(code, name, version);

                // Only direct child elements named items become labels, and each one needs group,
                // index, fontfamily, label and size attributes.
                XmlNodeList xmlnodes = xmldoc.DocumentElement.SelectNodes("items");

                foreach (XmlNode node in xmlnodes)
                {
                    string group = node.Attributes["group"].InnerText;
                    string index = node.Attributes["index"].InnerText;
                    string fontfamily = node.Attributes["fontfamily"].InnerText;
                    string Label = node.Attributes["label"].InnerText;
                    // Fixed separators make parsing independent of the user's culture and match
                    // the invariant text the writer produces, so "12.5" reads as 12.5 everywhere.
                    System.Globalization.NumberFormatInfo format = new System.Globalization.NumberFormatInfo();
                    format.NumberDecimalSeparator = ".";
                    format.NumberGroupSeparator = ",";
                    format.NumberGroupSizes = new int[] { 3 };
                    Double size = System.Convert.ToDouble(node.Attributes["size"].InnerText, format);
                    langpack.Items.Add(new LabelItem(group, index, Label, fontfamily, size));
                }
                return langpack;
            }
            catch(Exception e)
            {
                MessageBox.Show(e.Message);
                return null;
            }
        }

        public static int CreateXMLFromLanguagePack(LanguagePack langpack)
        {
            // Named after the pack and placed on the desktop, so a second pack with the same name
            // overwrites the first.
            string filename = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + @"\" + langpack.Name + ".xml";
            XmlDocument xdoc = new XmlDocument();
            using (XmlWriter xw = xdoc.CreateNavigator().AppendChild())
            {
                xw.WriteStartDocument();
                xw.WriteStartElement("langpack");
                xw.WriteAttributeString("code", langpack.Code);
                xw.WriteAttributeString("name", langpack.Name);
                xw.WriteAttributeString("version", langpack.Version);

                foreach (LabelItem item in langpack.Items)
                {
                    xw.WriteStartElement("items", string.Empty);
                    xw.WriteAttributeString("group", item.Group);
                    xw.WriteAttributeString("index", item.Index);
                    xw.WriteAttributeString("fontfamily", item.FontFamily);
                    xw.WriteAttributeString("label", item.Label);
                    xw.WriteAttributeString("size", item.Size.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    xw.WriteEndElement();
                }
                xw.WriteEndElement();
                xw.WriteEndDocument();
            }
            // Save comes after the using block because the navigator's writer commits its content
            // into xdoc only when it is disposed.
            xdoc.Save(filename);
            return 0;
        }


        public static int SerializeItem(string filename, LanguagePack languagepack)
        {
            try
            {
                FileStream writerFileStream = new FileStream(filename, FileMode.Create);

                formatter.Serialize(writerFileStream, languagepack);
                int i,hashcode = 0;
                // Serialize leaves the position at the end, so it is reset to 0 and every byte is
                // summed; for bytes 01 02 FF the sum is 258.
                for (writerFileStream.Position = 0, i = 0; i < writerFileStream.Length; i++)
                {
                    hashcode += writerFileStream.ReadByte();
                }

                // The reads leave the position at the end again, so the sum is appended as a
                // four-byte trailer in machine byte order; on little-endian hardware 258 becomes
                // 02 01 00 00.
                writerFileStream.Write(BitConverter.GetBytes(hashcode), 0, 4);
                writerFileStream.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return -1;
            }
            return 0;
        }

        public static LanguagePack LoadLanguagePackage(string filename)
        {
            FileStream readerFileStream = null;
            try
            {
                int i, hashcode;
                byte value;
                readerFileStream = new FileStream(filename, FileMode.Open);
              
                // The payload is everything except the trailer; a file shorter than four bytes
                // gives a negative capacity, which throws and leads to a null result.
                MemoryStream ms = new MemoryStream((int)readerFileStream.Length - 4);
                
                for (hashcode = 0, readerFileStream.Position = 0, i = 0; i < readerFileStream.Length - 4; i++)
                {
                    value = (byte)readerFileStream.ReadByte();
                    hashcode += value;
                    ms.WriteByte(value);
                }
                  byte[] bytes = new byte[4];
                  bytes[0] = (byte)readerFileStream.ReadByte();
                  bytes[1] = (byte)readerFileStream.ReadByte();
                  bytes[2] = (byte)readerFileStream.ReadByte();
                  bytes[3] = (byte)readerFileStream.ReadByte();
                  readerFileStream.Close();

                  Int32 hash = BitConverter.ToInt32(bytes, 0);
                  // A mismatch, such as one from a truncated or altered file, returns null without
                  // deserializing.
                  if (hash != hashcode)return null;

                ms.Position = 0;
                return (LanguagePack)formatter.Deserialize(ms);

            }
            catch(Exception e)
            {
                if (readerFileStream != null)
                    readerFileStream.Close();
                return null;
            }
            
        }


        public static bool IsFontInstalled(string fontname)
        {
            // System.Drawing substitutes a fallback family when the name is not found, so a
            // different Name coming back means the font is missing; the comparison ignores case.
            using (var testFont = new System.Drawing.Font(fontname, 8))
                return 0 == string.Compare(fontname, testFont.Name, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
