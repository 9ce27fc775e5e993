/*
 * ReadConfigFile creates config.xml with defaults when none exists, and another read returns what
 * WriteCheckForUpdatesOnStartupValue wrote. A file that lacks an attribute is replaced on disk by
 * the full defaults, and the values it did hold are dropped too. Each test instance gets its own
 * temp directory, which is removed in Dispose.
 */
using System;
using System.IO;
using Xunit;

namespace DspAmp.Tests
{
    public class XmlConfigTests : IDisposable
    {
        /// <summary>
        /// The trailing separator lets the tests build file paths as dir + "config.xml".
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        public void Dispose()
        {
            // The first test never creates this directory itself; it is there only after
            // ReadConfigFile has created it.
            Directory.Delete(dir, true);
        }

        [Fact]
        public void SettingsFileCreatedWithDefaultsThenOneAttributeRewritten()
        {
            XmlConfig config = XmlConfig.ReadConfigFile(dir, "config.xml");
            Assert.Equal(new[] { "", "en", "yes" }, new[] { config.manufacturer, config.language, config.check_for_updates_on_startup });

            config.WriteCheckForUpdatesOnStartupValue(dir + "config.xml", "no");
            XmlConfig again = XmlConfig.ReadConfigFile(dir, "config.xml");
            Assert.Equal(new[] { "en", "no" }, new[] { again.language, again.check_for_updates_on_startup });
        }

        [Fact]
        public void FileMissingAnAttributeIsReplacedByTheDefaults()
        {
            Directory.CreateDirectory(dir);
            File.WriteAllText(dir + "config.xml", "<config><software manufacturer=\"x\" lang=\"el\"/></config>");
            XmlConfig config = XmlConfig.ReadConfigFile(dir, "config.xml");
            Assert.Equal(new[] { "", "en", "yes" }, new[] { config.manufacturer, config.language, config.check_for_updates_on_startup });
            // The default attribute is written back into the file on disk, not only returned.
            Assert.Contains("check_for_updates_on_startup=\"yes\"", File.ReadAllText(dir + "config.xml"));
        }
    }
}
