/*
 * Holds one translatable label: a group and index that together identify it, its text, and the
 * font family and size used to show it. GetObjectData writes the five fields under fixed key
 * names, and the serialization constructor reads them back under the same names.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Language
{
    [Serializable]
    public class LabelItem : ISerializable
    {
            public string Group;
            public string Index;
            public string Label;
            public string FontFamily;
            public Double Size;

            /// <summary>
            /// Starts every field empty or zero rather than null, so a blank item can be compared
            /// or written out without null checks.
            /// </summary>
            public LabelItem()
            {
                this.Group = string.Empty;
                this.Index = string.Empty;
                this.Label = string.Empty;
                this.FontFamily = string.Empty;
                this.Size = 0.0;
            }

            public LabelItem(string group, string index, string label, string fontfamily, Double size)
            {
                this.Group = group;
                this.Index = index;
                this.Label = label;
                this.FontFamily = fontfamily;
                this.Size = size;
            }

            #region ISerializable Members

            public void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                info.AddValue("Group", this.Group, typeof(string));
                info.AddValue("Index", this.Index, typeof(string));
                info.AddValue("Label", this.Label, typeof(string));
                info.AddValue("FontFamily", this.FontFamily, typeof(string));
                info.AddValue("Size", this.Size, typeof(Double));
            }
            #endregion

            /// <summary>
            /// The formatter calls this on load; each key here must match the one written in
            /// GetObjectData, or the read throws.
            /// </summary>
            public LabelItem(SerializationInfo info, StreamingContext context)
            {
                this.Group = (string)info.GetValue("Group", typeof(string));
                this.Index = (string)info.GetValue("Index", typeof(string));
                this.Label = (string)info.GetValue("Label", typeof(string));
                this.FontFamily = (string)info.GetValue("FontFamily", typeof(string));
                this.Size = (double)info.GetValue("Size", typeof(Double));
            }
    }
}
