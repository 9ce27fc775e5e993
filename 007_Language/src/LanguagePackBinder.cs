/*
 * Maps type names from a binary pack to local types, accepting only the pack, labels, label arrays
 * and label lists.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Language
{
    internal sealed class LanguagePackBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == typeof(LanguagePack).FullName) return typeof(LanguagePack);
            if (typeName == typeof(LabelItem).FullName) return typeof(LabelItem);
            if (typeName == typeof(LabelItem).FullName + "[]") return typeof(LabelItem[]);
            // Matched by prefix because the generic list's name continues with the item type's
            // assembly details.
            if (typeName != null && typeName.StartsWith("System.Collections.Generic.List`1[[" + typeof(LabelItem).FullName + ",", StringComparison.Ordinal))
                return typeof(List<LabelItem>);
            throw new SerializationException("Unexpected type in language pack: " + typeName);
        }
    }
}
