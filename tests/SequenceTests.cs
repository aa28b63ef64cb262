/*
 * Tests the sequence view and the create-sequence panel against one connected board. Files that
 * are typed, chosen, dropped on the panel or dropped on the board's row become sequences of that
 * board. The board and sequence context menus, and their shortcut keys, move sequences between
 * states such as RUNNING, PAUSED, STOPPED and INIT. Start builds a plug-in, connects the board and
 * collects its log into log. Dispose releases every plug-in that was started. The Board, States
 * and Sequences helpers read the first board row and its detail view. A .py file gets a .bcg of
 * the same name beside it when it becomes a sequence.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using torneTec.RealTimeTesting.RealTimeTestManager.Core;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Contracts;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation.Properties;
using Xunit;
using PluginClass = torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation.Plugin;

namespace Plugin.Tests
{
    public class SequenceTests : Settings
    {
        /// <summary>
        /// Start connects the board under this name, and CreateSequence must be given the same name
        /// to find it.
        /// </summary>
        private const string BoardName = "MicroAutoBox II";

        /// <summary>
        /// A .py whose run lasts until it is stopped, so that states read after a move are the move's.
        /// </summary>
        private const string Sleeps = "import time\ntime.sleep(60)\n";

        /// <summary>
        /// Kept because a single test can start several plug-ins; the recent-files test starts
        /// three.
        /// </summary>
        private readonly List<PluginClass> plugins = new List<PluginClass>();
        private readonly List<LogMessageEventArgs> log = new List<LogMessageEventArgs>();

        public override void Dispose()
        {
            this.plugins.ForEach(plugin => plugin.Dispose());
            base.Dispose();
        }

        /// <summary>
        /// A plug-in with a connected board whose log goes to this.log.
        /// </summary>
        private PluginClass Start(bool codeChecker = true)
        {
            PluginClass plugin = new PluginClass(codeChecker);
            this.plugins.Add(plugin);
            // The handler is attached before Connect, so messages raised while connecting are
            // captured as well.
            plugin.NewLogMessageEvent += (sender, e) => this.log.Add(e);
            plugin.Connect(BoardName, BoardType.MicroAutoBoxII);
            return plugin;
        }

        private static T Show<T>(PluginClass plugin, UserControlType type) where T : Control
        {
            // The cast goes through Control for the same reason as in OptionsTests: a UserControl
            // converts to T only by way of T's constraint type.
            T control = (T)(Control)plugin.GetUserControl(type);
            Ui.Show(control);
            return control;
        }

        private static DragEventArgs Drag(Point screenPoint, params string[] files)
        {
            // A FileDrop payload with Copy as both the allowed and the current effect and a key
            // state of 0. DragEventArgs takes its point in screen coordinates.
            return new DragEventArgs(new DataObject(DataFormats.FileDrop, files), 0, screenPoint.X, screenPoint.Y, DragDropEffects.Copy, DragDropEffects.Copy);
        }

        /// <summary>
        /// Drops the files on the board's row and returns the texts of the message boxes shown.
        /// </summary>
        private static List<string> DropOnBoard(SequenceControl view, params string[] files)
        {
            GridControl grid = Ui.Get<GridControl>(view, "gridControl");
            GridView boards = Ui.Get<GridView>(view, "gridViewBoards");
            Ui.WaitFor(() => boards.RowCount == 1);
            // The first board row's point is converted from grid coordinates to screen
            // coordinates, matching what Drag puts into the event.
            Point point = grid.PointToScreen(boards.GetRowPoint(0));
            return Ui.AnswerMessageBoxes(() => Ui.Call(grid, "OnDragDrop", Drag(point, files)));
        }

        /// <summary>
        /// The board's sequence view once it shows count rows.
        /// </summary>
        private static GridView Sequences(SequenceControl view, int count)
        {
            GridView boards = Ui.Get<GridView>(view, "gridViewBoards");
            // Detail view (0, 0) is the first detail level of the first board row, which holds the
            // sequences. It can be null before that row has a detail view, hence the ?. in the
            // condition.
            Ui.WaitFor(() => (boards.GetDetailView(0, 0) as GridView)?.RowCount == count);
            GridView sequences = (GridView)boards.GetDetailView(0, 0);
            Assert.Equal(count, sequences.RowCount);
            return sequences;
        }

        private static Board Board(SequenceControl view)
        {
            return (Board)Ui.Get<GridView>(view, "gridViewBoards").GetRow(0);
        }

        private static string States(SequenceControl view)
        {
            // Name:State pairs in the board's list order, joined by spaces, for example
            // "first:RUNNING second:INIT". The order matters because a single reload moves the
            // sequence to the end.
            return string.Join(" ", Board(view).Sequences.Cast<Sequence>().Select(sequence => sequence.Name + ":" + sequence.State));
        }

        /// <summary>
        /// Right-clicks the row and returns the menu shown (of a board row or of a sequence row).
        /// </summary>
        private static ContextMenuStrip RightClick(SequenceControl view, GridView rows, int row)
        {
            rows.SimulateClick(row, MouseButtons.Right);
            // The menu is picked by the view's name: the boards view has boardMenu and any other
            // view has sequenceMenu.
            ContextMenuStrip menu = Ui.Get<ContextMenuStrip>(view, rows.Name == "gridViewBoards" ? "boardMenu" : "sequenceMenu");
            Assert.True(menu.Visible);
            return menu;
        }

        private static void Choose(SequenceControl view, GridView rows, int row, string item)
        {
            ContextMenuStrip menu = RightClick(view, rows, row);
            // Items are looked up by Name, which equals the resource text.
            menu.Items[item].PerformClick();
            menu.Close();
        }

        private static void Type(CreateSequenceControl create, string text)
        {
            CheckedComboBoxEdit files = Ui.Get<CheckedComboBoxEdit>(create, "sequencesEditBox");
            files.Text = text;
            // Setting the text alone does not add the files. An Enter key-up on the editor's inner
            // TextBox follows it.
            Ui.Call(files.Controls.OfType<TextBox>().Single(), "OnKeyUp", new KeyEventArgs(Keys.Enter));
        }

        [Fact]
        public void CreateSequenceMakesTheTypedChosenAndDroppedFilesSequencesOfTheBoard()
        {
            PluginClass plugin = this.Start();
            SequenceControl view = Show<SequenceControl>(plugin, UserControlType.SEQUENCE);
            CreateSequenceControl create = Show<CreateSequenceControl>(plugin, UserControlType.CREATE_SEQUENCE);
            // lib holds helper.py, which typed.py imports. lib is passed to CreateSequence as a
            // module path so that the import resolves.
            Directory.CreateDirectory(Path.Combine(this.Folder, "lib"));
            this.File("lib/helper.py", "VALUE = 1\n");
            string typed = this.File("typed.py", "import helper\nx = helper.VALUE\n");
            string chosen = this.File("chosen.py", "y = 2\n");
            string dropped = this.File("dropped.bcg");
            CheckedComboBoxEdit files = Ui.Get<CheckedComboBoxEdit>(create, "sequencesEditBox");

            Type(create, typed);
            // The ellipsis button opens the file dialog, and chosen.py is picked in it.
            Ui.AnswerFileDialog(() => files.PerformClick(files.Properties.Buttons.Single(b => b.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)), chosen);
            Ui.Call(files.Controls.OfType<TextBox>().Single(), "OnDragDrop", Drag(Point.Empty, dropped));
            // Text data, unlike a file drop, is refused: dragging it over the box sets Effect to
            // None.
            DragEventArgs text = new DragEventArgs(new DataObject(DataFormats.Text, typed), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move);
            Ui.Call(files.Controls.OfType<TextBox>().Single(), "OnDragOver", text);
            Assert.Equal(DragDropEffects.None, text.Effect);
            // Files keeps the order in which the files were added: typed, chosen, dropped.
            Assert.Equal(new object[] { typed, chosen, dropped }, create.Files);
            // Channel index 1 is PostComputation, as the asserts below expect.
            Ui.Get<ComboBoxEdit>(create, "channelEditBox").SelectedIndex = 1;
            Ui.Get<SpinEdit>(create, "prioritySpinBox").Value = 7;
            Ui.Get<MemoExEdit>(create, "descriptionEditBox").Text = "three at once";
            Assert.True(create.ValidateInfos());
            string error;
            Assert.True(create.CreateSequence(BoardName, BoardType.MicroAutoBoxII, new[] { Path.Combine(this.Folder, "lib") }, out error));

            // Success reports an empty string, not null.
            Assert.Equal(string.Empty, error);
            GridView sequences = Sequences(view, 3);
            // Each .py yields a .bcg of the same name beside it, while the dropped .bcg is used as
            // it is. All three files must exist.
            string[] expected = { Path.ChangeExtension(typed, ".bcg"), Path.ChangeExtension(chosen, ".bcg"), dropped };
            Assert.Equal(expected, Enumerable.Range(0, 3).Select(row => ((Sequence)sequences.GetRow(row)).FullPath));
            Assert.All(expected, file => Assert.True(System.IO.File.Exists(file)));
            Assert.All(Board(view).Sequences.Cast<Sequence>(), sequence =>
            {
                Assert.Equal(SequenceChannel.PostComputation, sequence.Channel);
                Assert.Equal(7, sequence.Priority);
                Assert.Equal("three at once", sequence.Description);
            });
            Assert.DoesNotContain(this.log, e => e.LogLevel == LogLevel.ERROR);
        }

        [Fact]
        public void SequenceMenuRunsPausesContinuesStopsReloadsAndDeletes()
        {
            PluginClass plugin = this.Start();
            SequenceControl view = Show<SequenceControl>(plugin, UserControlType.SEQUENCE);
            List<string> analysed = new List<string>();
            view.StaticCodeAnalysisCommandInvokedEvent += (sender, e) => analysed.Add(e.FileToCheck);
            // first sleeps, so each state read after a move shows that move and not FINISHED.
            string first = this.File("first.py", Sleeps);
            // An empty list means that no message box was shown.
            Assert.Empty(DropOnBoard(view, first, this.File("second.py", "y = 2\n")));
            GridView sequences = Sequences(view, 2);

            // Only row 0 moves, so second stays in INIT throughout.
            Choose(view, sequences, 0, Resources.MENU_ITEM_RUN);
            Assert.Equal("first:RUNNING second:INIT", States(view));
            Choose(view, sequences, 0, Resources.MENU_ITEM_PAUSE);
            Assert.Equal("first:PAUSED second:INIT", States(view));
            Choose(view, sequences, 0, Resources.MENU_ITEM_CONTINUE);
            Assert.Equal("first:RUNNING second:INIT", States(view));
            Choose(view, sequences, 0, Resources.MENU_ITEM_STOP);
            Assert.Equal("first:STOPPED second:INIT", States(view));

            Choose(view, sequences, 0, Resources.MENU_ITEM_CODE_ANALYSIS);
            Assert.Equal(new[] { first }, analysed);

            // Reload rebuilds first's .bcg from the changed .py, so its bytes differ. It re-adds
            // the sequence in INIT at the end of the list, so the order becomes second, first.
            string bcg = Path.ChangeExtension(first, ".bcg");
            byte[] before = System.IO.File.ReadAllBytes(bcg);
            System.IO.File.WriteAllText(first, "x = 'reloaded'\n");
            Choose(view, sequences, 0, Resources.MENU_ITEM_RELOAD);
            Ui.WaitFor(() => States(view) == "second:INIT first:INIT");
            Assert.Equal("second:INIT first:INIT", States(view));
            Assert.NotEqual(before, System.IO.File.ReadAllBytes(bcg));

            // Fetched again after the reload instead of reusing the earlier view.
            sequences = Sequences(view, 2);
            // Row 0 is now second, so deleting it leaves first.
            Choose(view, sequences, 0, Resources.MENU_ITEM_DELETE);
            Sequences(view, 1);
            Assert.Equal("first:INIT", States(view));
        }

        [Fact]
        public void BoardMenuActsOnAllSequencesOfTheBoardAndDoubleClickExpands()
        {
            PluginClass plugin = this.Start();
            SequenceControl view = Show<SequenceControl>(plugin, UserControlType.SEQUENCE);
            Assert.Empty(DropOnBoard(view, this.File("a.py", Sleeps), this.File("b.py", Sleeps)));
            GridView boards = Ui.Get<GridView>(view, "gridViewBoards");
            Sequences(view, 2);

            // Each board item moves both sequences at once.
            Choose(view, boards, 0, Resources.MENU_ITEM_RUN_ALL);
            Assert.Equal("a:RUNNING b:RUNNING", States(view));
            Choose(view, boards, 0, Resources.MENU_ITEM_PAUSE_ALL);
            Assert.Equal("a:PAUSED b:PAUSED", States(view));
            Choose(view, boards, 0, Resources.MENU_ITEM_CONTINUE_ALL);
            Assert.Equal("a:RUNNING b:RUNNING", States(view));
            Choose(view, boards, 0, Resources.MENU_ITEM_STOP_ALL);
            Assert.Equal("a:STOPPED b:STOPPED", States(view));
            // Reload all replaces every Sequence object: none of the old instances remain. Unlike
            // a single reload, it keeps the order a, b.
            Sequence[] old = Board(view).Sequences.Cast<Sequence>().ToArray();
            Choose(view, boards, 0, Resources.MENU_ITEM_RELOAD_ALL);
            Assert.Equal("a:INIT b:INIT", States(view));
            Assert.Empty(Board(view).Sequences.Cast<Sequence>().Intersect(old));
            Sequences(view, 2);
            Choose(view, boards, 0, Resources.MENU_ITEM_DELETE_ALL);
            Sequences(view, 0);

            // The first double-click collapses the row that Sequences expanded, and the second
            // expands it again.
            boards.SimulateDoubleClick(0);
            Assert.False(boards.GetMasterRowExpanded(0));
            boards.SimulateDoubleClick(0);
            Assert.True(boards.GetMasterRowExpanded(0));
        }

        [Fact]
        public void CreateSequenceEndsInTheErrorTextAndALogMessage()
        {
            PluginClass plugin = this.Start();
            CreateSequenceControl create = Show<CreateSequenceControl>(plugin, UserControlType.CREATE_SEQUENCE);
            string text = this.File("notes.txt");
            string error;
            // A .py with a syntax error gives ERR_GENERATE_BCG, and a .txt gives
            // ERR_UNKNOWN_FILE_EXT with its path. Both pass ValidateInfos but fail in
            // CreateSequence. The same text is returned and logged once as ERROR.
            foreach (string file in new[] { this.File("syntax.py", "x = (\n"), text })
            {
                this.log.Clear();
                // Clears the files from the previous round so that only one file is in play.
                create.Cancel();
                Type(create, file);
                Assert.True(create.ValidateInfos());
                Assert.False(create.CreateSequence(BoardName, BoardType.MicroAutoBoxII, new string[0], out error));
                Assert.Equal(file == text ? string.Format(Resources.ERR_UNKNOWN_FILE_EXT, text) : Resources.ERR_GENERATE_BCG, error);
                Assert.Equal(error, this.log.Single().Message);
                Assert.Equal(LogLevel.ERROR, this.log.Single().LogLevel);
            }

            create.Cancel();
            Type(create, this.File("imports.py", "import absent\n"));
            // With this box checked, an import that cannot be resolved no longer fails creation.
            Ui.Get<CheckEdit>(create, "ignoreMissingModulesCheckBox").Checked = true;
            Assert.True(create.CreateSequence(BoardName, BoardType.MicroAutoBoxII, new string[0], out error));

            this.log.Clear();
            // An unknown board name fails, and the error contains the name in single quotes.
            Assert.False(create.CreateSequence("unknown", BoardType.MicroAutoBoxII, null, out error));
            Assert.Contains("'unknown'", error);
            Assert.Equal(LogLevel.ERROR, this.log.Single().LogLevel);
        }

        [Fact]
        public void ValidateInfosKeepsThePriorityAndDescriptionBoundsAndRefusesAMissingTypedFile()
        {
            CreateSequenceControl create = Show<CreateSequenceControl>(this.Start(), UserControlType.CREATE_SEQUENCE);
            SpinEdit priority = Ui.Get<SpinEdit>(create, "prioritySpinBox");
            // Setting 257 leaves Priority at 1, while 256 is kept and the 0 after it is refused.
            // The accepted values are therefore 1 to 256.
            priority.Value = 257;
            Assert.Equal(1, create.Priority);
            priority.Value = 256;
            priority.Value = 0;
            Assert.Equal(256, create.Priority);
            // No file has been added yet, so validation fails.
            Assert.False(create.ValidateInfos());

            CheckedComboBoxEdit files = Ui.Get<CheckedComboBoxEdit>(create, "sequencesEditBox");
            string file = this.File("a.py");
            // The text is a comma-separated list, and one path in it that does not exist fails
            // validation.
            files.Text = file + ", " + Path.Combine(this.Folder, "missing.py");
            Assert.False(create.ValidateInfos());
            files.Text = file;
            // A description of 513 characters fails and one of 512 passes.
            create.Description = new string('d', 513);
            Assert.False(create.ValidateInfos());
            create.Description = new string('d', 512);
            Assert.True(create.ValidateInfos());
        }

        [Fact]
        public void RecentFilesComeBackUncheckedInANewControlUntilCleared()
        {
            string a = this.File("a.py");
            string b = this.File("b.bcg");
            CreateSequenceControl create = Show<CreateSequenceControl>(this.Start(), UserControlType.CREATE_SEQUENCE);
            // A passing ValidateInfos records the added files as recent files.
            Type(create, a + ", " + b);
            Assert.True(create.ValidateInfos());

            CreateSequenceControl again = Show<CreateSequenceControl>(this.Start(), UserControlType.CREATE_SEQUENCE);
            var items = Ui.Get<CheckedComboBoxEdit>(again, "sequencesEditBox").Properties.Items;
            // A control from a new plug-in lists them in order but leaves them unchecked, so its
            // Files is empty.
            Assert.Equal(new object[] { a, b }, items.Select(item => item.Value));
            Assert.Empty(again.Files);
            Button clear = Ui.Get<Button>(again, "buttonClearRecentFiles");
            // Clearing empties the list, disables the button, and also clears the stored list, as
            // the third control shows.
            clear.PerformClick();
            Assert.Equal(0, items.Count);
            Assert.False(clear.Enabled);

            CreateSequenceControl third = Show<CreateSequenceControl>(this.Start(), UserControlType.CREATE_SEQUENCE);
            Assert.Equal(0, Ui.Get<CheckedComboBoxEdit>(third, "sequencesEditBox").Properties.Items.Count);
        }

        [Fact]
        public void CancelPutsBackTheValuesSeenOnLoad()
        {
            string a = this.File("a.py");
            CreateSequenceControl create = Show<CreateSequenceControl>(this.Start(), UserControlType.CREATE_SEQUENCE);
            // These values are set after loading. Cancel must restore the values seen on load.
            Type(create, a);
            create.IgnoreMissingModule = true;
            create.SequenceChannel = SequenceChannel.PostComputation;
            create.Priority = 9;
            create.Description = "changed";
            CheckedComboBoxEdit files = Ui.Get<CheckedComboBoxEdit>(create, "sequencesEditBox");
            files.Text = a + ", typed but not added";

            create.Cancel();
            Assert.Empty(create.Files);
            // The added file stays as an unchecked item, while the typed text is cleared.
            Assert.Equal(1, files.Properties.Items.Count);
            Assert.Equal(string.Empty, files.Text);
            Assert.False(create.IgnoreMissingModule);
            Assert.Equal(SequenceChannel.PreComputation, create.SequenceChannel);
            // After Cancel the values are back to: channel PreComputation, priority 1, empty
            // description.
            Assert.Equal(1, create.Priority);
            Assert.Equal(string.Empty, create.Description);
        }

        [Fact]
        public void ARunEndingInAnExceptionShowsItsErrorWhoseWholeTextTheMenuCopies()
        {
            SequenceControl view = Show<SequenceControl>(this.Start(), UserControlType.SEQUENCE);
            // The script divides by zero, so the run ends in an exception.
            DropOnBoard(view, this.File("fails.py", "def f():\n    return 1 / 0\n\nf()\n"));
            GridView sequences = Sequences(view, 1);

            Choose(view, sequences, 0, Resources.MENU_ITEM_RUN);
            // A run that ends in an exception still reaches FINISHED.
            Ui.WaitFor(() => States(view) == "fails:FINISHED");
            string shown = sequences.GetRowCellDisplayText(0, Ui.Get<GridColumn>(view, "gridColumnLastError"));
            Assert.StartsWith("Traceback (most recent call last):", shown);
            // The column shows the whole traceback: its first and last lines are checked, and the
            // copy item must put the same text on the clipboard.
            Assert.EndsWith("\nZeroDivisionError: division by zero", shown);
            ContextMenuStrip menu = RightClick(view, sequences, 0);
            ToolStripItem copy = menu.Items[Resources.MENU_ITEM_COPY_ERROR_TEXT];
            Assert.True(copy.Enabled);
            copy.PerformClick();
            menu.Close();
            Assert.Equal(shown, Clipboard.GetText());
        }

        [Fact]
        public void MenuEnablesWhatTheStateAllows()
        {
            SequenceControl view = Show<SequenceControl>(this.Start(), UserControlType.SEQUENCE);
            DropOnBoard(view, this.File("a.py", "a = 1\n"), this.File("b.py", "b = 1\n"));
            GridView sequences = Sequences(view, 2);
            Sequence sequence = (Sequence)sequences.GetRow(0);
            string[] moves = { Resources.MENU_ITEM_RUN, Resources.MENU_ITEM_PAUSE, Resources.MENU_ITEM_CONTINUE, Resources.MENU_ITEM_STOP };
            Func<ContextMenuStrip, string> enabled = menu => string.Join(",", menu.Items.OfType<ToolStripMenuItem>().Where(item => item.Enabled).Select(item => item.Text));
            string always = string.Join(",", Resources.MENU_ITEM_RELOAD, Resources.MENU_ITEM_DELETE);
            string open = string.Join(",", Resources.MENU_ITEM_OPEN, Resources.MENU_ITEM_CODE_ANALYSIS);
            // Expected move items per state. For example, PAUSED allows Run, Continue and Stop,
            // while FINISHED allows none. The texts are compared with item.Text, so they must be
            // the shown labels.
            Dictionary<SequenceState, string> allowed = new Dictionary<SequenceState, string>()
            {
                { SequenceState.INIT, "Run" },
                { SequenceState.LOADING, "Run" },
                { SequenceState.RUNNING, "Pause,Stop" },
                { SequenceState.PAUSED, "Run,Continue,Stop" },
                { SequenceState.STOPPED, "Run" },
                { SequenceState.FINISHED, string.Empty },
            };
            foreach (KeyValuePair<SequenceState, string> pair in allowed)
            {
                // State is set directly so that each state is reached without running anything.
                typeof(Sequence).GetProperty("State").SetValue(sequence, pair.Key);
                ContextMenuStrip menu = RightClick(view, sequences, 0);
                // Empty parts are dropped, so for FINISHED the string starts with Reload and has
                // no leading comma. Reload and Delete are always enabled, and Open and code
                // analysis are enabled for a single row.
                Assert.Equal(string.Join(",", new[] { pair.Value, always, open }.Where(text => text.Length > 0)), enabled(menu));
                menu.Close();
            }

            // With both rows selected, all four moves, Reload, Delete and Open are enabled, but
            // code analysis is not.
            sequences.SelectAll();
            ContextMenuStrip both = RightClick(view, sequences, 1);
            Assert.Equal(string.Join(",", moves.Concat(new[] { always, Resources.MENU_ITEM_OPEN })), enabled(both));
            both.Close();
        }

        [Fact]
        public void KeysDoWhatTheMenuItemsShowingThemDo()
        {
            SequenceControl view = Show<SequenceControl>(this.Start(), UserControlType.SEQUENCE);
            List<string> analysed = new List<string>();
            view.StaticCodeAnalysisCommandInvokedEvent += (sender, e) => analysed.Add(e.FileToCheck);
            string a = this.File("a.py", Sleeps);
            DropOnBoard(view, a, this.File("b.py", "b = 1\n"));
            GridView sequences = Sequences(view, 2);
            ContextMenuStrip menu = Ui.Get<ContextMenuStrip>(view, "sequenceMenu");
            // Presses the shortcut that the menu item shows, so each key is checked against the
            // item that lists it.
            Action<string> press = item => Ui.Press(((ToolStripMenuItem)menu.Items[item]).ShortcutKeys);
            Ui.ShowDialog();
            Ui.Click(sequences, 0);

            press(Resources.MENU_ITEM_RUN);
            Assert.Equal("a:RUNNING b:INIT", States(view));
            press(Resources.MENU_ITEM_PAUSE);
            Assert.Equal("a:PAUSED b:INIT", States(view));
            press(Resources.MENU_ITEM_CONTINUE);
            Assert.Equal("a:RUNNING b:INIT", States(view));
            press(Resources.MENU_ITEM_STOP);
            Assert.Equal("a:STOPPED b:INIT", States(view));
            press(Resources.MENU_ITEM_CODE_ANALYSIS);
            Assert.Equal(new[] { a }, analysed);
            press(Resources.MENU_ITEM_RELOAD);
            // As with the menu, reload moves a to the end.
            Ui.WaitFor(() => States(view) == "b:INIT a:INIT");
            Assert.Equal("b:INIT a:INIT", States(view));

            // Row 1 is a after the reload.
            Ui.Click(Sequences(view, 2), 1);
            // Mono opens no file by its quoted path: the failure is logged with the file's path.
            press(Resources.MENU_ITEM_OPEN);
            Assert.Equal(string.Format(Resources.ERR_OPEN_SEQ, a), this.log[this.log.Count - 2].Message);
            // Once the file is deleted, Open logs ERR_FILE_EXISTS with the path, and the sequence
            // field holds the name without extension.
            System.IO.File.Delete(a);
            press(Resources.MENU_ITEM_OPEN);
            Assert.Equal(string.Format(Resources.ERR_FILE_EXISTS, a), this.log.Last().Message);
            Assert.Equal("a", this.log.Last().Sequence);
            // Row 1, a, is deleted and b remains.
            press(Resources.MENU_ITEM_DELETE);
            Sequences(view, 1);
            Assert.Equal("b:INIT", States(view));
        }

        [Fact]
        public void CodeAnalysisIsOnlyOfferedWithTheCodeChecker()
        {
            // Started with false, so the plug-in is built without the code checker.
            SequenceControl view = Show<SequenceControl>(this.Start(false), UserControlType.SEQUENCE);
            bool raised = false;
            view.StaticCodeAnalysisCommandInvokedEvent += (sender, e) => raised = true;
            DropOnBoard(view, this.File("a.py", "a = 1\n"));
            GridView sequences = Sequences(view, 1);

            ContextMenuStrip menu = RightClick(view, sequences, 0);
            Assert.Null(menu.Items[Resources.MENU_ITEM_CODE_ANALYSIS]);
            menu.Close();
            Ui.Click(sequences, 0);
            // Ctrl+A is pressed with the row selected and must raise no analysis event.
            Ui.Press(Keys.Control | Keys.A);
            Assert.False(raised);
        }

        [Fact]
        public void ReloadRebuildsTheBcgFromThePyBesideIt()
        {
            SequenceControl view = Show<SequenceControl>(this.Start(), UserControlType.SEQUENCE);
            string py = this.File("a.py", "a = 1\n");
            DropOnBoard(view, py);
            GridView sequences = Sequences(view, 1);
            Sequence sequence = (Sequence)sequences.GetRow(0);
            // A sequence made from a .py points at the .bcg beside it.
            Assert.Equal(Path.ChangeExtension(py, ".bcg"), sequence.FullPath);

            // After the syntax error, the reload fails with ERR_GENERATE_BCG and keeps the same
            // Sequence object at index 0.
            System.IO.File.WriteAllText(py, "a = (\n");
            this.log.Clear();
            Choose(view, sequences, 0, Resources.MENU_ITEM_RELOAD);
            Assert.Same(sequence, Board(view).Sequences[0]);
            Assert.Equal(Resources.ERR_GENERATE_BCG, this.log.Single().Message);
        }

        [Fact]
        public void FilesDroppedOnABoardAreAllCreatedOrNoneWithTheErrorInAMessageBox()
        {
            SequenceControl view = Show<SequenceControl>(this.Start(), UserControlType.SEQUENCE);
            string good = this.File("good.py", "x = 1\n");
            string text = this.File("notes.txt");
            // One bad file refuses the whole drop. good.py is not added either, and a single
            // message box shows the error.
            Assert.Equal(new[] { string.Format(Resources.ERR_UNKNOWN_FILE_EXT, text) }, DropOnBoard(view, good, text));
            Assert.Equal(new[] { Resources.ERR_GENERATE_BCG }, DropOnBoard(view, good, this.File("bad.py", "x = (\n")));
            Assert.Empty(Board(view).Sequences);

            string bcg = this.File("ready.bcg");
            // A .py and a .bcg dropped together are both added. The dropped .bcg keeps its own
            // path and gets channel UNASSIGNED.
            Assert.Empty(DropOnBoard(view, good, bcg));
            GridView sequences = Sequences(view, 2);
            Assert.Equal(SequenceChannel.UNASSIGNED, ((Sequence)sequences.GetRow(1)).Channel);
            Assert.Equal(bcg, ((Sequence)sequences.GetRow(1)).FullPath);
        }
    }
}
