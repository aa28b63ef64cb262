using System;
using System.Drawing;
using System.Windows.Forms;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation.Properties;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
    /// <summary>
    /// user control showing the image, name, version and copyright of the plugin
    /// </summary>
    public class AboutControl : UserControl
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="version">version to show</param>
        public AboutControl(Version version)
        {
            PictureBox pictureBoxImage = new PictureBox();
            pictureBoxImage.Image = Resources.RTT_IMAGE;
            pictureBoxImage.Location = new Point(10, 10);
            pictureBoxImage.Size = new Size(100, 100);
            pictureBoxImage.SizeMode = PictureBoxSizeMode.Zoom;

            Label labelName = new Label();
            labelName.AutoSize = true;
            // A bold copy of the control's font at construction, so later font changes on the
            // control do not reach this label.
            labelName.Font = new Font(this.Font, FontStyle.Bold);
            labelName.Location = new Point(120, 10);
            labelName.Text = Resources.ABOUT_CONTROL_NAME;

            Label labelVersion = new Label();
            labelVersion.AutoSize = true;
            labelVersion.Location = new Point(120, 35);
            // Version.ToString prints every component the version defines; a null version throws
            // here.
            labelVersion.Text = version.ToString();

            Label labelCopyright = new Label();
            labelCopyright.AutoSize = true;
            labelCopyright.Location = new Point(120, 60);
            labelCopyright.Text = Resources.ABOUT_CONTROL_COPYRIGHT;

            this.Controls.AddRange(new Control[] { pictureBoxImage, labelName, labelVersion, labelCopyright });
            this.Name = "AboutControl";
            this.Size = new Size(450, 250);
            this.HelpRequested += new HelpEventHandler(this.AboutControl_HelpRequested);
        }

        private void AboutControl_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpAdapter.ShowHelp(55821);
            // Marking it handled stops the request from bubbling on to the parent controls.
            hlpevent.Handled = true;
        }
    }
}
