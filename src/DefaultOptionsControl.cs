using System;
using System.ComponentModel;
using System.Windows.Forms;

using torneTec.RealTimeTesting.RealTimeTestManager.Core;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation.Properties;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
    /// <summary>
    /// user control for the global module paths, the user search paths of the bytecode generator
    /// </summary>
    public class DefaultOptionsControl : UserControl
    {
        #region PRIVATE ATTRIBUTES

        private Plugin plugin;                                              // reference to actual plugin

        /// <summary>
        /// Stays false until Load has shown the stored paths, so that SaveSettings doesn't write
        /// the empty box of a control that was never loaded.
        /// </summary>
        private bool loaded;

        #endregion
        #region CONSTRUCTOR

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="plugin">actual plugin</param>
        public DefaultOptionsControl(Plugin plugin)
        {
            this.InitializeComponent();

            this.plugin = plugin;
        }

        #endregion
        #region PUBLIC METHODS

        /// <summary>
        /// writes the module paths once Load has shown the stored ones
        /// </summary>
        public void SaveSettings()
        {
            if (this.loaded && !ConfigurationAdapter.WriteModulePaths(ToModulePaths(this.textBoxModulePaths.Lines), false))
            {
                this.plugin.FireNewLogMessageEvent(this, new LogMessageEventArgs(LogLevel.ERROR, Resources.RTTM_LONG_NAME, DateTime.Now,
                    string.Empty, string.Empty, Resources.ERR_CANNOT_SAVE_PATHS));
            }
        }

        #endregion
        #region PUBLIC EVENTS

        public event EventHandler<ButtonClickEventArgs> ButtonClickEvent;

        public void FireButtonClickEvent(object sender, ButtonClickEventArgs args)
        {
            if (this.ButtonClickEvent != null)
            {
                this.ButtonClickEvent(sender, args);
            }
        }

        #endregion
        #region EVENT HANDLERS

        /// <summary>
        /// on load of default option control set via Configuration adapter saved module paths
        /// </summary>
        /// <param name="sender">actual object</param>
        /// <param name="e">args</param>
        private void DefaultOptionsControl_Load(object sender, EventArgs e)
        {
            string[] paths;
            ConfigurationAdapter.ReadModulePaths(out paths, false);
            this.textBoxModulePaths.Lines = paths;
            this.loaded = true;
        }

        /// <summary>
        /// Handles the HelpRequested event of the DefaultOptionsControl.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="hlpevent">event args</param>
        private void DefaultOptionsControl_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpAdapter.ShowHelp(55817);
            hlpevent.Handled = true;
        }

        #endregion

        #region INTERNAL METHODS

        /// <summary>
        /// the module paths of a text box, one path a line
        /// </summary>
        /// <param name="lines">lines of the text box</param>
        /// <returns>the module paths</returns>
        internal static BindingList<AdditionalModulePath> ToModulePaths(string[] lines)
        {
            BindingList<AdditionalModulePath> modulePaths = new BindingList<AdditionalModulePath>();
            foreach (string line in lines)
            {
                modulePaths.Add(new AdditionalModulePath() { Path = line.Trim() });
            }
            return modulePaths;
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
            this.groupBoxModulePaths = new System.Windows.Forms.GroupBox();
            this.textBoxModulePaths = new System.Windows.Forms.TextBox();
            this.groupBoxModulePaths.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxModulePaths
            // 
            this.groupBoxModulePaths.Controls.Add(this.textBoxModulePaths);
            this.groupBoxModulePaths.Location = new System.Drawing.Point(3, 3);
            this.groupBoxModulePaths.Name = "groupBoxModulePaths";
            this.groupBoxModulePaths.Size = new System.Drawing.Size(444, 237);
            this.groupBoxModulePaths.TabIndex = 0;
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
            this.textBoxModulePaths.Size = new System.Drawing.Size(432, 212);
            this.textBoxModulePaths.TabIndex = 0;
            this.textBoxModulePaths.WordWrap = false;
            // 
            // DefaultOptionsControl
            // 
            this.Controls.Add(this.groupBoxModulePaths);
            this.Name = "DefaultOptionsControl";
            this.Size = new System.Drawing.Size(450, 250);
            this.Load += new System.EventHandler(this.DefaultOptionsControl_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.DefaultOptionsControl_HelpRequested);
            this.groupBoxModulePaths.ResumeLayout(false);
            this.groupBoxModulePaths.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBoxModulePaths;
        private System.Windows.Forms.TextBox textBoxModulePaths;
    }
}
