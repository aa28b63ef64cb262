using System;
using System.Windows.Forms;

using DevExpress.XtraEditors.Controls;
using torneTec.RealTimeTesting.RealTimeTestManager.Core;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation.Properties;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
    /// <summary>
    /// user control for the general options: the editor and the demos
    /// </summary>
    public class GeneralOptionsControl : UserControl
    {
        #region PRIVATE ATTRIBUTES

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
        public GeneralOptionsControl(Plugin plugin)
        {
            this.InitializeComponent();

            this.plugin = plugin;
        }

        #endregion
        #region PUBLIC METHODS

        /// <summary>
        /// writes the options once Load has shown the stored ones
        /// </summary>
        public void SaveSettings()
        {
            if (this.loaded)
            {
                bool success = ConfigurationAdapter.WriteEditorPath(this.buttonEditEditorPath.Text);
                success &= ConfigurationAdapter.WriteUnzipDemosOnStart(this.checkEditUnzipDemosOnStart.Checked);
                if (!success)
                {
                    this.plugin.FireNewLogMessageEvent(this, new LogMessageEventArgs(LogLevel.ERROR, Resources.RTTM_LONG_NAME, DateTime.Now,
                        string.Empty, string.Empty, Resources.ERR_CANNOT_SAVE_GENERAL_OPTIONS));
                }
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
        /// on load of general option control set via Configuration adapter saved options
        /// </summary>
        /// <param name="sender">actual object</param>
        /// <param name="e">args</param>
        private void GeneralOptionsControl_Load(object sender, EventArgs e)
        {
            string editorPath;
            ConfigurationAdapter.ReadEditorPath(out editorPath);
            this.buttonEditEditorPath.Text = editorPath;
            this.checkEditUnzipDemosOnStart.Checked = ConfigurationAdapter.ReadUnzipDemosOnStart();
            this.loaded = true;
        }

        /// <summary>
        /// Handles the ButtonClick event of the buttonEditEditorPath: the ellipsis chooses the
        /// editor in a file dialog.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event args</param>
        private void buttonEditEditorPath_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == ButtonPredefines.Ellipsis)
            {
                OpenFileDialog fileDialog = new OpenFileDialog();
                fileDialog.CheckFileExists = true;
                if (DialogResult.OK == fileDialog.ShowDialog())
                {
                    this.buttonEditEditorPath.Text = fileDialog.FileName;
                }
            }
        }

        /// <summary>
        /// Handles the HelpRequested event of the GeneralOptionsControl.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="hlpevent">event args</param>
        private void GeneralOptionsControl_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpAdapter.ShowHelp(55816);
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
            this.groupBoxGeneral = new System.Windows.Forms.GroupBox();
            this.labelEditorPath = new System.Windows.Forms.Label();
            this.buttonEditEditorPath = new DevExpress.XtraEditors.ButtonEdit();
            this.checkEditUnzipDemosOnStart = new DevExpress.XtraEditors.CheckEdit();
            this.groupBoxGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditEditorPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditUnzipDemosOnStart.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxGeneral
            // 
            this.groupBoxGeneral.Controls.Add(this.labelEditorPath);
            this.groupBoxGeneral.Controls.Add(this.buttonEditEditorPath);
            this.groupBoxGeneral.Controls.Add(this.checkEditUnzipDemosOnStart);
            this.groupBoxGeneral.Location = new System.Drawing.Point(3, 3);
            this.groupBoxGeneral.Name = "groupBoxGeneral";
            this.groupBoxGeneral.Size = new System.Drawing.Size(444, 72);
            this.groupBoxGeneral.TabIndex = 0;
            this.groupBoxGeneral.TabStop = false;
            this.groupBoxGeneral.Text = "General settings";
            // 
            // labelEditorPath
            // 
            this.labelEditorPath.AutoSize = true;
            this.labelEditorPath.Location = new System.Drawing.Point(6, 22);
            this.labelEditorPath.Name = "labelEditorPath";
            this.labelEditorPath.TabIndex = 0;
            this.labelEditorPath.Text = "Editor:";
            // 
            // buttonEditEditorPath
            // 
            this.buttonEditEditorPath.Location = new System.Drawing.Point(60, 19);
            this.buttonEditEditorPath.Name = "buttonEditEditorPath";
            this.buttonEditEditorPath.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonEditEditorPath.Size = new System.Drawing.Size(378, 20);
            this.buttonEditEditorPath.TabIndex = 1;
            this.buttonEditEditorPath.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonEditEditorPath_ButtonClick);
            // 
            // checkEditUnzipDemosOnStart
            // 
            this.checkEditUnzipDemosOnStart.Location = new System.Drawing.Point(6, 45);
            this.checkEditUnzipDemosOnStart.Name = "checkEditUnzipDemosOnStart";
            this.checkEditUnzipDemosOnStart.Properties.Caption = "Unzip demos on start";
            this.checkEditUnzipDemosOnStart.Size = new System.Drawing.Size(432, 19);
            this.checkEditUnzipDemosOnStart.TabIndex = 2;
            // 
            // GeneralOptionsControl
            // 
            this.Controls.Add(this.groupBoxGeneral);
            this.Name = "GeneralOptionsControl";
            this.Size = new System.Drawing.Size(450, 250);
            this.Load += new System.EventHandler(this.GeneralOptionsControl_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.GeneralOptionsControl_HelpRequested);
            this.groupBoxGeneral.ResumeLayout(false);
            this.groupBoxGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditEditorPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditUnzipDemosOnStart.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBoxGeneral;
        private System.Windows.Forms.Label labelEditorPath;
        private DevExpress.XtraEditors.ButtonEdit buttonEditEditorPath;
        private DevExpress.XtraEditors.CheckEdit checkEditUnzipDemosOnStart;
    }
}
