using System;
using System.Collections.Generic;
using System.IO;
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
                Assert.Same(control, plugin.GetUserControl(pair.Key));
                Ui.Show(control).Close();
                controls.Add(control);
            }
            Assert.Equal(typeof(PluginClass).Assembly.GetName().Version, plugin.GetVersion());

            ArgumentException error = Assert.Throws<ArgumentException>(() => plugin.GetUserControl((UserControlType)99));
            Assert.StartsWith(Resources.ERR_INVALID_USER_CTRL_TYPE, error.Message);

            plugin.Dispose();
            Assert.All(controls, control => Assert.True(control.IsDisposed));
        }

        [Fact]
        public void HelpOpensTheTopicsFileInTheHelpFolder()
        {
            Environment.SetEnvironmentVariable("RTT_HELP_PATH", this.Folder);
            try
            {
                Assert.Equal(Path.Combine(this.Folder, Resources.HELP_FILE_RTT), HelpAdapter.ShowHelp(55820));
                using (PluginClass plugin = new PluginClass(true))
                {
                    foreach (UserControlType type in Enum.GetValues(typeof(UserControlType)))
                    {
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
