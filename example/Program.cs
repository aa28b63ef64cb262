// The start: a short host program that does the RTT Manager's part and no more. It loads the
// plug-in, connects the boards named on the command line and shows the plug-in's controls.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using torneTec.RealTimeTesting.RealTimeTestManager.Core;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Contracts;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation;

namespace Host
{
    /// <summary>
    /// Entry point: runs the main form's message loop while the plugin is alive, with the board
    /// names taken straight from the command-line arguments.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Windows Forms needs the single-threaded apartment for its dialogs, clipboard and drag
        /// and drop.
        /// </summary>
        [STAThread]
        public static void Main(string[] boardNames)
        {
            Application.EnableVisualStyles();
            // The plugin outlives the main window: Dispose runs only after Application.Run
            // returns, that is after the form is closed.
            using (Plugin plugin = new Plugin(true))
            {
                Application.Run(new MainForm(plugin, boardNames));
            }
        }
    }

    public class MainForm : Form
    {
        private readonly Plugin plugin;

        public MainForm(Plugin plugin, string[] boardNames)
        {
            this.plugin = plugin;
            this.Text = "Real-Time Test Manager";
            this.Size = new Size(1000, 700);

            // Each cast throws InvalidCastException if GetUserControl returns another control type
            // for that kind.
            SequenceControl sequences = (SequenceControl)plugin.GetUserControl(UserControlType.SEQUENCE);
            LogViewControl log = (LogViewControl)plugin.GetUserControl(UserControlType.LOGVIEW);
            // The code checker control goes through Whole so its children fit, and unlike the
            // other views it is not docked to fill, so it keeps that size.
            CodeCheckerControl codeChecker = (CodeCheckerControl)Whole(plugin.GetUserControl(UserControlType.CODE_CHECKER));
            Control results = plugin.GetUserControl(UserControlType.CODE_CHECKER_RESULT);
            // Log messages can arrive off the UI thread; BeginInvoke queues the call on the thread
            // that owns the log view without blocking the sender, and it needs the view's window
            // handle to exist.
            plugin.NewLogMessageEvent += (sender, e) => log.BeginInvoke((Action)(() => log.CreateLogMessage(e.LogLevel, e.Module, e.Time, e.Board, e.Sequence, e.Message)));
            sequences.StaticCodeAnalysisCommandInvokedEvent += (sender, e) => codeChecker.FileToCheck = e.FileToCheck;

            // Layout: main puts the upper views above the log, top puts the sequences beside the
            // checker pair, and checker puts the code checker above its results.
            SplitContainer main = new SplitContainer() { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            SplitContainer top = new SplitContainer() { Dock = DockStyle.Fill };
            SplitContainer checker = new SplitContainer() { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            sequences.Dock = log.Dock = results.Dock = DockStyle.Fill;
            top.Panel1.Controls.Add(sequences);
            checker.Panel1.Controls.Add(codeChecker);
            checker.Panel2.Controls.Add(results);
            top.Panel2.Controls.Add(checker);
            main.Panel1.Controls.Add(top);
            main.Panel2.Controls.Add(log);
            this.Controls.Add(main);

            MenuStrip menu = new MenuStrip();
            menu.Items.Add("Create sequence...", null, (sender, e) => this.CreateSequence(sequences));
            menu.Items.Add("Options...", null, (sender, e) => this.ShowOptions());
            menu.Items.Add("About", null, (sender, e) => ShowDialog("About", plugin.GetUserControl(UserControlType.ABOUT)));
            // The menu is added after main, so docking lays it out first along the top and main
            // fills the space below it.
            this.Controls.Add(menu);

            // Connected once the window exists, so that the log view shows the messages.
            this.Shown += (sender, e) =>
            {
                // Set only now, when the containers have the form's size; main is horizontal, so
                // 420 is the height in pixels of the upper part.
                main.SplitterDistance = 420;
                top.SplitterDistance = 560;
                checker.SplitterDistance = 110;
                Array.ForEach(boardNames, name => plugin.Connect(name, BoardType.MicroAutoBoxII));
            };
        }

        /// <summary>
        /// Mono scales the children by its own font, but the fixed MaximumSize keeps the control at
        /// its designed size and cuts them: the control grows to hold them, and their bounds are set
        /// again so that the anchored ones stay where they are.
        /// </summary>
        private static Control Whole(Control control)
        {
            // Children and bounds are taken before the resize, because growing the control moves
            // or stretches anchored children.
            Control[] children = control.Controls.Cast<Control>().ToArray();
            Rectangle[] bounds = children.Select(child => child.Bounds).ToArray();
            control.MaximumSize = Size.Empty;
            // The size is the furthest right and bottom edge of any child, e.g. children ending at
            // x 400 and y 120 give 400 by 120; a control without children makes Max throw
            // InvalidOperationException.
            control.Size = new Size(bounds.Max(b => b.Right), bounds.Max(b => b.Bottom));
            for (int i = 0; i < children.Length; i++)
            {
                // Putting back each saved rectangle undoes what the anchors did during the resize.
                children[i].Bounds = bounds[i];
            }
            return control;
        }

        /// <summary>
        /// Shows the control in a dialog with OK and Cancel; extra controls go above them.
        /// </summary>
        private static DialogResult ShowDialog(string title, Control control, params Control[] extras)
        {
            using (Form dialog = new Form() { Text = title, FormBorderStyle = FormBorderStyle.FixedDialog, AutoSize = true, StartPosition = FormStartPosition.CenterParent })
            {
                FlowLayoutPanel panel = new FlowLayoutPanel() { FlowDirection = FlowDirection.TopDown, AutoSize = true, Dock = DockStyle.Fill };
                Button ok = new Button() { Text = "OK", DialogResult = DialogResult.OK };
                Button cancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel };
                // Docking is removed so the flow panel lays the control out at its own size.
                control.Dock = DockStyle.None;
                panel.Controls.Add(control);
                panel.Controls.AddRange(extras);
                panel.Controls.Add(ok);
                panel.Controls.Add(cancel);
                dialog.Controls.Add(panel);
                dialog.AcceptButton = ok;
                dialog.CancelButton = cancel;
                DialogResult result = dialog.ShowDialog();
                // The plugin's control is detached before the using block disposes the dialog,
                // since disposing a form disposes the controls it holds; the extras are disposed
                // with it.
                panel.Controls.Remove(control);
                return result;
            }
        }

        private void CreateSequence(SequenceControl sequences)
        {
            CreateSequenceControl create = (CreateSequenceControl)Whole(this.plugin.GetUserControl(UserControlType.CREATE_SEQUENCE));
            ComboBox board = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
            // With no boards nothing is selected and SelectedItem is null, which becomes
            // string.Empty below.
            board.Items.AddRange(sequences.BoardNames.ToArray());
            if (board.Items.Count > 0)
            {
                board.SelectedIndex = 0;
            }
            if (ShowDialog("Create sequence", create, new Label() { Text = "Board:", AutoSize = true }, board) != DialogResult.OK)
            {
                // Any result but OK, including closing the window, cancels the creation.
                create.Cancel();
                return;
            }
            string[] userSearchPaths;
            string error;
            // false reads the global module path list rather than the code checker's own; the
            // returned flag is ignored.
            ConfigurationAdapter.ReadModulePaths(out userSearchPaths, false);
            // The inputs are checked only after the dialog has closed, so a failed check shows a
            // message and ends without reopening the dialog.
            if (!create.ValidateInfos())
            {
                MessageBox.Show("Please check the files and values.", this.Text);
            }
            else if (!create.CreateSequence((string)board.SelectedItem ?? string.Empty, BoardType.MicroAutoBoxII, userSearchPaths, out error))
            {
                MessageBox.Show(error, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ShowOptions()
        {
            TabControl tabs = new TabControl() { Size = new Size(470, 290) };
            foreach (UserControlType type in new[] { UserControlType.GENERAL_OPTIONS, UserControlType.DEFAULT_OPTIONS, UserControlType.CODE_CHECKER_OPTIONS, UserControlType.VIEW_OPTIONS, UserControlType.PLATFORM_MGMT_OPTIONS })
            {
                TabPage page = new TabPage(type.ToString());
                page.Controls.Add(this.plugin.GetUserControl(type));
                tabs.TabPages.Add(page);
            }
            // Settings are written only on OK; each control's SaveSettings writes its own values.
            if (ShowDialog("Options", tabs) == DialogResult.OK)
            {
                ((GeneralOptionsControl)this.plugin.GetUserControl(UserControlType.GENERAL_OPTIONS)).SaveSettings();
                ((DefaultOptionsControl)this.plugin.GetUserControl(UserControlType.DEFAULT_OPTIONS)).SaveSettings();
                ((CodeCheckerOptionsControl)this.plugin.GetUserControl(UserControlType.CODE_CHECKER_OPTIONS)).SaveSettings();
                ((ViewOptionsControl)this.plugin.GetUserControl(UserControlType.VIEW_OPTIONS)).SaveSettings();
                ((PlatformManagementOptionsControl)this.plugin.GetUserControl(UserControlType.PLATFORM_MGMT_OPTIONS)).SaveSettings();
            }
            // The plugin's controls are taken off the pages afterwards, since a control has one
            // parent at a time and this tab control is left behind.
            foreach (TabPage page in tabs.TabPages)
            {
                page.Controls.Clear();
            }
        }
    }
}
