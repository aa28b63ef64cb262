/*
 * Lets the user pick one Python sequence file and a check configuration, runs the checker on a
 * BackgroundWorker, and reports the outcome. Three routes set the configuration: the combo box
 * change handler, the SelectedIndex setter and the SelectedConfiguration setter. All of them write
 * codeChecker.Configuration, and autoSetConfiguration stops the custom-file dialog when the index
 * is changed from code. Analyze validates the file, stores it as the checker's input and starts
 * the worker with the checker as its argument. DoWork packs Analyse's outcome into a
 * CodeCheckerResult, and RunWorkerCompleted shows it, re-enables the inputs, clears
 * analysisRunning and raises ButtonClickEvent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation.Properties;

#pragma warning disable SA1649 // File name should match first type name

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
    /// <summary>
    /// Control component providing interaction elements for the CodeChecker.
    /// </summary>
    public partial class CodeCheckerControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Owning plugin; it is also handed to the CodeChecker created in the constructor.
        /// </summary>
        private Plugin plugin;
        /// <summary>
        /// Single checker instance shared by the UI handlers, which set its Configuration and
        /// Input, and by the worker thread, which runs Analyse on it.
        /// </summary>
        private CodeChecker codeChecker;

        /// <summary>
        /// True from the start of the worker until cancellation is requested or the completion
        /// handler runs; Cancel and FormClosing only call CancelAsync while it is set.
        /// </summary>
        private bool analysisRunning;
        private bool autoSetConfiguration; // Prevent FileDialog being shown after automatic configuration setup.

        /// <summary>
        /// Initializes a new instance of the <see cref="CodeCheckerControl"/> class.
        /// </summary>
        /// <param name="plugin">The Plugin that creates this control.</param>
        public CodeCheckerControl(Plugin plugin)
        {
            InitializeComponent();

            this.plugin = plugin;
            // Must exist before SetSelectedIndex, because the SelectedIndex setter and the combo
            // change handler both write codeChecker.Configuration.
            this.codeChecker = new CodeChecker(this.plugin);
            // If the stored index hits the setter's default case, builtin:critical is assigned
            // before the combo index changes.
            this.SetSelectedIndex();

            this.autoSetConfiguration = false;
            this.analysisRunning = false;
        }

        /// <summary>
        /// Notifies subscribers of a button click.
        /// </summary>
        public event EventHandler<ButtonClickEventArgs> ButtonClickEvent;

        /// <summary>
        /// Passes the ButtonClick event to subscribers of <see cref="ButtonClickEvent"/>.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">EventArgs of the given event.</param>
        public void FireButtonClickEvent(object sender, ButtonClickEventArgs args)
        {
            // Guards against raising the event when nobody has subscribed.
            if (ButtonClickEvent != null)
            {
                ButtonClickEvent(sender, args);
            }
        }

        /// <summary>
        /// Called when the form of this control is closing it self.
        /// </summary>
        public void FormClosing()
        {
            if (this.analysisRunning)
            {
                // Only requests cancellation; the flag is cleared at once, and RunWorkerCompleted
                // still runs later and re-enables the controls.
                this.backgroundAnalysis.CancelAsync();
                this.analysisRunning = false;
            }
        }

        /// <summary>
        /// Prepares the configuration UI elements.
        /// </summary>
        public void SetSelectedIndex()
        {
            int index;
            // Falls back to the first entry when no stored default can be read.
            if (ConfigurationAdapter.ReadDefaultCodeCheckerConfiguration(out index))
            {
                this.SelectedIndex = index;
            }
            else
            {
                this.SelectedIndex = 0;
            }
        }

        private void buttonAnalyze_Click(object sender, EventArgs e)
        {
            List<string> inputFiles, missingFiles;

            // With a whitespace-only path the Analyze button is enabled by TextChanged, but the
            // trimmed text is empty, so both lists stay empty and the no-input message is shown.
            bool fileListValid = this.BuildFileList(out inputFiles, out missingFiles);

            if (fileListValid)
            {
                this.codeChecker.Input = inputFiles;

                // Marquee style because the worker is not set up to report progress, so only
                // activity can be shown.
                this.progressBar.Style = ProgressBarStyle.Marquee;
                this.EnableControls(false);

                this.analysisRunning = true;
                // Controls are disabled first, so the combo box cannot change the checker's
                // configuration while the worker thread uses it.
                this.backgroundAnalysis.RunWorkerAsync(this.codeChecker);
            }

            if (!fileListValid)
            {
                string message;
                // BuildFileList adds at most one path, so this list holds either the single
                // unreadable path or nothing.
                if (0 < missingFiles.Count)
                {
                    message = Resources.ERR_FILES_CANNOT_READ;

                    foreach (var missingFile in missingFiles)
                    {
                        message += "\n";
                        message += missingFile;
                    }

                    // For example, a 1100-character message keeps its first 1023 characters plus "
                    // [...]", giving 1029.
                    if (1024 < message.Length)
                    {
                        message = message.Remove(1023) + " [...]";
                    }
                }
                else
                {
                    message = Resources.ERR_NO_INPUT_FILES;
                }

                MessageBox.Show(message, Resources.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Raised on every click with DialogResult.None, whether or not the analysis started.
            this.FireButtonClickEvent(sender, new ButtonClickEventArgs(DialogResult.None, false, e));
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (this.analysisRunning)
            {
                this.backgroundAnalysis.CancelAsync();
                this.analysisRunning = false;
            }

            // Raised even when nothing was running, so subscribers see every Cancel click.
            this.FireButtonClickEvent(sender, new ButtonClickEventArgs(DialogResult.Cancel, true, e));
        }

        private void buttonEditFile_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Performed action on ellipsis button click is open the file dialog.
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
            {
                OpenFileDialog fileDialog = new OpenFileDialog();
                fileDialog.Multiselect = true;
                fileDialog.Filter = "RTTSequence (*.py)|*.py";
                fileDialog.CheckFileExists = true;
                // This later assignment overrides the one above, so the dialog allows a single
                // selection and FileName holds that one path.
                fileDialog.Multiselect = false; // Only one file

                if (DialogResult.OK == fileDialog.ShowDialog())
                {
                    // Setting Text raises TextChanged, which enables Analyze for a non-empty path.
                    this.buttonEditFile.Text = fileDialog.FileName;
                }
            }
        }

        private bool BuildFileList(out List<string> fileList, out List<string> missingFiles)
        {
            fileList = new List<string>();
            missingFiles = new List<string>();

            // The trimmed path is used both for the existence check and as the checker input.
            string text = this.buttonEditFile.Text.Trim();
            if (0 < text.Length)
            {
                if (File.Exists(text))
                {
                    fileList.Add(text);
                }
                else
                {
                    missingFiles.Add(text);
                }
            }

            // Only if there is some file ...
            return (0 != fileList.Count) && (0 == missingFiles.Count);
        }

        private void buttonEditFile_TextChanged(object sender, EventArgs e)
        {
            // Disable analysis button, if the file field is empty ...
            this.buttonAnalyze.Enabled = 0 < this.buttonEditFile.Text.Length;
        }

        // When an error occured in result file print it to an error box.
        private void HandleError(string rawError)
        {
            var lines = rawError.Split('\n');
            string message;

            // A message counts as a syntax error only when it has more than three lines and the
            // last line matches this text exactly. In that case, the fourth line from the end is
            // shown. Otherwise the last three lines are shown, or all of them when there are fewer.
            if ((3 < lines.Length) && (0 == lines[lines.Length - 1].CompareTo("SyntaxError: invalid syntax")))
            {
                message = string.Format(Properties.Resources.ERR_SYNTAX_ERROR_OCCURRED, this.FileToCheck) + "\n" + lines[lines.Length - 4].Trim();
            }
            else
            {
                // For example, five lines skip two and show lines three to five, trimmed; two
                // lines skip Max(0, -1) = 0 and show both.
                message = string.Format(Properties.Resources.ERR_ERROR_OCCURRED, this.FileToCheck) + "\n" + string.Join("\n", lines.Skip(Math.Max(0, lines.Length - 3)).Select(line => line.Trim()));
            }

            MessageBox.Show(message, Resources.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Enable/ Disable the input controls.
        /// </summary>
        /// <param name="enable">Value true or false.</param>
        private void EnableControls(bool enable)
        {
            // The Cancel button is left out so it stays usable while an analysis runs.
            this.buttonEditFile.Enabled = enable;
            this.comboBoxConfiguration.Enabled = enable;
            this.buttonAnalyze.Enabled = enable;
        }

        private void comboBoxConfiguration_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (this.comboBoxConfiguration.SelectedIndex)
            {
                case (int)ConfigurationCodeCheckerIndex.Critical:
                    this.codeChecker.Configuration = "builtin:critical";
                    break;

                case (int)ConfigurationCodeCheckerIndex.Rtt:
                    this.codeChecker.Configuration = "builtin:rtt";
                    break;

                case (int)ConfigurationCodeCheckerIndex.All:
                    this.codeChecker.Configuration = "builtin:all";
                    break;

                case (int)ConfigurationCodeCheckerIndex.Custom:
                    // Set only by the SelectedConfiguration setter while it selects the custom
                    // entry, so the path it already assigned is kept and no dialog opens.
                    if (!this.autoSetConfiguration)
                    {
                        OpenFileDialog config = new OpenFileDialog();
                        config.CheckFileExists = true;
                        config.Multiselect = false;
                        config.Filter = "Configuration file (*.rc)|*.rc";

                        // When the dialog is dismissed, Configuration keeps its previous value.
                        if (DialogResult.OK == config.ShowDialog())
                        {
                            this.codeChecker.Configuration = config.FileName;
                        }
                    }

                    break;

                default:
                    // Reached for any index outside the four known entries, including -1;
                    // Configuration is cleared so no stale value remains.
                    MessageBox.Show(Properties.Resources.ERR_INVALID_CONFIG, Resources.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.codeChecker.Configuration = null;
                    break;
            }
        }

        /// <summary>
        /// Gets or sets the file to check.
        /// </summary>
        public string FileToCheck
        {
            get
            {
                return this.buttonEditFile.Text;
            }

            set
            {
                // Null is mapped to an empty string, so TextChanged disables the Analyze button.
                if (null == value)
                {
                    this.buttonEditFile.Text = string.Empty;
                }
                else
                {
                    this.buttonEditFile.Text = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected configuration.
        /// </summary>
        public string SelectedConfiguration
        {
            get
            {
                return this.codeChecker.Configuration;
            }

            // Updating UI ...
            set
            {
                // Assigned before the combo changes; the index change may then run the change
                // handler, which writes its own value for the built-in entries.
                this.codeChecker.Configuration = value;

                switch (value)
                {
                    case null:
                    case "builtin:critical":
                        this.comboBoxConfiguration.SelectedIndex = 0;
                        break;

                    case "builtin:rtt":
                        this.comboBoxConfiguration.SelectedIndex = 1;
                        break;

                    case "builtin:all":
                        this.comboBoxConfiguration.SelectedIndex = 2;
                        break;

                    default:
                        // The flag is set only around the index change, so the change handler
                        // skips its file dialog and the path assigned above stays in effect.
                        this.autoSetConfiguration = true;
                        this.comboBoxConfiguration.SelectedIndex = 3;
                        this.autoSetConfiguration = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Gets or sets the index of the selected configuration.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return this.comboBoxConfiguration.SelectedIndex;
            }

            // Updating UI ...
            set
            {
                switch (value)
                {
                    case (int)ConfigurationCodeCheckerIndex.Critical:
                        // The index is set first; if the change handler runs it writes the same
                        // string, and the explicit assignment below sets the value in either case.
                        this.comboBoxConfiguration.SelectedIndex = value;
                        this.codeChecker.Configuration = "builtin:critical";
                        break;

                    case (int)ConfigurationCodeCheckerIndex.Rtt:
                        this.comboBoxConfiguration.SelectedIndex = value;
                        this.codeChecker.Configuration = "builtin:rtt";
                        break;

                    case (int)ConfigurationCodeCheckerIndex.All:
                        this.comboBoxConfiguration.SelectedIndex = value;
                        this.codeChecker.Configuration = "builtin:all";
                        break;

                    // Custom and any other index land here. "builtin:critical" is assigned first,
                    // so the change handler replaces it with the custom file chosen in its dialog,
                    // and it stays when that dialog is dismissed.
                    default:
                        this.codeChecker.Configuration = "builtin:critical";
                        this.comboBoxConfiguration.SelectedIndex = value;
                        break;
                }
            }
        }

        private void backgroundAnalysis_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread, so it touches no controls and only fills e.Result.
            if (e.Argument is CodeChecker)
            {
                var worker = sender as BackgroundWorker; /* enable interaction with "GUI" */
                var codecheck = e.Argument as CodeChecker;
                var result = new CodeCheckerResult();

                string output = string.Empty;
                string errors = string.Empty;

                // The worker is passed on to Analyse; output and errors come back as out values
                // and are copied into the result object.
                result.Result = codecheck.Analyse(out output, out errors, worker);
                result.Output = output;
                result.Errors = errors;
                e.Result = result;
            }
            else
            {
                // A null result makes the completion handler skip all result handling but still
                // re-enable the controls.
                e.Result = null;
            }
        }

        private void backgroundAnalysis_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.progressBar.Step = 0;
            // Switching from Marquee back to Blocks stops the activity animation started in
            // buttonAnalyze_Click.
            this.progressBar.Style = ProgressBarStyle.Blocks;

            // process result after checking is done
            if (e.Result is CodeCheckerResult)
            {
                var res = (e.Result as CodeCheckerResult);

                if (res.Result == CodeChecker.Result.Success)
                {
                    // Only a successful run displays output; Aborted shows nothing at all.
                    this.codeChecker.DisplayResult(res.Output);
                }
                else if (res.Result != CodeChecker.Result.Aborted)
                {
                    // Result is Error, Exception, Undefined or any other value.
                    // Aborted will not be handled here..
                    if (CodeChecker.Result.Error == res.Result)
                    {
                        this.HandleError(res.Errors);
                    }
                    else if (CodeChecker.Result.Exception == res.Result)
                    {
                        MessageBox.Show(Resources.ERR_ERROR_OCCURRED_2 + "\n" + res.Errors, Resources.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else if (CodeChecker.Result.Undefined == res.Result)
                    {
                        // Internal error code 1 marks an Undefined result and code 2 any value not
                        // handled by another branch.
                        MessageBox.Show(string.Format(Resources.ERR_INTERNAL_ERROR_OCCURRED, 1), Resources.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        MessageBox.Show(string.Format(Resources.ERR_INTERNAL_ERROR_OCCURRED, 2), Resources.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }

            // Runs for every outcome, including abort, error and a null result, so the inputs are
            // always restored.
            this.EnableControls(true);
            this.analysisRunning = false;
            // Raised with DialogResult.OK after every completed run, whatever its outcome.
            this.FireButtonClickEvent(sender, new ButtonClickEventArgs(DialogResult.OK, true, e));
        }

        /// <summary>
        /// Gets the Cancel Button.
        /// </summary>
        public Button CancelButton
        {
            get
            {
                // Returns the designer-created button itself, not a copy.
                return this.buttonCancel;
            }
        }

        // Help --------------------------------------------------------------

        private void CodeCheckerControl_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Marking the event handled stops the help request from passing on to the parent
            // control.
            HelpAdapter.ShowHelp(HelpAbsLayerInterfaces.RTTContextHelp.PluginCodeChecker);
            hlpevent.Handled = true;
        }

        /// <summary>
        /// The File label is wired to this handler too, so both show the same help topic; the
        /// Configuration label likewise shares the combo box handler.
        /// </summary>
        private void buttonEditFile_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpAdapter.ShowHelp(HelpAbsLayerInterfaces.RTTContextHelp.PluginCodeCheckerSelect);
            hlpevent.Handled = true;
        }

        private void comboBoxConfiguration_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpAdapter.ShowHelp(HelpAbsLayerInterfaces.RTTContextHelp.PluginCodeCheckerConfigSelect);
            hlpevent.Handled = true;
        }

        private void buttonAnalyze_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpAdapter.ShowHelp(HelpAbsLayerInterfaces.RTTContextHelp.PluginCodeCheckerStart);
            hlpevent.Handled = true;
        }

        private void buttonCancel_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpAdapter.ShowHelp(HelpAbsLayerInterfaces.RTTContextHelp.PluginCodeCheckerCancel);
            hlpevent.Handled = true;
        }
    }
}
