/*
 * Tests of the language packs and of LanguageHandler's binary and XML file formats. Each test
 * works in a new temporary directory that the constructor creates and Dispose deletes with its
 * contents. Keys flattens a pack to its group/index pairs in item order, so packs can be compared
 * key for key. The checks are: the five built-in packs share keys, a binary file round-trips and
 * is refused after a one-bit change, the XML export and import keep every field, and an unknown
 * font is reported as missing.
 */
using System;
using System.IO;
using System.Linq;
using Language;
using Xunit;

namespace DspAmp.Tests
{
    public class LanguageTests : IDisposable
    {
        /// <summary>
        /// The Guid in the name keeps each test's directory apart from every other.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "langtest-" + Guid.NewGuid().ToString("N"));

        public LanguageTests() { Directory.CreateDirectory(dir); }

        public void Dispose() { Directory.Delete(dir, true); }

        /// <summary>
        /// Keys are joined in item order, so two packs compare equal only if they list the same
        /// keys in the same order.
        /// </summary>
        private static string Keys(LanguagePack p) => string.Join(";", p.Items.Select(i => i.Group + "/" + i.Index));

        [Fact]
        public void FivePacksShareKeysAndLookUp()
        {
            LanguagePack en = English.CreateEnglishLanguagePack();
            LanguagePack[] others = { Japanese.CreateJapaneseLanguagePack(), Greek.CreateGreekLanguagePack(),
                Korean.CreateKoreanLanguagePack(), Chinese.CreateChineseLanguagePack() };
            Assert.Equal("en", en.Code);
            foreach (LanguagePack p in others)
                Assert.Equal(Keys(en), Keys(p));
            Assert.Equal("Load", en.GetItem("01", "0101").Label);
            Assert.Equal("Connection error.", en.GetItem("08", "0701").Label);
            // Every English label is 7-bit ASCII.
            Assert.True(en.Items.All(i => i.Label.All(c => c < 128)));
            // An unknown index gives null.
            Assert.Null(en.GetItem("01", "9999"));
        }

        [Fact]
        public void BinaryPackRoundTripsAndWrongChecksumIsRefused()
        {
            string file = Path.Combine(dir, "jp.lng");
            LanguagePack jp = Japanese.CreateJapaneseLanguagePack();
            Assert.Equal(0, LanguageHandler.SerializeItem(file, jp));
            LanguagePack back = LanguageHandler.LoadLanguagePackage(file);
            Assert.Equal("jp", back.Code);
            Assert.Equal(Keys(jp), Keys(back));
            Assert.Equal(jp.GetItem("08", "0701").Label, back.GetItem("08", "0701").Label);

            byte[] bytes = File.ReadAllBytes(file);
            // This flips the lowest bit of the last byte. Loading must then return null.
            bytes[bytes.Length - 1] ^= 0x01;
            File.WriteAllBytes(file, bytes);
            Assert.Null(LanguageHandler.LoadLanguagePackage(file));
        }

        [Fact]
        public void XmlExportImportRoundTrips()
        {
            string old = Environment.GetEnvironmentVariable("XDG_DESKTOP_DIR");
            // CreateXMLFromLanguagePack writes Name.xml to the desktop folder. On Linux this
            // variable points Environment's Desktop folder into the temporary directory, and
            // finally restores it.
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Path.Combine(dir, "Desktop"));
            try
            {
                LanguagePack jp = Japanese.CreateJapaneseLanguagePack();
                Assert.Equal(0, LanguageHandler.CreateXMLFromLanguagePack(jp));
                string file = Path.Combine(dir, "jp.xml");
                // The exported file is moved to jp.xml before it is imported back.
                File.Move(Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + @"\" + jp.Name + ".xml", file);
                LanguagePack back = LanguageHandler.CreateLanguagePackFromXML(file);
                Assert.Equal(new[] { jp.Code, jp.Name, jp.Version }, new[] { back.Code, back.Name, back.Version });
                // Each item's fields are joined into one string and compared in order, so font
                // family and size are checked too.
                Assert.Equal(jp.Items.Select(i => i.Group + i.Index + i.Label + i.FontFamily + i.Size),
                             back.Items.Select(i => i.Group + i.Index + i.Label + i.FontFamily + i.Size));
            }
            finally { Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", old); }
        }

        [Fact]
        public void MissingFontIsNotInstalled()
        {
            // A made-up family name must report as not installed.
            Assert.False(LanguageHandler.IsFontInstalled("NoSuchFont DspAmp 4711"));
        }
    }
}
