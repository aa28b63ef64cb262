using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
    /// <summary>
    /// form class for showing progress bar and message
    /// </summary>
    public class ProgressForm : Form
    {
        #region CONSTRUCTOR

        /// <summary>
        /// constructor
        /// </summary>
        public ProgressForm()
        {
            // The form has no control box and no taskbar entry, so the user cannot close it. Code
            // that shows it has to close it.
            this.InitializeComponent();
        }

        #endregion
        #region PUBLIC PROPERTIES

        /// <summary>
        /// gets or sets the title of the progress form
        /// </summary>
        public string Title { get { return this.Text; } set { this.Text = value; } }

        /// <summary>
        /// gets or sets the message shown on the form
        /// </summary>
        public string Message { get { return this.label.Text; } set { this.label.Text = value; } }

        #endregion
        #region PUBLIC METHODS

        /// <summary>
        /// starts the progress bar animation on the form
        /// </summary>
        public void Start()
        {
            // Marquee animates continuously without a value range, so callers never report a
            // percentage.
            this.progressBar.Style = ProgressBarStyle.Marquee;
            this.progressBar.Step = 1;
        }

        /// <summary>
        /// stops the progress bar animation on the form
        /// </summary>
        public void Stop()
        {
            this.progressBar.Step = 0;
            // Switching back to Blocks stops the animation, and the bar then shows its Value.
            this.progressBar.Style = ProgressBarStyle.Blocks;
        }

        #endregion
        #region INTERNAL METHODS

        /// <summary>
        /// disposes the form resources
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
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.label = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 25);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(260, 14);
            this.progressBar.TabIndex = 0;
            // 
            // label
            // 
            this.label.AutoSize = true;
            this.label.Location = new System.Drawing.Point(12, 9);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(70, 13);
            this.label.TabIndex = 1;
            this.label.Text = "Please wait,,,";
            // 
            // ProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(284, 51);
            this.ControlBox = false;
            this.Controls.Add(this.label);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Progress";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ProgressBar progressBar;
        /// <summary>
        /// The label and the form both auto-size, so a long Message widens the form.
        /// </summary>
        private System.Windows.Forms.Label label;
    }
}
