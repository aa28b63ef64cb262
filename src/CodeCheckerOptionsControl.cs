using System;
using System.Windows.Forms;
using torneTec.RealTimeTesting.RealTimeTestManager.Core;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation.Properties;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
    /// <summary>
    /// user control for the options of the code checker: its default configuration and its
    /// module paths
    /// </summary>
    public class CodeCheckerOptionsControl : UserControl
    {
        private Plugin plugin;
        private bool loaded;
        private TextBox textBoxModulePaths = new TextBox();

        public CodeCheckerOptionsControl(Plugin plugin)
        {
            this.InitializeComponent();
            this.plugin = plugin;
            this.Controls.Add(DefaultOptionsControl.CreateModulePathBox(this.textBoxModulePaths, new System.Drawing.Point(3, 80)));
        }

        /// <summary>
        /// writes the options once Load has shown the stored ones; each failed write is logged
        /// </summary>
        public void SaveSettings()
        {
            if (this.loaded)
            {
                if (!ConfigurationAdapter.WriteDefaultCodeCheckerConfiguration(this.comboBoxDefaultConfiguration.SelectedIndex))
                {
                    this.LogError(Resources.ERR_CANNOT_SAVE_CONFIG);
                }
                if (!ConfigurationAdapter.WriteCodeCheckerUseGloablModulePaths(this.checkEditUseGlobalModulePaths.Checked))
                {
                    this.LogError(Resources.ERR_CANNOT_SAVE_PATHS_STATE);
                }
                if (!ConfigurationAdapter.WriteModulePaths(DefaultOptionsControl.ToModulePaths(this.textBoxModulePaths.Lines), true))
                {
                    this.LogError(Resources.ERR_CANNOT_SAVE_PATHS);
                }
            }
        }

        public event EventHandler<ButtonClickEventArgs> ButtonClickEvent;

        public void FireButtonClickEvent(object sender, ButtonClickEventArgs args)
        {
            if (this.ButtonClickEvent != null)
            {
                this.ButtonClickEvent(sender, args);
            }
        }

        private void LogError(string message)
        {
            this.plugin.FireNewLogMessageEvent(this, new LogMessageEventArgs(LogLevel.ERROR, Resources.RTTM_LONG_NAME, DateTime.Now,
                string.Empty, string.Empty, message));
        }

        private void CodeCheckerOptionsControl_Load(object sender, EventArgs e)
        {
            int configuration;
            bool useGlobalModulePaths;
            ConfigurationAdapter.ReadDefaultCodeCheckerConfiguration(out configuration);
            // Only the built-in configurations can be the default; anything else shows the first.
            this.comboBoxDefaultConfiguration.SelectedIndex = configuration < this.comboBoxDefaultConfiguration.Items.Count ? configuration : 0;
            ConfigurationAdapter.ReadCodeCheckerUseGloablModulePaths(out useGlobalModulePaths);
            this.checkEditUseGlobalModulePaths.Checked = useGlobalModulePaths;
            string[] paths;
            ConfigurationAdapter.ReadModulePaths(out paths, true);
            this.textBoxModulePaths.Lines = paths;
            this.loaded = true;
        }

        private void CodeCheckerOptionsControl_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpAdapter.ShowHelp(55818);
            hlpevent.Handled = true;
        }

        private void InitializeComponent()
        {
            this.groupBoxCodeChecker = new System.Windows.Forms.GroupBox();
            this.labelDefaultConfiguration = new System.Windows.Forms.Label();
            this.comboBoxDefaultConfiguration = new System.Windows.Forms.ComboBox();
            this.checkEditUseGlobalModulePaths = new DevExpress.XtraEditors.CheckEdit();
            this.groupBoxCodeChecker.SuspendLayout();
            this.SuspendLayout();
            this.labelDefaultConfiguration.AutoSize = true;
            this.labelDefaultConfiguration.Location = new System.Drawing.Point(6, 22);
            this.labelDefaultConfiguration.Text = "Default configuration:";
            this.comboBoxDefaultConfiguration.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDefaultConfiguration.Items.AddRange(new object[] {
            "Critical",
            "Real-Time Test relevant",
            "All checks"});
            this.comboBoxDefaultConfiguration.Location = new System.Drawing.Point(130, 19);
            this.comboBoxDefaultConfiguration.Name = "comboBoxDefaultConfiguration";
            this.comboBoxDefaultConfiguration.Size = new System.Drawing.Size(308, 21);
            this.checkEditUseGlobalModulePaths.Location = new System.Drawing.Point(6, 46);
            this.checkEditUseGlobalModulePaths.Name = "checkEditUseGlobalModulePaths";
            this.checkEditUseGlobalModulePaths.Properties.Caption = "Use global module paths";
            this.checkEditUseGlobalModulePaths.Size = new System.Drawing.Size(432, 19);
            this.groupBoxCodeChecker.Controls.Add(this.labelDefaultConfiguration);
            this.groupBoxCodeChecker.Controls.Add(this.comboBoxDefaultConfiguration);
            this.groupBoxCodeChecker.Controls.Add(this.checkEditUseGlobalModulePaths);
            this.groupBoxCodeChecker.Location = new System.Drawing.Point(3, 3);
            this.groupBoxCodeChecker.Size = new System.Drawing.Size(444, 72);
            this.groupBoxCodeChecker.Text = "Code checker";
            this.Controls.Add(this.groupBoxCodeChecker);
            this.Name = "CodeCheckerOptionsControl";
            this.Size = new System.Drawing.Size(450, 250);
            this.Load += new System.EventHandler(this.CodeCheckerOptionsControl_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.CodeCheckerOptionsControl_HelpRequested);
            this.groupBoxCodeChecker.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBoxCodeChecker;
        private System.Windows.Forms.Label labelDefaultConfiguration;
        private System.Windows.Forms.ComboBox comboBoxDefaultConfiguration;
        private DevExpress.XtraEditors.CheckEdit checkEditUseGlobalModulePaths;
    }
}
