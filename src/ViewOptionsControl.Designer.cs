namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
  partial class ViewOptionsControl
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            checkEditSaveViewSettings = new DevExpress.XtraEditors.CheckEdit();
            groupBoxViewSettings = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)checkEditSaveViewSettings.Properties).BeginInit();
            groupBoxViewSettings.SuspendLayout();
            SuspendLayout();
            // 
            // checkEditSaveViewSettings
            // 
            checkEditSaveViewSettings.EditValue = true;
            checkEditSaveViewSettings.Location = new System.Drawing.Point(6, 19);
            checkEditSaveViewSettings.Name = "checkEditSaveViewSettings";
            checkEditSaveViewSettings.Properties.Caption = "Save view settings on close.";
            checkEditSaveViewSettings.Size = new System.Drawing.Size(432, 19);
            checkEditSaveViewSettings.TabIndex = 0;
            checkEditSaveViewSettings.HelpRequested += checkEditSaveViewSettings_HelpRequested;
            // 
            // groupBoxViewSettings
            // 
            groupBoxViewSettings.Controls.Add(checkEditSaveViewSettings);
            groupBoxViewSettings.Location = new System.Drawing.Point(3, 3);
            groupBoxViewSettings.Name = "groupBoxViewSettings";
            groupBoxViewSettings.Size = new System.Drawing.Size(444, 44);
            groupBoxViewSettings.TabIndex = 2;
            groupBoxViewSettings.TabStop = false;
            groupBoxViewSettings.Text = "View settings";
            // 
            // ViewOptionsControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(groupBoxViewSettings);
            MaximumSize = new System.Drawing.Size(450, 250);
            MinimumSize = new System.Drawing.Size(450, 250);
            Name = "ViewOptionsControl";
            Padding = new System.Windows.Forms.Padding(10);
            Size = new System.Drawing.Size(450, 250);
            Load += ViewOptionsControl_Load;
            HelpRequested += ViewOptionsControl_HelpRequested;
            ((System.ComponentModel.ISupportInitialize)checkEditSaveViewSettings.Properties).EndInit();
            groupBoxViewSettings.ResumeLayout(false);
            ResumeLayout(false);
    }

    #endregion
    private DevExpress.XtraEditors.CheckEdit checkEditSaveViewSettings;
    private System.Windows.Forms.GroupBox groupBoxViewSettings;
  }
}
