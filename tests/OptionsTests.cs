/*
 * Tests the options panels that the plug-in hands out. Each panel is expected to read its settings
 * from ConfigurationAdapter when shown and write them back in SaveSettings. A failed save is
 * expected as an ERROR log message, not as an exception. One plug-in per test instance sends every
 * log event into the log list. BreakTheStore redirects the settings file so that the next
 * SaveSettings fails, and each test then checks the exact message or messages logged. Dispose
 * releases the plug-in before the base cleanup runs.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using torneTec.RealTimeTesting.RealTimeTestManager.Core;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Contracts;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation.Properties;
using Xunit;
using PluginClass = torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation.Plugin;

namespace Plugin.Tests
{
    public class OptionsTests : Settings
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own plug-in and log.
        /// </summary>
        private readonly PluginClass plugin = new PluginClass(true);
        private readonly List<LogMessageEventArgs> log = new List<LogMessageEventArgs>();

        public OptionsTests()
        {
            this.plugin.NewLogMessageEvent += (sender, e) => this.log.Add(e);
        }

        public override void Dispose()
        {
            this.plugin.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// C# allows an explicit conversion to T only from T's constraint type or its bases, so the
        /// UserControl is cast through Control. Showing the control is what lets a panel read its
        /// stored settings.
        /// </summary>
        private T Open<T>(UserControlType type) where T : Control
        {
            T control = (T)(Control)this.plugin.GetUserControl(type);
            Ui.Show(control);
            return control;
        }

        /// <summary>
        /// Points the store at a folder that is a file, so that every write fails.
        /// </summary>
        private void BreakTheStore()
        {
            // Only the environment variable changes. The panel keeps the values in its controls,
            // so the next SaveSettings tries to write them into the blocked path.
            System.Environment.SetEnvironmentVariable("RTT_SETTINGS_FILE", Path.Combine(this.File("blocker"), "settings.xml"));
        }

        [Fact]
        public void ViewOptionsAreReadOnLoadAndSavedOnlyOnceLoaded()
        {
            // Not shown yet, so nothing is loaded. SaveSettings must then leave the stored value
            // at its default of false.
            ViewOptionsControl unshown = (ViewOptionsControl)this.plugin.GetUserControl(UserControlType.VIEW_OPTIONS);
            unshown.SaveSettings();
            bool value;
            ConfigurationAdapter.ReadSaveViewSettings(out value);
            Assert.False(value);

            // Written before the panel is shown, so loading picks up true.
            ConfigurationAdapter.WriteSaveViewSettings(true);
            Ui.Show(unshown);
            CheckEdit check = Ui.Get<CheckEdit>(unshown, "checkEditSaveViewSettings");
            Assert.True(check.Checked);
            check.Checked = false;
            unshown.SaveSettings();
            ConfigurationAdapter.ReadSaveViewSettings(out value);
            Assert.False(value);

            this.BreakTheStore();
            // Single shows that the failed save logged exactly one message.
            unshown.SaveSettings();
            Assert.Equal(Resources.ERR_CANNOT_SAVE_VIEW_SETTINGS_STATE, this.log.Single().Message);
            Assert.Equal(LogLevel.ERROR, this.log.Single().LogLevel);
        }

        [Fact]
        public void PlatformOptionsKeepTheNetworkBoxBehindTheFirst()
        {
            // Both flags are true, so the network box starts checked and enabled.
            ConfigurationAdapter.WriteSeekPlatformsOnStartup(true, true);
            PlatformManagementOptionsControl control = this.Open<PlatformManagementOptionsControl>(UserControlType.PLATFORM_MGMT_OPTIONS);
            CheckEdit seek = Ui.Get<CheckEdit>(control, "checkEditPlatformSeekOnStart");
            CheckEdit net = Ui.Get<CheckEdit>(control, "checkEditPlatformSeekOnStartForNet");
            Assert.True(seek.Checked && net.Checked && net.Enabled);

            // Unchecking the first box unchecks and disables the network box at once, before any
            // save.
            seek.Checked = false;
            Assert.False(net.Checked || net.Enabled);
            control.SaveSettings();
            bool first, second;
            ConfigurationAdapter.ReadSeekPlatformsOnStartup(out first, out second);
            // Both values are stored as false, because the disabled network box is saved
            // unchecked.
            Assert.False(first || second);

            this.BreakTheStore();
            control.SaveSettings();
            Assert.Equal(Resources.ERR_CANNOT_SAVE_SEEK_PLATFORMS_ON_STARTUP_STATE, this.log.Single().Message);
        }

        [Fact]
        public void CodeCheckerOptionsAreReadOnLoadAndSaved()
        {
            // Stored index 1 shows as SelectedIndex 1, so the combo box order matches the stored
            // number.
            ConfigurationAdapter.WriteDefaultCodeCheckerConfiguration(1);
            ConfigurationAdapter.WriteCodeCheckerUseGloablModulePaths(true);
            // true selects the code checker's own path list. DefaultOptionsControl shows the
            // global one.
            ConfigurationAdapter.WriteModulePaths(new BindingList<AdditionalModulePath>() { new AdditionalModulePath() { Path = "/checker" } }, true);
            CodeCheckerOptionsControl control = this.Open<CodeCheckerOptionsControl>(UserControlType.CODE_CHECKER_OPTIONS);
            ComboBox configuration = Ui.Get<ComboBox>(control, "comboBoxDefaultConfiguration");
            CheckEdit useGlobal = Ui.Get<CheckEdit>(control, "checkEditUseGlobalModulePaths");
            TextBox paths = Ui.Get<TextBox>(control, "textBoxModulePaths");
            Assert.Equal(1, configuration.SelectedIndex);
            Assert.True(useGlobal.Checked);
            Assert.Equal(new[] { "/checker" }, paths.Lines);

            configuration.SelectedIndex = 2;
            useGlobal.Checked = false;
            // On save, the blank line is dropped and the spaces around " /more " are trimmed, so
            // two paths are stored.
            paths.Lines = new[] { "/checker", "", " /more " };
            control.SaveSettings();
            int index;
            bool value;
            string[] stored;
            ConfigurationAdapter.ReadDefaultCodeCheckerConfiguration(out index);
            ConfigurationAdapter.ReadCodeCheckerUseGloablModulePaths(out value);
            ConfigurationAdapter.ReadModulePaths(out stored, true);
            Assert.Equal(2, index);
            Assert.False(value);
            Assert.Equal(new[] { "/checker", "/more" }, stored);

            this.BreakTheStore();
            control.SaveSettings();
            // One failed save logs three errors in the order configuration, use-global state,
            // paths. So the panel tries each write even after an earlier one fails.
            Assert.Equal(new[] { Resources.ERR_CANNOT_SAVE_CONFIG, Resources.ERR_CANNOT_SAVE_PATHS_STATE, Resources.ERR_CANNOT_SAVE_PATHS }, this.log.Select(e => e.Message));
        }

        [Fact]
        public void DefaultOptionsKeepTheGlobalModulePaths()
        {
            // false stores the global list, which this panel shows one path per line.
            ConfigurationAdapter.WriteModulePaths(new BindingList<AdditionalModulePath>() { new AdditionalModulePath() { Path = "/global" } }, false);
            DefaultOptionsControl control = this.Open<DefaultOptionsControl>(UserControlType.DEFAULT_OPTIONS);
            TextBox paths = Ui.Get<TextBox>(control, "textBoxModulePaths");
            Assert.Equal(new[] { "/global" }, paths.Lines);

            // Setting Text replaces every line with the single new path.
            paths.Text = "/changed";
            control.SaveSettings();
            string[] stored;
            ConfigurationAdapter.ReadModulePaths(out stored, false);
            Assert.Equal(new[] { "/changed" }, stored);

            this.BreakTheStore();
            control.SaveSettings();
            Assert.Equal(Resources.ERR_CANNOT_SAVE_PATHS, this.log.Single().Message);
        }

        [Fact]
        public void GeneralOptionsKeepTheEditorAndTheDemos()
        {
            ConfigurationAdapter.WriteEditorPath("/usr/bin/editor");
            ConfigurationAdapter.WriteUnzipDemosOnStart(true);
            GeneralOptionsControl control = this.Open<GeneralOptionsControl>(UserControlType.GENERAL_OPTIONS);
            ButtonEdit editor = Ui.Get<ButtonEdit>(control, "buttonEditEditorPath");
            CheckEdit unzip = Ui.Get<CheckEdit>(control, "checkEditUnzipDemosOnStart");
            Assert.Equal("/usr/bin/editor", editor.Text);
            Assert.True(unzip.Checked);

            editor.Text = "/opt/editor";
            unzip.Checked = false;
            control.SaveSettings();
            string path;
            ConfigurationAdapter.ReadEditorPath(out path);
            Assert.Equal("/opt/editor", path);
            Assert.False(ConfigurationAdapter.ReadUnzipDemosOnStart());

            // The editor path and the demos flag fail together but log one combined message.
            this.BreakTheStore();
            control.SaveSettings();
            Assert.Equal(Resources.ERR_CANNOT_SAVE_GENERAL_OPTIONS, this.log.Single().Message);
        }
    }
}
