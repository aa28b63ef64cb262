/*
 * Round-trip tests for the static ConfigurationAdapter. Each test writes values through its Write
 * methods, or plants raw strings through WriteSettings, and then reads them back through the
 * matching Read methods. It checks both the returned success flag and the out values. The planted
 * strings show how the Read methods treat text the adapter did not write, such as a non-numeric
 * index or a flag spelled differently. xUnit builds and disposes a fresh instance of this
 * Settings-derived class for each test, and the asserts on default values expect no earlier values
 * in the store.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using torneTec.Common.Configuration;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation;
using Xunit;

namespace Plugin.Tests
{
    public class ConfigurationAdapterTests : Settings
    {
        /// <summary>
        /// Writes one raw string under a section and name without going through
        /// ConfigurationAdapter, so a test can plant values the adapter would never write. Save
        /// follows WriteString so the value is persisted before the adapter reads that section.
        /// </summary>
        private static void Store(string section, string name, string value)
        {
            WriteSettings writer = new WriteSettings();
            writer.WriteString(section, name, value);
            writer.Save();
        }

        /// <summary>
        /// WriteModulePaths takes a BindingList of AdditionalModulePath rather than plain strings,
        /// so each string is wrapped in order. Paths() with no arguments gives an empty list.
        /// </summary>
        private static BindingList<AdditionalModulePath> Paths(params string[] paths)
        {
            return new BindingList<AdditionalModulePath>(paths.Select(p => new AdditionalModulePath() { Path = p }).ToList());
        }

        [Fact]
        public void EverySettingIsReadBackAsItWasWritten()
        {
            // All writes come first, so each read below also shows that later writes to other keys
            // left the earlier value in place.
            Assert.True(ConfigurationAdapter.WriteRecentFiles(new List<string>() { "a.py", "b.bcg" }));
            Assert.True(ConfigurationAdapter.WriteModulePaths(Paths("/lib/global"), false));
            // The bool picks the list: false stores the global module paths and true stores the
            // code checker's. The two reads below show that one does not overwrite the other.
            Assert.True(ConfigurationAdapter.WriteModulePaths(Paths("/lib/checker"), true));
            Assert.True(ConfigurationAdapter.WriteLayout("docking", "bars"));
            Assert.True(ConfigurationAdapter.WriteDefaultCodeCheckerConfiguration(2));
            Assert.True(ConfigurationAdapter.WriteSaveViewSettings(true));
            // The two flags are stored separately, so true and false come back as first true and
            // second false, not as one shared value.
            Assert.True(ConfigurationAdapter.WriteSeekPlatformsOnStartup(true, false));
            Assert.True(ConfigurationAdapter.WriteCodeCheckerUseGloablModulePaths(true));
            Assert.True(ConfigurationAdapter.WriteEditorPath("/usr/bin/editor"));
            Assert.True(ConfigurationAdapter.WriteUnzipDemosOnStart(true));

            string[] strings;
            Assert.True(ConfigurationAdapter.ReadRecentFiles(out strings));
            Assert.Equal(new[] { "a.py", "b.bcg" }, strings);
            Assert.True(ConfigurationAdapter.ReadModulePaths(out strings, false));
            Assert.Equal(new[] { "/lib/global" }, strings);
            Assert.True(ConfigurationAdapter.ReadModulePaths(out strings, true));
            Assert.Equal(new[] { "/lib/checker" }, strings);
            string docking, bars, editor;
            Assert.True(ConfigurationAdapter.ReadLayout(out docking, out bars));
            // Joining the two out values lets one assert check both of them and their order.
            Assert.Equal("docking|bars", docking + "|" + bars);
            int configuration;
            Assert.True(ConfigurationAdapter.ReadDefaultCodeCheckerConfiguration(out configuration));
            Assert.Equal(2, configuration);
            bool first, second;
            Assert.True(ConfigurationAdapter.ReadSaveViewSettings(out first) && first);
            Assert.True(ConfigurationAdapter.ReadSeekPlatformsOnStartup(out first, out second));
            Assert.True(first && !second);
            Assert.True(ConfigurationAdapter.ReadCodeCheckerUseGloablModulePaths(out first) && first);
            Assert.True(ConfigurationAdapter.ReadEditorPath(out editor));
            Assert.Equal("/usr/bin/editor", editor);
            // ReadUnzipDemosOnStart returns the flag itself instead of a success flag plus an out
            // value.
            Assert.True(ConfigurationAdapter.ReadUnzipDemosOnStart());
        }

        [Fact]
        public void ListsSkipEmptyEntriesAndAShorterListLeavesNoOldEntries()
        {
            string[] read;
            // Empty and null entries are dropped while the order is kept: five entries go in and
            // three come out.
            ConfigurationAdapter.WriteRecentFiles(new List<string>() { "a.py", "", null, "b.py", "c.py" });
            ConfigurationAdapter.ReadRecentFiles(out read);
            Assert.Equal(new[] { "a.py", "b.py", "c.py" }, read);
            // A one-entry list written after a three-entry list reads back as one entry, so the
            // write replaces the stored list instead of overwriting only its first slots.
            ConfigurationAdapter.WriteRecentFiles(new List<string>() { "d.py" });
            ConfigurationAdapter.ReadRecentFiles(out read);
            Assert.Equal(new[] { "d.py" }, read);

            // The empty string between the two paths is dropped here as well.
            ConfigurationAdapter.WriteModulePaths(Paths("/one", "", "/two"), true);
            ConfigurationAdapter.ReadModulePaths(out read, true);
            Assert.Equal(new[] { "/one", "/two" }, read);
            // An empty list clears the stored paths. The read still yields an array, because
            // Assert.Empty would throw on null.
            ConfigurationAdapter.WriteModulePaths(Paths(), true);
            ConfigurationAdapter.ReadModulePaths(out read, true);
            Assert.Empty(read);
        }

        [Fact]
        public void DisclaimerIsAcceptedOnlyForTheStoredInstallation()
        {
            Version version = new Version(2, 4, 1);
            // Nothing is stored yet, so no version is accepted.
            Assert.False(ConfigurationAdapter.CheckDisclaimerAccept(version));

            // Storing the installation makes exactly that version accepted. 2.5 differs from
            // 2.4.1, so it is refused.
            Assert.True(ConfigurationAdapter.WriteCurrentRTTMInstallation(version));
            Assert.True(ConfigurationAdapter.CheckDisclaimerAccept(version));
            Assert.False(ConfigurationAdapter.CheckDisclaimerAccept(new Version(2, 5)));

            // A stored Id that is not valid Base64 makes the read return false, and the disclaimer
            // check then refuses even the matching version.
            Store("RealTimeTestManager\\CurrentRTTMInstallation", "Id", "not base64!");
            string read;
            Assert.False(ConfigurationAdapter.ReadCurrentRTTMInstallation(out read));
            Assert.False(ConfigurationAdapter.CheckDisclaimerAccept(version));
        }

        [Fact]
        public void FlagsAreTrueOnlyForTheExactStoredValue()
        {
            bool value, second;
            // With nothing stored, both platform-seek flags read as true.
            Assert.True(ConfigurationAdapter.ReadSeekPlatformsOnStartup(out value, out second));
            Assert.True(value && second);

            // Stored text other than the text the adapter writes for true reads as false, even
            // "2".
            Store("RealTimeTestManager\\View", "SaveSettings", "2");
            ConfigurationAdapter.ReadSaveViewSettings(out value);
            Assert.False(value);

            // "True" reads as false, so the match against the adapter's own text is exact. Writing
            // false afterwards also reads back as false.
            Store("RealTimeTestManager\\General", "UnzipDemosOnStart", "True");
            Assert.False(ConfigurationAdapter.ReadUnzipDemosOnStart());
            ConfigurationAdapter.WriteUnzipDemosOnStart(false);
            Assert.False(ConfigurationAdapter.ReadUnzipDemosOnStart());

            // A non-numeric stored index makes the read return false.
            Store("RealTimeTestManager\\CodeChecker", "DefaultConfiguration", "not a number");
            int configuration;
            Assert.False(ConfigurationAdapter.ReadDefaultCodeCheckerConfiguration(out configuration));
        }
    }
}
