/*
 * Groups the labels of one language under a code, a name and a version. It serializes these as
 * four named values, which the serialization constructor reads back under the same names. GetItem
 * finds a label by its group and index.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Language
{
    [Serializable]
    public class LanguagePack: ISerializable
    {
        public string Code;
        public string Name;
        public string Version;

        public List<LabelItem> Items;

        public LanguagePack(string code, string name, string version)
        {
            this.Code = code;
            this.Name = name;
            this.Version = version;

            this.Items = new List<LabelItem>();
        }


        #region ISerializable Members

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Code", this.Code, typeof(string));
            info.AddValue("Name", this.Name, typeof(string));
            info.AddValue("Version", this.Version, typeof(string));

            info.AddValue("Items", this.Items, typeof(List<LabelItem>));
        }

        #endregion

        public LanguagePack(SerializationInfo info, StreamingContext context)
        {

            this.Code = (string)info.GetValue("Code", typeof(string));
            this.Name = (string)info.GetValue("Name", typeof(string));
            this.Version = (string)info.GetValue("Version", typeof(string));

            // The list comes back through the formatter, so its type must pass LanguagePackBinder
            // or the load fails.
            this.Items = (List<LabelItem>)info.GetValue("Items", typeof(List<LabelItem>));
        }

        /// <summary>
        /// Returns the first item whose group and index both match exactly, or null when none does;
        /// any later duplicates are never returned.
        /// </summary>
        public LabelItem GetItem(string group, string index)
        {
            LabelItem labelitem = this.Items.Find(
                delegate(LabelItem item)
                {
                    return (item.Group == group) && (item.Index == index);
                }
                );
            return labelitem;
        }
    }

}
