/*
 * Tests the plug-in object itself. The tests check which control it builds for each
 * UserControlType, that it reuses and later disposes those controls, and that a connected board
 * reaches the sequence view and the log. They also check the about panel's labels and F1 on every
 * control. Each test builds its own plug-in. The constructor's bool is the switch that
 * SequenceTests passes as codeChecker, and the about test uses false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using torneTec.RealTimeTesting.RealTimeTestManager.Core;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Contracts;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation.Properties;
using Xunit;
using PluginClass = torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation.Plugin;

namespace Plugin.Tests
{
    public class PluginTests : Settings
    {
        [Fact]
        public void EachControlTypeIsBuiltOnceAndReleasedWithThePlugin()
        {
            // One entry per control type. The count check below fails when the enum gains a member
            // that is not listed here.
            Dictionary<UserControlType, Type> expected = new Dictionary<UserControlType, Type>()
            {
                { UserControlType.ABOUT, typeof(AboutControl) },
                { UserControlType.CODE_CHECKER, typeof(CodeCheckerControl) },
                { UserControlType.CODE_CHECKER_OPTIONS, typeof(CodeCheckerOptionsControl) },
                { UserControlType.CODE_CHECKER_RESULT, typeof(CodeCheckerResultControl) },
                { UserControlType.CREATE_SEQUENCE, typeof(CreateSequenceControl) },
                { UserControlType.DEFAULT_OPTIONS, typeof(DefaultOptionsControl) },
                { UserControlType.GENERAL_OPTIONS, typeof(GeneralOptionsControl) },
                { UserControlType.LOGVIEW, typeof(LogViewControl) },
                { UserControlType.SEQUENCE, typeof(SequenceControl) },
                { UserControlType.VIEW_OPTIONS, typeof(ViewOptionsControl) },
                { UserControlType.PLATFORM_MGMT_OPTIONS, typeof(PlatformManagementOptionsControl) },
            };
            Assert.Equal(expected.Count, Enum.GetValues(typeof(UserControlType)).Length);
            PluginClass plugin = new PluginClass(true);
            List<UserControl> controls = new List<UserControl>();
            foreach (KeyValuePair<UserControlType, Type> pair in expected)
            {
                UserControl control = plugin.GetUserControl(pair.Key);
                Assert.IsType(pair.Value, control);
                // A second request returns the same instance, so each control is built once per
                // plug-in.
                Assert.Same(control, plugin.GetUserControl(pair.Key));
                // Showing the control gives it a form. The control is removed before the form
                // closes, because closing a shown form disposes its children. The IsDisposed check
                // below then reflects only the plug-in's Dispose.
                Form form = Ui.Show(control);
                form.Controls.Remove(control);
                form.Close();
                controls.Add(control);
            }
            // GetVersion reports the version of the plug-in's own assembly.
            Assert.Equal(typeof(PluginClass).Assembly.GetName().Version, plugin.GetVersion());

            // 99 is outside the listed values. ArgumentException can append a parameter note to
            // its message, so only the start is compared.
            ArgumentException error = Assert.Throws<ArgumentException>(() => plugin.GetUserControl((UserControlType)99));
            Assert.StartsWith(Resources.ERR_INVALID_USER_CTRL_TYPE, error.Message);

            plugin.Dispose();
            // Disposing the plug-in disposed every control it had built.
            Assert.All(controls, control => Assert.True(control.IsDisposed));
        }

        [Fact]
        public void ConnectedBoardsShowInTheSequenceViewAndTheServerLogReachesTheHost()
        {
            using (PluginClass plugin = new PluginClass(true))
            {
                List<LogMessageEventArgs> log = new List<LogMessageEventArgs>();
                plugin.NewLogMessageEvent += (sender, e) => log.Add(e);
                SequenceControl view = (SequenceControl)plugin.GetUserControl(UserControlType.SEQUENCE);
                Ui.Show(view);

                // After Connect and AccessBoard, the board appears both in BoardNames and as the
                // single row of the boards grid, and at least one INFO message is logged.
                plugin.Connect("MicroAutoBox II", BoardType.MicroAutoBoxII);
                plugin.AccessBoard("MicroAutoBox II", BoardType.MicroAutoBoxII);
                Assert.Equal(new[] { "MicroAutoBox II" }, view.BoardNames);
                DevExpress.XtraGrid.Views.Grid.GridView boards = Ui.Get<DevExpress.XtraGrid.Views.Grid.GridView>(view, "gridViewBoards");
                Ui.WaitFor(() => boards.RowCount == 1);
                Assert.Equal("MicroAutoBox II", boards.GetRowCellDisplayText(0, boards.Columns[0]));
                Assert.Contains(log, e => e.LogLevel == LogLevel.INFO);

                log.Clear();
                // Accessing a board that is not connected logs exactly one ERROR.
                plugin.AccessBoard("other", BoardType.MicroAutoBoxII);
                Assert.Single(log, e => e.LogLevel == LogLevel.ERROR);

                // Disconnect removes the board from the names list and from the grid.
                plugin.Disconnect("MicroAutoBox II");
                Assert.Empty(view.BoardNames);
                Ui.WaitFor(() => boards.RowCount == 0);
                Assert.Equal(0, boards.RowCount);
            }
        }

        [Fact]
        public void AboutShowsTheVersionItIsGiven()
        {
            using (PluginClass plugin = new PluginClass(false))
            {
                Control about = plugin.GetUserControl(UserControlType.ABOUT);
                string[] texts = about.Controls.OfType<Label>().Select(label => label.Text).ToArray();
                Assert.Equal(new[] { Resources.ABOUT_CONTROL_NAME, plugin.GetVersion().ToString(), Resources.ABOUT_CONTROL_COPYRIGHT }, texts);
                Assert.NotNull(about.Controls.OfType<PictureBox>().Single().Image);
            }
        }

        [Fact]
        public void F1OnEachControlOpensItsHelpTopic()
        {
            // Points help at the test folder. The finally clears the variable so that later tests
            // in the process do not see it.
            Environment.SetEnvironmentVariable("RTT_HELP_PATH", this.Folder);
            try
            {
                using (PluginClass plugin = new PluginClass(true))
                {
                    foreach (UserControlType type in Enum.GetValues(typeof(UserControlType)))
                    {
                        // No assertion follows: the test passes when F1 on every control type
                        // completes without an exception.
                        Ui.PressF1(plugin.GetUserControl(type));
                    }
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("RTT_HELP_PATH", null);
            }
        }
    }
}
