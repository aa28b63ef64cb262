/*
 * Edits three code checker options held by ConfigurationAdapter: the default configuration as the
 * position in its box, whether global module paths are added, and the checker's own module paths,
 * one a line. Load reads the stored values into the fields and sets loaded, and SaveSettings
 * writes them back only after that. Each write that fails is logged as an error through the
 * plugin, and the other writes still run. ButtonClickEvent is raised only when a caller invokes
 * FireButtonClickEvent.
 */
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
        #region PRIVATE ATTRIBUTES

        /// <summary>
        /// Used only to raise the log messages of failed writes.
        /// </summary>
        private Plugin plugin;                                              // reference to actual plugin

        /// <summary>
        /// Stays false until Load has shown the stored options, so that SaveSettings doesn't write
        /// the designer defaults of a control that was never loaded.
        /// </summary>
        private bool loaded;

        #endregion
        #region CONSTRUCTOR

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="plugin">actual plugin</param>
        public CodeCheckerOptionsControl(Plugin plugin)
        {
            // Runs first, as it creates the fields and attaches the Load and HelpRequested
            // handlers.
            this.InitializeComponent();

            this.plugin = plugin;
        }

        #endregion
        #region PUBLIC METHODS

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
                // true selects the code checker's own path list, the same one Load reads.
                if (!ConfigurationAdapter.WriteModulePaths(DefaultOptionsControl.ToModulePaths(this.textBoxModulePaths.Lines), true))
                {
                    this.LogError(Resources.ERR_CANNOT_SAVE_PATHS);
                }
            }
        }

        #endregion
        #region PUBLIC EVENTS

        public event EventHandler<ButtonClickEventArgs> ButtonClickEvent;

        public void FireButtonClickEvent(object sender, ButtonClickEventArgs args)
        {
            // With no subscriber the call is skipped.
            if (this.ButtonClickEvent != null)
            {
                this.ButtonClickEvent(sender, args);
            }
        }

        #endregion
        #region EVENT HANDLERS

        /// <summary>
        /// on load of code checker option control set via Configuration adapter saved options
        /// </summary>
        /// <param name="sender">actual object</param>
        /// <param name="e">args</param>
        private void CodeCheckerOptionsControl_Load(object sender, EventArgs e)
        {
            int configuration;
            bool useGlobalModulePaths;
            // The returned flags are ignored, so a failed read is not detected here.
            ConfigurationAdapter.ReadDefaultCodeCheckerConfiguration(out configuration);
            // The stored position selects the entry of the same order in the box; a value outside
            // 0 to 3 throws ArgumentOutOfRangeException, and loaded then stays false.
            this.comboBoxDefaultConfiguration.SelectedIndex = configuration;
            ConfigurationAdapter.ReadCodeCheckerUseGloablModulePaths(out useGlobalModulePaths);
            this.checkEditUseGlobalModulePaths.Checked = useGlobalModulePaths;
            string[] paths;
            ConfigurationAdapter.ReadModulePaths(out paths, true);
            this.textBoxModulePaths.Lines = paths;
            // Load runs once, when the control is first shown, so the fields are not read again on
            // later showings.
            this.loaded = true;
        }

        /// <summary>
        /// Handles the HelpRequested event of the CodeCheckerOptionsControl.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="hlpevent">event args</param>
        private void CodeCheckerOptionsControl_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpAdapter.ShowHelp(55818);
            // Handled keeps the request from bubbling to the parent controls.
            hlpevent.Handled = true;
        }

        #endregion

        #region INTERNAL METHODS

        /// <summary>
        /// logs a failed write as an ERROR message through the plugin
        /// </summary>
        /// <param name="message">text of the message</param>
        private void LogError(string message)
        {
            // The message is not tied to a board or sequence, so both are empty; the time is
            // local.
            this.plugin.FireNewLogMessageEvent(this, new LogMessageEventArgs(LogLevel.ERROR, Resources.RTTM_LONG_NAME, DateTime.Now,
                string.Empty, string.Empty, message));
        }

        /// <summary>
        /// disposes the control resources
        /// </summary>
        /// <param name="disposing">true for disposing unmanaged and managed resources; false for disposing unmanaged resources only</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxCodeChecker = new System.Windows.Forms.GroupBox();
            this.labelDefaultConfiguration = new System.Windows.Forms.Label();
            this.comboBoxDefaultConfiguration = new System.Windows.Forms.ComboBox();
            this.checkEditUseGlobalModulePaths = new DevExpress.XtraEditors.CheckEdit();
            this.groupBoxModulePaths = new System.Windows.Forms.GroupBox();
            this.textBoxModulePaths = new System.Windows.Forms.TextBox();
            this.groupBoxCodeChecker.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditUseGlobalModulePaths.Properties)).BeginInit();
            this.groupBoxModulePaths.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxCodeChecker
            // 
            this.groupBoxCodeChecker.Controls.Add(this.labelDefaultConfiguration);
            this.groupBoxCodeChecker.Controls.Add(this.comboBoxDefaultConfiguration);
            this.groupBoxCodeChecker.Controls.Add(this.checkEditUseGlobalModulePaths);
            this.groupBoxCodeChecker.Location = new System.Drawing.Point(3, 3);
            this.groupBoxCodeChecker.Name = "groupBoxCodeChecker";
            this.groupBoxCodeChecker.Size = new System.Drawing.Size(444, 72);
            this.groupBoxCodeChecker.TabIndex = 0;
            this.groupBoxCodeChecker.TabStop = false;
            this.groupBoxCodeChecker.Text = "Code checker";
            // 
            // labelDefaultConfiguration
            // 
            this.labelDefaultConfiguration.AutoSize = true;
            this.labelDefaultConfiguration.Location = new System.Drawing.Point(6, 22);
            this.labelDefaultConfiguration.Name = "labelDefaultConfiguration";
            this.labelDefaultConfiguration.TabIndex = 0;
            this.labelDefaultConfiguration.Text = "Default configuration:";
            // 
            // comboBoxDefaultConfiguration
            // 
            this.comboBoxDefaultConfiguration.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDefaultConfiguration.Items.AddRange(new object[] {
            "Critical",
            "Real-Time Test relevant",
            "All checks",
            "Custom checks"});
            this.comboBoxDefaultConfiguration.Location = new System.Drawing.Point(130, 19);
            this.comboBoxDefaultConfiguration.Name = "comboBoxDefaultConfiguration";
            this.comboBoxDefaultConfiguration.Size = new System.Drawing.Size(308, 21);
            this.comboBoxDefaultConfiguration.TabIndex = 1;
            // 
            // checkEditUseGlobalModulePaths
            // 
            this.checkEditUseGlobalModulePaths.Location = new System.Drawing.Point(6, 46);
            this.checkEditUseGlobalModulePaths.Name = "checkEditUseGlobalModulePaths";
            this.checkEditUseGlobalModulePaths.Properties.Caption = "Use global module paths";
            this.checkEditUseGlobalModulePaths.Size = new System.Drawing.Size(432, 19);
            this.checkEditUseGlobalModulePaths.TabIndex = 2;
            // 
            // groupBoxModulePaths
            // 
            this.groupBoxModulePaths.Controls.Add(this.textBoxModulePaths);
            this.groupBoxModulePaths.Location = new System.Drawing.Point(3, 80);
            this.groupBoxModulePaths.Name = "groupBoxModulePaths";
            this.groupBoxModulePaths.Size = new System.Drawing.Size(444, 160);
            this.groupBoxModulePaths.TabIndex = 1;
            this.groupBoxModulePaths.TabStop = false;
            this.groupBoxModulePaths.Text = "Module paths (one a line)";
            // 
            // textBoxModulePaths
            // 
            this.textBoxModulePaths.AcceptsReturn = true;
            this.textBoxModulePaths.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxModulePaths.Location = new System.Drawing.Point(6, 19);
            this.textBoxModulePaths.Multiline = true;
            this.textBoxModulePaths.Name = "textBoxModulePaths";
            this.textBoxModulePaths.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxModulePaths.Size = new System.Drawing.Size(432, 135);
            this.textBoxModulePaths.TabIndex = 0;
            this.textBoxModulePaths.WordWrap = false;
            // 
            // CodeCheckerOptionsControl
            // 
            this.Controls.Add(this.groupBoxCodeChecker);
            this.Controls.Add(this.groupBoxModulePaths);
            this.Name = "CodeCheckerOptionsControl";
            this.Size = new System.Drawing.Size(450, 250);
            this.Load += new System.EventHandler(this.CodeCheckerOptionsControl_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.CodeCheckerOptionsControl_HelpRequested);
            this.groupBoxCodeChecker.ResumeLayout(false);
            this.groupBoxCodeChecker.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditUseGlobalModulePaths.Properties)).EndInit();
            this.groupBoxModulePaths.ResumeLayout(false);
            this.groupBoxModulePaths.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBoxCodeChecker;
        private System.Windows.Forms.Label labelDefaultConfiguration;
        /// <summary>
        /// Its four entries, in order, give the stored index.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxDefaultConfiguration;
        private DevExpress.XtraEditors.CheckEdit checkEditUseGlobalModulePaths;
        private System.Windows.Forms.GroupBox groupBoxModulePaths;
        /// <summary>
        /// Lines maps each line to one path, in both directions.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxModulePaths;
    }
}
