namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
    public partial class CodeCheckerControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraEditors.ButtonEdit buttonEditFile;
        private System.Windows.Forms.Label labelFile;
        private System.Windows.Forms.Label labelConfiguration;
        private System.Windows.Forms.ComboBox comboBoxConfiguration;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Button buttonAnalyze;
        private System.Windows.Forms.Button buttonCancel;
        private System.ComponentModel.BackgroundWorker backgroundAnalysis;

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

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonEditFile = new DevExpress.XtraEditors.ButtonEdit();
            this.labelFile = new System.Windows.Forms.Label();
            this.labelConfiguration = new System.Windows.Forms.Label();
            this.comboBoxConfiguration = new System.Windows.Forms.ComboBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.buttonAnalyze = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.backgroundAnalysis = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditFile.Properties)).BeginInit();
            this.SuspendLayout();
            //
            // buttonEditFile
            //
            this.buttonEditFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEditFile.Location = new System.Drawing.Point(82, 3);
            this.buttonEditFile.Name = "buttonEditFile";
            this.buttonEditFile.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonEditFile.Size = new System.Drawing.Size(265, 20);
            this.buttonEditFile.TabIndex = 0;
            this.buttonEditFile.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonEditFile_ButtonClick);
            this.buttonEditFile.TextChanged += new System.EventHandler(this.buttonEditFile_TextChanged);
            this.buttonEditFile.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.buttonEditFile_HelpRequested);
            //
            // labelFile
            //
            this.labelFile.AutoSize = true;
            this.labelFile.Location = new System.Drawing.Point(50, 6);
            this.labelFile.Name = "labelFile";
            this.labelFile.Size = new System.Drawing.Size(26, 13);
            this.labelFile.TabIndex = 1;
            this.labelFile.Text = "File:";
            this.labelFile.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.buttonEditFile_HelpRequested);
            //
            // labelConfiguration
            //
            this.labelConfiguration.AutoSize = true;
            this.labelConfiguration.Location = new System.Drawing.Point(4, 32);
            this.labelConfiguration.Name = "labelConfiguration";
            this.labelConfiguration.Size = new System.Drawing.Size(72, 13);
            this.labelConfiguration.TabIndex = 2;
            this.labelConfiguration.Text = "Configuration:";
            this.labelConfiguration.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.comboBoxConfiguration_HelpRequested);
            //
            // comboBoxConfiguration
            //
            this.comboBoxConfiguration.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxConfiguration.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxConfiguration.FormattingEnabled = true;
            this.comboBoxConfiguration.Items.AddRange(new object[] {
            "Critical",
            "Real-Time Test relevant",
            "All checks",
            "Custom checks"});
            this.comboBoxConfiguration.Location = new System.Drawing.Point(82, 29);
            this.comboBoxConfiguration.Name = "comboBoxConfiguration";
            this.comboBoxConfiguration.Size = new System.Drawing.Size(265, 21);
            this.comboBoxConfiguration.TabIndex = 3;
            this.comboBoxConfiguration.SelectedIndexChanged += new System.EventHandler(this.comboBoxConfiguration_SelectedIndexChanged);
            this.comboBoxConfiguration.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.comboBoxConfiguration_HelpRequested);
            //
            // progressBar
            //
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(3, 85);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(344, 14);
            this.progressBar.TabIndex = 4;
            //
            // buttonAnalyze
            //
            this.buttonAnalyze.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAnalyze.Enabled = false;
            this.buttonAnalyze.Location = new System.Drawing.Point(191, 56);
            this.buttonAnalyze.Name = "buttonAnalyze";
            this.buttonAnalyze.Size = new System.Drawing.Size(75, 23);
            this.buttonAnalyze.TabIndex = 5;
            this.buttonAnalyze.Text = "&Analyze";
            this.buttonAnalyze.UseVisualStyleBackColor = true;
            this.buttonAnalyze.Click += new System.EventHandler(this.buttonAnalyze_Click);
            this.buttonAnalyze.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.buttonAnalyze_HelpRequested);
            //
            // buttonCancel
            //
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(272, 56);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.buttonCancel.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.buttonCancel_HelpRequested);
            //
            // backgroundAnalysis
            //
            this.backgroundAnalysis.WorkerSupportsCancellation = true;
            this.backgroundAnalysis.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundAnalysis_DoWork);
            this.backgroundAnalysis.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundAnalysis_RunWorkerCompleted);
            //
            // CodeCheckerControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonAnalyze);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.comboBoxConfiguration);
            this.Controls.Add(this.labelConfiguration);
            this.Controls.Add(this.labelFile);
            this.Controls.Add(this.buttonEditFile);
            this.MaximumSize = new System.Drawing.Size(350, 103);
            this.MinimumSize = new System.Drawing.Size(350, 103);
            this.Name = "CodeCheckerControl";
            this.Size = new System.Drawing.Size(350, 103);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.CodeCheckerControl_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditFile.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
