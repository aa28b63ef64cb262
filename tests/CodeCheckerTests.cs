/*
 * Drives the plug-in's code checker end to end through its two controls and checks what pylint's
 * findings turn into in the result grid. Open subscribes to the plug-in's log, fetches and shows
 * the checker and result controls, and keeps the checker and the grid's view in fields that the
 * other helpers use, so every test calls it first. Analyze sets the file, clicks Analyze and waits
 * for the background worker to finish while collecting message box texts. Ids, Copy and the log
 * list then read back what the grid and the host would see.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using torneTec.RealTimeTesting.RealTimeTestManager.Core;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Contracts;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation.Properties;
using Xunit;
using PluginClass = torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation.Plugin;

namespace Plugin.Tests
{
    public class CodeCheckerTests : Settings
    {
        private const string Faults = "\"\"\"A sequence with faults.\"\"\"\nimport os\n\n\ndef check(value):\n    \"\"\"Check the value.\"\"\"\n"
            + "    ignored = 1  # pylint: disable=unused-variable\n    return undefined_name + value\n\n\ndef Other():\n    \"\"\"Other.\"\"\"\n    return 1\n";

        /// <summary>
        /// Shared by every helper; disposed in Dispose along with the base class's state.
        /// </summary>
        private readonly PluginClass plugin = new PluginClass(true);
        /// <summary>
        /// Filled by the handler Open adds, so it holds only messages logged after Open.
        /// </summary>
        private readonly List<LogMessageEventArgs> log = new List<LogMessageEventArgs>();
        private CodeCheckerControl checker;
        private GridView grid;

        /// <summary>
        /// Clears RTT_TOOL_PATH first, because the last failure test points it at the test folder
        /// and a leftover value would send later analyses to the wrong tools.
        /// </summary>
        public override void Dispose()
        {
            Environment.SetEnvironmentVariable("RTT_TOOL_PATH", null);
            this.plugin.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// Shows both controls of the code checker; the default configuration is read then.
        /// </summary>
        private CodeCheckerResultControl Open()
        {
            this.plugin.NewLogMessageEvent += (sender, e) => this.log.Add(e);
            this.checker = (CodeCheckerControl)this.plugin.GetUserControl(UserControlType.CODE_CHECKER);
            CodeCheckerResultControl results = (CodeCheckerResultControl)this.plugin.GetUserControl(UserControlType.CODE_CHECKER_RESULT);
            Ui.Show(this.checker);
            Ui.Show(results);
            this.grid = Ui.Get<GridView>(results, "gridView");
            return results;
        }

        /// <summary>
        /// Clicks Analyze (and Cancel at once, if asked), waits for the end, returns the message boxes' texts.
        /// </summary>
        private List<string> Analyze(string file, bool cancel = false)
        {
            this.checker.FileToCheck = file;
            // Fetched before the click so the wait below can poll the same worker the button
            // starts.
            BackgroundWorker worker = Ui.Get<BackgroundWorker>(this.checker, "backgroundAnalysis");
            // The click and the wait both run inside AnswerMessageBoxes, so boxes raised when the
            // analysis ends are answered and their texts returned instead of blocking the test.
            return Ui.AnswerMessageBoxes(() =>
            {
                Ui.Get<Button>(this.checker, "buttonAnalyze").PerformClick();
                if (cancel)
                {
                    // Clicked right after Analyze, so the run is cancelled while it is still busy.
                    this.checker.CancelButton.PerformClick();
                }
                Ui.WaitFor(() => !worker.IsBusy);
            });
        }

        private string[] Ids()
        {
            // Reads the bound row objects in grid order, not display text, so the Ids keep the
            // order the grid shows.
            return Enumerable.Range(0, this.grid.RowCount).Select(row => ((CodeCheckerMessageEventArgs)this.grid.GetRow(row)).Id).ToArray();
        }

        private string Copy(Keys keys)
        {
            // Every row is selected first, so the clipboard gets all rows and not just the focused
            // one.
            this.grid.SelectAll();
            Ui.Press(keys);
            return Clipboard.GetText();
        }

        [Fact]
        public void AnalyzeChecksTheFileWithTheDefaultConfigurationIntoTheResultView()
        {
            // Index 1 is stored as the default; Open must read it, so this write comes before
            // Open.
            ConfigurationAdapter.WriteDefaultCodeCheckerConfiguration(1);
            this.Open();
            Assert.Equal("builtin:rtt", this.checker.SelectedConfiguration);
            Assert.Empty(this.Analyze(this.File("faults.py", Faults)));
            Assert.Equal(new[] { "E0602", "W0611" }, this.Ids());
            Assert.Equal(new[] { CodeCheckerMessageIcon.Error, CodeCheckerMessageIcon.Warning }, Enumerable.Range(0, 2).Select(row => ((CodeCheckerMessageEventArgs)this.grid.GetRow(row)).MessageIcon).ToArray());
            // The visible columns by default are id, module, line, scope and message; row 0's
            // scope is the function check.
            Assert.Equal(new[] { "E0602", "faults", "8", "check", "Undefined variable 'undefined_name'" }, this.grid.VisibleColumns.Select(column => this.grid.GetRowCellDisplayText(0, column)));
        }

        [Fact]
        public void ACustomDefaultConfigurationIsTheFileChosenWhenTheCheckerOpens()
        {
            string rc = this.File("custom.rc", "[MESSAGES CONTROL]\ndisable=all\nenable=unused-import\n");
            ConfigurationAdapter.WriteDefaultCodeCheckerConfiguration((int)ConfigurationCodeCheckerIndex.Custom);
            // With the Custom index as default, opening the checker asks for a file, and the
            // dialog is answered with the rc path.
            Ui.AnswerFileDialog(() => this.Open(), rc);
            Assert.Equal(rc, this.checker.SelectedConfiguration);
            Assert.Empty(this.Analyze(this.File("faults.py", Faults)));
            // The rc disables all checks but unused-import, so only W0611 is left.
            Assert.Equal(new[] { "W0611" }, this.Ids());
        }

        [Fact]
        public void TheResultViewCopiesSwitchesColumnsHelpsOpensAndClears()
        {
            CodeCheckerResultControl results = this.Open();
            string file = this.File("faults.py", Faults);
            this.checker.SelectedIndex = (int)ConfigurationCodeCheckerIndex.Rtt;
            this.Analyze(file);
            Ui.ShowDialog();
            Ui.Click(this.grid, 0);
            // Ctrl+C gives the visible cells tab-separated with CRLF between rows; W0611 has an
            // empty scope because the import is at module level.
            Assert.Equal("E0602\tfaults\t8\tcheck\tUndefined variable 'undefined_name'\r\nW0611\tfaults\t2\t\tUnused import os", this.Copy(Keys.Control | Keys.C));
            // Ctrl+Shift+C copies only the message column of each row.
            Assert.Equal("Undefined variable 'undefined_name'\r\nUnused import os", this.Copy(Keys.Control | Keys.Shift | Keys.C));

            this.grid.SimulateClick(1, MouseButtons.Right);
            ContextMenuStrip menu = Ui.Get<ContextMenuStrip>(results, "contextMenu");
            Assert.True(menu.Visible);
            // Each click shows a hidden column: full path, file name and description, in that
            // order after the message.
            foreach (string item in new[] { Resources.MENU_ITEM_SHOW_FULLPATH, Resources.MENU_ITEM_SHOW_FILENAME, Resources.MENU_ITEM_SHOW_DESCRIPTION })
            {
                menu.Items[item].PerformClick();
            }
            menu.Close();
            // Only row 1 is compared; as the last row it has no trailing CR.
            Assert.Equal("W0611\tfaults\t2\t\tUnused import os\t" + file + "\tfaults.py\tunused-import", this.Copy(Keys.Control | Keys.C).Split('\n')[1]);
            // A second click on the same item hides the full path column again, so the other added
            // columns stay.
            menu.Items[Resources.MENU_ITEM_SHOW_FULLPATH].PerformClick();
            Assert.Equal("W0611\tfaults\t2\t\tUnused import os\tfaults.py\tunused-import", this.Copy(Keys.Control | Keys.C).Split('\n')[1]);

            // F1 on a row asks for the help topic of its id; CreateCheckerHelpId, which makes the topic, writes it out.
            StringWriter console = new StringWriter();
            TextWriter standardOutput = Console.Out;
            // Console output is captured only around the F1 press and restored at once, so nothing
            // else ends up in the check.
            Console.SetOut(console);
            Ui.Click(this.grid, 1);
            Ui.Press(Keys.F1);
            Console.SetOut(standardOutput);
            Assert.Contains("Converted id W0611 to unique context-id 870611", console.ToString());

            // Mono opens no file by its quoted path (Process.Start throws): the failure is logged, as a missing file is.
            this.grid.SimulateDoubleClick(0);
            System.IO.File.Delete(file);
            // The file is gone now, so this double click fails for a different reason than the
            // first one.
            this.grid.SimulateDoubleClick(0);
            // Each of the two failed opens logs exactly one error, so there is nothing from the
            // analysis or from F1.
            Assert.Equal(2, this.log.Count);
            Assert.StartsWith(string.Format(Resources.ERR_OPEN_SEQ, file), this.log[0].Message);
            Assert.Equal(file, this.log[1].Message);
            Assert.All(this.log, e => Assert.Equal(LogLevel.ERROR, e.LogLevel));

            menu.Items[Resources.MENU_ITEM_CLEAR].PerformClick();
            // Clearing reaches the grid asynchronously, so the test waits for it to empty.
            Ui.WaitFor(() => this.grid.RowCount == 0);
            Assert.Equal(0, this.grid.RowCount);

            // A message raised on a worker thread changes the bound list on the window's thread.
            bool foreignThread = false;
            // The flag is ORed, so one change seen off the window's thread keeps it true.
            Ui.Get<BindingList<CodeCheckerMessageEventArgs>>(results, "codeCheckerMessages").ListChanged += (sender, e) => foreignThread |= results.InvokeRequired;
            // Wait makes sure the event was raised before polling the grid for the row.
            System.Threading.Tasks.Task.Run(() => this.plugin.FireNewCodeCheckerMessageEvent(this, new CodeCheckerMessageEventArgs(CodeCheckerMessageIcon.Info, "I0001", file, "faults", string.Empty, 1, "worker", string.Empty, false))).Wait();
            Ui.WaitFor(() => this.grid.RowCount == 1);
            Assert.Equal(1, this.grid.RowCount);
            Assert.False(foreignThread);
        }

        [Fact]
        public void EachConfigurationGivesItsMessagesAndANewAnalysisReplacesTheOld()
        {
            this.Open();
            ComboBox configuration = Ui.Get<ComboBox>(this.checker, "comboBoxConfiguration");
            string faults = this.File("faults.py", Faults);
            Dictionary<int, string[]> expected = new Dictionary<int, string[]>()
            {
                { (int)ConfigurationCodeCheckerIndex.Critical, new[] { "E0602" } },
                { (int)ConfigurationCodeCheckerIndex.All, new[] { "I0011", "E0602", "C0103", "W0611", "I0020" } },
            };
            foreach (KeyValuePair<int, string[]> pair in expected)
            {
                // Each analysis replaces the rows of the one before, so each Ids call sees only
                // the current configuration's messages.
                configuration.SelectedIndex = pair.Key;
                Assert.Empty(this.Analyze(faults));
                Assert.Equal(pair.Value, this.Ids());
            }
            // Row 0 under the All configuration is I0011, an informational message, so its icon is
            // Info.
            Assert.Equal(CodeCheckerMessageIcon.Info, ((CodeCheckerMessageEventArgs)this.grid.GetRow(0)).MessageIcon);

            this.checker.SelectedConfiguration = this.File("custom.rc", "[MESSAGES CONTROL]\ndisable=all\nenable=unused-import\n");
            // Setting a file path as the configuration also moves the combo box to Custom.
            Assert.Equal(ConfigurationCodeCheckerIndex.Custom, (ConfigurationCodeCheckerIndex)configuration.SelectedIndex);
            Assert.Empty(this.Analyze(faults));
            Assert.Equal(new[] { "W0611" }, this.Ids());

            configuration.SelectedIndex = (int)ConfigurationCodeCheckerIndex.All;
            Assert.Empty(this.Analyze(this.File("clean.py", "\"\"\"A clean sequence.\"\"\"\n\n\ndef add(first, second):\n    \"\"\"Add two numbers.\"\"\"\n    return first + second\n")));
            // A clean file gives no rows, and the earlier rows are dropped as well.
            Assert.Empty(this.Ids());
        }

        [Fact]
        public void AMessageTextKeepsTheSeparatorsItHolds()
        {
            this.Open();
            this.checker.SelectedConfiguration = this.File("custom.rc", "[MESSAGES CONTROL]\ndisable=all\nenable=anomalous-backslash-in-string\n");
            Assert.Empty(this.Analyze(this.File("pattern.py", "PATTERN = \"a\\|b\"\n")));
            // The message text holds a colon and a '|', and it must reach Message whole, not split
            // at either.
            Assert.Equal("Anomalous backslash in string: '\\|'. String constant might be missing an r prefix.", ((CodeCheckerMessageEventArgs)this.grid.GetRow(0)).Message);
        }

        [Fact]
        public void EachFailureEndsInItsMessageBoxAndCancelLeavesTheRows()
        {
            this.Open();
            // A path of only blanks counts as no input file.
            Assert.Equal(new[] { Resources.ERR_NO_INPUT_FILES }, this.Analyze("   "));
            string missing = Path.Combine(this.Folder, "missing.py");
            Assert.Equal(new[] { Resources.ERR_FILES_CANNOT_READ + "\n" + missing }, this.Analyze(missing));
            string longMissing = Path.Combine(this.Folder, new string('m', 1100));
            // The path is 1100 characters long, so the box text is cut to its first 1023
            // characters followed by " [...]".
            Assert.Equal((Resources.ERR_FILES_CANNOT_READ + "\n" + longMissing).Remove(1023) + " [...]", this.Analyze(longMissing).Single());

            string syntax = this.File("syntax.py", "def f(:\n    pass\n");
            Assert.Equal(new[] { string.Format(Resources.ERR_SYNTAX_ERROR_OCCURRED, syntax) + "\nFile \"" + syntax + "\", line 1" }, this.Analyze(syntax));

            string faults = this.File("faults.py", Faults);
            string rc = Path.Combine(this.Folder, "gone.rc");
            this.checker.SelectedConfiguration = rc;
            // A missing rc file gets past the checker's own checks; the failure comes from
            // pylint's exit code and its error text.
            Assert.Equal(new[] { string.Format(Resources.ERR_ERROR_OCCURRED, faults) + "\npylint.exe exited with code 32.\nThe config file " + rc + " doesn't exist!" }, this.Analyze(faults));

            this.checker.SelectedIndex = (int)ConfigurationCodeCheckerIndex.Rtt;
            // This run fills the grid, and the cancelled run below must leave those rows alone.
            this.Analyze(faults);
            Assert.Empty(this.Analyze(this.File("clean.py", "\"\"\"Clean.\"\"\"\n"), true));
            Assert.Equal(new[] { "E0602", "W0611" }, this.Ids());

            // The test folder holds no tools, so the run fails before any analysis.
            Environment.SetEnvironmentVariable("RTT_TOOL_PATH", this.Folder);
            Assert.StartsWith(Resources.ERR_ERROR_OCCURRED_2 + "\n", this.Analyze(faults).Single());
        }
    }
}
