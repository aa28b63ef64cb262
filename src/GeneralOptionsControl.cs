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
        private Plugin plugin;
        private bool loaded;

        public GeneralOptionsControl(Plugin plugin)
        {
            this.InitializeComponent();
            this.plugin = plugin;
        }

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

        public event EventHandler<ButtonClickEventArgs> ButtonClickEvent;

        public void FireButtonClickEvent(object sender, ButtonClickEventArgs args)
        {
            if (this.ButtonClickEvent != null)
            {
                this.ButtonClickEvent(sender, args);
            }
        }

        private void GeneralOptionsControl_Load(object sender, EventArgs e)
        {
            string editorPath;
            ConfigurationAdapter.ReadEditorPath(out editorPath);
            this.buttonEditEditorPath.Text = editorPath;
            this.checkEditUnzipDemosOnStart.Checked = ConfigurationAdapter.ReadUnzipDemosOnStart();
            this.loaded = true;
        }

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

        private void GeneralOptionsControl_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpAdapter.ShowHelp(55816);
            hlpevent.Handled = true;
        }

        private void InitializeComponent()
        {
            this.groupBoxGeneral = new System.Windows.Forms.GroupBox();
            this.labelEditorPath = new System.Windows.Forms.Label();
            this.buttonEditEditorPath = new DevExpress.XtraEditors.ButtonEdit();
            this.checkEditUnzipDemosOnStart = new DevExpress.XtraEditors.CheckEdit();
            this.groupBoxGeneral.SuspendLayout();
            this.SuspendLayout();
            this.labelEditorPath.AutoSize = true;
            this.labelEditorPath.Location = new System.Drawing.Point(6, 22);
            this.labelEditorPath.Text = "Editor:";
            this.buttonEditEditorPath.Location = new System.Drawing.Point(60, 19);
            this.buttonEditEditorPath.Name = "buttonEditEditorPath";
            this.buttonEditEditorPath.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonEditEditorPath.Size = new System.Drawing.Size(378, 20);
            this.buttonEditEditorPath.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonEditEditorPath_ButtonClick);
            this.checkEditUnzipDemosOnStart.Location = new System.Drawing.Point(6, 45);
            this.checkEditUnzipDemosOnStart.Name = "checkEditUnzipDemosOnStart";
            this.checkEditUnzipDemosOnStart.Properties.Caption = "Unzip demos on start";
            this.checkEditUnzipDemosOnStart.Size = new System.Drawing.Size(432, 19);
            this.groupBoxGeneral.Controls.Add(this.labelEditorPath);
            this.groupBoxGeneral.Controls.Add(this.buttonEditEditorPath);
            this.groupBoxGeneral.Controls.Add(this.checkEditUnzipDemosOnStart);
            this.groupBoxGeneral.Location = new System.Drawing.Point(3, 3);
            this.groupBoxGeneral.Size = new System.Drawing.Size(444, 72);
            this.groupBoxGeneral.Text = "General settings";
            this.Controls.Add(this.groupBoxGeneral);
            this.Name = "GeneralOptionsControl";
            this.Size = new System.Drawing.Size(450, 250);
            this.Load += new System.EventHandler(this.GeneralOptionsControl_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.GeneralOptionsControl_HelpRequested);
            this.groupBoxGeneral.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBoxGeneral;
        private System.Windows.Forms.Label labelEditorPath;
        private DevExpress.XtraEditors.ButtonEdit buttonEditEditorPath;
        private DevExpress.XtraEditors.CheckEdit checkEditUnzipDemosOnStart;
    }
}
