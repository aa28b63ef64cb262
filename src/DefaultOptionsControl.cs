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
        private Plugin plugin;
        private bool loaded;
        private TextBox textBoxModulePaths = new TextBox();

        public DefaultOptionsControl(Plugin plugin)
        {
            this.plugin = plugin;
            GroupBox groupBoxModulePaths = CreateModulePathBox(this.textBoxModulePaths, new System.Drawing.Point(3, 3));
            this.Controls.Add(groupBoxModulePaths);
            this.Name = "DefaultOptionsControl";
            this.Size = new System.Drawing.Size(450, 250);
            this.Load += new EventHandler(this.DefaultOptionsControl_Load);
            this.HelpRequested += new HelpEventHandler(this.DefaultOptionsControl_HelpRequested);
        }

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

        public event EventHandler<ButtonClickEventArgs> ButtonClickEvent;

        public void FireButtonClickEvent(object sender, ButtonClickEventArgs args)
        {
            if (this.ButtonClickEvent != null)
            {
                this.ButtonClickEvent(sender, args);
            }
        }

        /// <summary>
        /// the module paths of a text box, one path a line
        /// </summary>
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
        /// a group box around the text box that holds the module paths, one path a line
        /// </summary>
        internal static GroupBox CreateModulePathBox(TextBox textBoxModulePaths, System.Drawing.Point location)
        {
            textBoxModulePaths.Multiline = true;
            textBoxModulePaths.Dock = DockStyle.Fill;
            textBoxModulePaths.Name = "textBoxModulePaths";
            textBoxModulePaths.ScrollBars = ScrollBars.Both;
            textBoxModulePaths.WordWrap = false;
            GroupBox groupBoxModulePaths = new GroupBox();
            groupBoxModulePaths.Controls.Add(textBoxModulePaths);
            groupBoxModulePaths.Location = location;
            groupBoxModulePaths.Size = new System.Drawing.Size(444, 240 - location.Y);
            groupBoxModulePaths.Text = "Module paths (one a line)";
            return groupBoxModulePaths;
        }

        private void DefaultOptionsControl_Load(object sender, EventArgs e)
        {
            string[] paths;
            ConfigurationAdapter.ReadModulePaths(out paths, false);
            this.textBoxModulePaths.Lines = paths;
            this.loaded = true;
        }

        private void DefaultOptionsControl_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpAdapter.ShowHelp(55817);
            hlpevent.Handled = true;
        }
    }
}
