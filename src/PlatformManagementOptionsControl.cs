/*
 * Shows and stores the platform seeking options as two check boxes, the second of which depends on
 * the first. The Load handler reads the stored pair through ConfigurationAdapter and only then
 * sets the loaded flag, and SaveSettings writes the pair back only once that flag is set. A failed
 * write is not thrown but reported as an error through the owning plugin's log message event. Help
 * requests on the control and on each check box open their own help topic.
 */
using System;
using System.Windows.Forms;

using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation.Properties;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
    /// <summary>
    /// user control class for the options of platform management
    /// </summary>
    public class PlatformManagementOptionsControl : UserControl
    {
        #region PRIVATE ATTRIBUTES

        /// <summary>
        /// Used only to raise log messages through the plugin's event when saving fails.
        /// </summary>
        private Plugin plugin;                                              // reference to actual plugin

        /// <summary>
        /// Set at the end of the Load handler; until then the check boxes hold designer defaults,
        /// not stored values.
        /// </summary>
        private bool loaded;

        #endregion
        #region CONSTRUCTOR

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="plugin">actual plugin</param>
        public PlatformManagementOptionsControl(Plugin plugin)
        {
            this.InitializeComponent();

            this.plugin = plugin;
        }

        #endregion
        #region PUBLIC METHODS

        /// <summary>
        /// saves the part of the options that can be saved in the right click menu
        /// </summary>
        public void SaveSettings()
        {
            // Saving before Load ran would overwrite the stored settings with the unchecked
            // defaults, so nothing is written then.
            if (this.loaded == true)
            {
                // The writer reports failure by returning false instead of throwing, so the
                // outcome is checked here.
                if (ConfigurationAdapter.WriteSeekPlatformsOnStartup(this.checkEditPlatformSeekOnStart.Checked, this.checkEditPlatformSeekOnStartForNet.Checked) == false)
                {
                    // Board and sequence fields are left empty because the message concerns the
                    // options, not a board or sequence.
                    this.plugin.FireNewLogMessageEvent(this, new Core.LogMessageEventArgs(Core.LogLevel.ERROR, Resources.RTTM_LONG_NAME, DateTime.Now,
                        string.Empty, string.Empty, Resources.ERR_CANNOT_SAVE_SEEK_PLATFORMS_ON_STARTUP_STATE));
                }
            }
        }

        #endregion
        #region PUBLIC EVENTS

        public event EventHandler<ButtonClickEventArgs> ButtonClickEvent;

        public void FireButtonClickEvent(object sender, ButtonClickEventArgs args)
        {
            // With no subscribers the event is null and invoking it would throw.
            if (this.ButtonClickEvent != null)
            {
                this.ButtonClickEvent(sender, args);
            }
        }

        #endregion
        #region EVENT HANDLERS

        /// <summary>
        /// on load of view option control set via Configuration adapter saved states
        /// </summary>
        /// <param name="sender">actual object</param>
        /// <param name="e">args</param>
        private void PlatformManagementOptionsControl_Load(object sender, EventArgs e)
        {
            // If reading fails, both options fall back to unchecked rather than keeping whatever
            // the boxes showed.
            if (ConfigurationAdapter.ReadSeekPlatformsOnStartup(out bool seekPlatformsOnStartup, out bool seekPlatformsOnStartupForNet))
            {
                // The main box is set first so that, when it turns true, its CheckedChanged
                // handler enables the dependent box before that box receives its stored value.
                this.checkEditPlatformSeekOnStart.Checked = seekPlatformsOnStartup;
                this.checkEditPlatformSeekOnStartForNet.Checked = seekPlatformsOnStartupForNet;
            }
            else
            {
                this.checkEditPlatformSeekOnStart.Checked = false;
                this.checkEditPlatformSeekOnStartForNet.Checked = false;
            }
            this.loaded = true;
        }

        private void checkEditPlatformSeekOnStart_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking the main option also clears the dependent one, so a dependent setting can
            // never be saved as true while the main one is false.
            if (this.checkEditPlatformSeekOnStart.Checked == false)
            {
                this.checkEditPlatformSeekOnStartForNet.Checked = false;
                this.checkEditPlatformSeekOnStartForNet.Enabled = false;
            }
            else
            {
                this.checkEditPlatformSeekOnStartForNet.Enabled = true;
            }
        }

        /// <summary>
        /// Handles the HelpRequested event of the PlatformManagementOptionsControl.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="hlpevent">event args</param>
        private void PlatformManagementOptionsControl_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpAdapter.ShowHelp(55819);
            // Marking the event handled stops it bubbling up to the parent, so only this topic
            // opens and not the parent's topic as well.
            hlpevent.Handled = true;
        }

        /// <summary>
        /// Handles the HelpRequested event of the checkEditPlatformSeekOnStart.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="hlpevent">event args</param>
        private void checkEditPlatformSeekOnStart_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpAdapter.ShowHelp(55825);
            hlpevent.Handled = true;
        }

        /// <summary>
        /// Handles the HelpRequested event of the checkEditPlatformSeekOnStartForNet.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="hlpevent">event args</param>
        private void checkEditPlatformSeekOnStartForNet_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpAdapter.ShowHelp(55826);
            hlpevent.Handled = true;
        }
        #endregion

        #region INTERNAL METHODS

        /// <summary>
        /// disposes the control resources
        /// </summary>
        /// <param name="disposing">true for disposing unmanaged and managed resources; false for disposing unmanaged resources only</param>
        protected override void Dispose(bool disposing)
        {
            // The container may be null, so it is disposed only when present and only on explicit
            // disposal.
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
            this.checkEditPlatformSeekOnStart = new DevExpress.XtraEditors.CheckEdit();
            this.groupBoxPlatformSeeking = new System.Windows.Forms.GroupBox();
            this.checkEditPlatformSeekOnStartForNet = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditPlatformSeekOnStart.Properties)).BeginInit();
            this.groupBoxPlatformSeeking.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditPlatformSeekOnStartForNet.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // checkEditPlatformSeekOnStart
            // 
            this.checkEditPlatformSeekOnStart.Location = new System.Drawing.Point(6, 19);
            this.checkEditPlatformSeekOnStart.Name = "checkEditPlatformSeekOnStart";
            this.checkEditPlatformSeekOnStart.Properties.Caption = "Seek connected platforms on startup";
            this.checkEditPlatformSeekOnStart.Size = new System.Drawing.Size(432, 19);
            this.checkEditPlatformSeekOnStart.TabIndex = 0;
            this.checkEditPlatformSeekOnStart.CheckedChanged += new System.EventHandler(this.checkEditPlatformSeekOnStart_CheckedChanged);
            this.checkEditPlatformSeekOnStart.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.checkEditPlatformSeekOnStart_HelpRequested);
            // 
            // groupBoxPlatformSeeking
            // 
            this.groupBoxPlatformSeeking.Controls.Add(this.checkEditPlatformSeekOnStartForNet);
            this.groupBoxPlatformSeeking.Controls.Add(this.checkEditPlatformSeekOnStart);
            this.groupBoxPlatformSeeking.Location = new System.Drawing.Point(3, 3);
            this.groupBoxPlatformSeeking.Name = "groupBoxPlatformSeeking";
            this.groupBoxPlatformSeeking.Size = new System.Drawing.Size(444, 69);
            this.groupBoxPlatformSeeking.TabIndex = 1;
            this.groupBoxPlatformSeeking.TabStop = false;
            this.groupBoxPlatformSeeking.Text = "Platform seeking";
            // 
            // checkEditPlatformSeekOnStartForNet
            // 
            this.checkEditPlatformSeekOnStartForNet.Enabled = false;
            this.checkEditPlatformSeekOnStartForNet.Location = new System.Drawing.Point(23, 44);
            this.checkEditPlatformSeekOnStartForNet.Name = "checkEditPlatformSeekOnStartForNet";
            this.checkEditPlatformSeekOnStartForNet.Properties.Caption = "Seek MicroAutoBox II";
            this.checkEditPlatformSeekOnStartForNet.Size = new System.Drawing.Size(415, 19);
            this.checkEditPlatformSeekOnStartForNet.TabIndex = 0;
            this.checkEditPlatformSeekOnStartForNet.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.checkEditPlatformSeekOnStartForNet_HelpRequested);
            // 
            // PlatformManagementOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxPlatformSeeking);
            this.MaximumSize = new System.Drawing.Size(450, 250);
            this.MinimumSize = new System.Drawing.Size(450, 250);
            this.Name = "PlatformManagementOptionsControl";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.Size = new System.Drawing.Size(450, 250);
            this.Load += new System.EventHandler(this.PlatformManagementOptionsControl_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.PlatformManagementOptionsControl_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.checkEditPlatformSeekOnStart.Properties)).EndInit();
            this.groupBoxPlatformSeeking.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEditPlatformSeekOnStartForNet.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.CheckEdit checkEditPlatformSeekOnStart;
        private System.Windows.Forms.GroupBox groupBoxPlatformSeeking;
        private DevExpress.XtraEditors.CheckEdit checkEditPlatformSeekOnStartForNet;
    }
}
