/*
 * Lets the user pick sequence files and their parameters, then creates one sequence per file on a
 * board. The checked combo box's item list is the single store of known files: the constructor
 * fills it from the recent-files configuration, and the file dialog, drag-drop and typed text add
 * to it. Only checked items count as selected (Files). The host is expected to call ValidateInfos
 * before CreateSequence. ValidateInfos turns typed paths into checked items and saves the recent
 * list. CreateSequence compiles .py files to .bcg and creates the sequences. Load records the
 * start values that Cancel writes back.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using torneTec.RealTimeTesting.RealTimeTestManager.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
    public class CreateSequenceControl : UserControl
    {
        /// <summary>
        /// Used only to raise error log events when creating sequences fails.
        /// </summary>
        private Plugin plugin;
        /// <summary>
        /// Provides board access in CreateSequence.
        /// </summary>
        private ServerCollection serverCollection;
        /// <summary>
        /// Last priority accepted in the range 1 to 256; spinEditPriority_TextChanged writes it
        /// back when the box leaves that range.
        /// </summary>
        private decimal priorityBeforeChange;
        /// <summary>
        /// This and the following start values are captured in Load and restored by Cancel.
        /// </summary>
        private List<object> startValueFiles;
        private bool startValueIgnoreMissingModule;
        private SequenceChannel startValueSequenceChannel;
        private int startValuePriority;
        private string startValueDescription;
        #region GUI

        /// <summary>
        /// Owns the tool tip controller and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox sequenceGroup;
        private DevExpress.XtraEditors.CheckEdit ignoreMissingModulesCheckBox;
        private System.Windows.Forms.GroupBox parametersGroup;
        private System.Windows.Forms.Label channelLabel;
        private DevExpress.XtraEditors.SpinEdit prioritySpinBox;
        private System.Windows.Forms.Label priorityLabel;
        private System.Windows.Forms.Label descriptionLabel;
        /// <summary>
        /// Its item list holds every known file, both recent and newly added; the checked items
        /// form the selection that Files returns.
        /// </summary>
        private DevExpress.XtraEditors.CheckedComboBoxEdit sequencesEditBox;
        private DevExpress.Utils.ToolTipController toolTipController;
        private DevExpress.XtraEditors.MemoExEdit descriptionEditBox;
        private DevExpress.XtraEditors.ComboBoxEdit channelEditBox;
        private Button buttonClearRecentFiles;


        #endregion


        #region Constructors
        public CreateSequenceControl(Plugin plugin, ServerCollection serverCollection)
        {
            // Must run first, since every control field stays null until it has run.
            InitializeComponent();
            // The designer sets the start value before TextChanged is subscribed, so it is taken
            // here as the last accepted value (else the first revert would give 0).
            priorityBeforeChange = prioritySpinBox.Value;
            this.plugin = plugin;
            this.serverCollection = serverCollection;
            // Selects the first item, "PreComputation", so the SequenceChannel getter never reads
            // a null SelectedItem.
            channelEditBox.SelectedItem = channelEditBox.Properties.Items[0];
            // Subscribed before ReadRecentFiles, so recent files loaded into the list enable the
            // clear button that the designer leaves disabled.
            sequencesEditBox.Properties.Items.ListChanged += Items_ListChanged;
        
            ReadRecentFiles();
            sequencesEditBox.Focus();
        }
        #endregion


        #region Properties
        /// <summary>
        /// The getter returns only the values of checked items. The setter appends the given values
        /// and keeps existing items, so reading back right after a set need not give the same list.
        /// </summary>
        public List<object> Files
        {
            get
            {
                return sequencesEditBox.Properties.Items.GetCheckedValues();
            }
            set
            {
                sequencesEditBox.Properties.Items.AddRange(value.ToArray());
            }
        }
        public bool IgnoreMissingModule
        {
            get
            {
                return ignoreMissingModulesCheckBox.Checked;
            }
            set
            {
                ignoreMissingModulesCheckBox.Checked = value;
            }
        }
        /// <summary>
        /// The getter maps the selected item text back to the enum; any unmatched text keeps the
        /// PreComputation default. The setter maps the other way and selects the item by IndexOf on
        /// that text.
        /// </summary>
        public SequenceChannel SequenceChannel
        {
            get
            {
                SequenceChannel sequenceChannel = SequenceChannel.PreComputation;
                switch (channelEditBox.SelectedItem.ToString())
                {
                    case "PreComputation":
                        sequenceChannel = SequenceChannel.PreComputation;
                        break;
                    case "PostComputation":
                        sequenceChannel = SequenceChannel.PostComputation;
                        break;
                }
                return sequenceChannel;
            }
            set
            {
                string channelText = "PreComputation";
                switch (value)
                {
                    case SequenceChannel.PreComputation:
                        channelText = "PreComputation";
                        break;
                    case SequenceChannel.PostComputation:
                        channelText = "PostComputation";
                        break;
                }
                channelEditBox.SelectedIndex = channelEditBox.Properties.Items.IndexOf(channelText);
            }
        }
        public int Priority
        {
            // The cast truncates the decimal value, while the "f0" edit mask keeps entries whole.
            get { return (int)prioritySpinBox.Value; }
            set { prioritySpinBox.Value = value; }
        }
        public string Description
        {
            get
            {
                return descriptionEditBox.Text;
            }
            set
            {
                descriptionEditBox.Text = value;
            }
        }
        #endregion


        #region Public Methods
        /// <summary>
        /// Runs in two passes. The first builds a list of .bcg paths: each .py file is compiled,
        /// .bcg files are taken as they are, and checked files that no longer exist are skipped
        /// silently. The second pass creates one sequence per path. The first failure is logged
        /// through the plugin and returned in errorMessage with false. Sequences created before a
        /// failing Create are not removed here.
        /// </summary>
        public bool CreateSequence(string boardName, BoardType boardType, string[] userSearchPaths, out string errorMessage)
        {
            var files = new List<string>();
            var board = serverCollection.AccessBoard(boardName, boardType, false);
            errorMessage = string.Empty;
            if (board == null)
            {
                errorMessage = string.Format("Connect to board '{0}' failed. For more information see log view.", boardName);
                return false;
            }
            // The board's grandparent is the server handed to the bytecode generator.
            var server = board.Parent.Parent;

            foreach (string file in Files)
            {
                if (System.IO.File.Exists(file))
                {
                    // The extension is compared ignoring case, as the file dialog's filter does.
                    if (string.Equals(Properties.Resources.FILE_EXT_PY, Path.GetExtension(file), StringComparison.OrdinalIgnoreCase))
                    {
                        try
                        {
                            var bcgConverter = new ByteCodeGeneratorAdapter();
                            // The IgnoreMissingModule check box setting is passed straight to the
                            // generator.
                            var bcgFile = bcgConverter.GenerateBCGFile(server, file, userSearchPaths, IgnoreMissingModule);
                            files.Add(bcgFile);
                        }
                        catch (Exception ex)
                        {
                            var tempError = string.Format(Properties.Resources.ERR_GENERATE_BCG, file, Environment.NewLine, ex.Message);
                            plugin.FireNewLogMessageEvent(this, new LogMessageEventArgs(LogLevel.ERROR, Properties.Resources.INFO_CREATE_SEQ, DateTime.Now, string.Empty, string.Empty, tempError));
                            errorMessage = tempError;
                            return false;
                        }
                    }
                    else if (string.Equals(Properties.Resources.FILE_EXT_BCG, Path.GetExtension(file), StringComparison.OrdinalIgnoreCase))
                    {
                        files.Add(file);
                    }
                    else
                    {
                        var tempError = string.Format(Properties.Resources.ERR_UNKNOWN_FILE_EXT, file);
                        plugin.FireNewLogMessageEvent(this, new LogMessageEventArgs(LogLevel.ERROR, Properties.Resources.INFO_CREATE_SEQ, DateTime.Now, string.Empty, string.Empty, tempError));
                        errorMessage = tempError;
                        return false;
                    }
                }
            }
            // Every sequence gets the same channel, priority and description.
            foreach (var file in files)
            {
                try
                {
                    board.SequenceCollection.Create(file, null, SequenceChannel, Priority, 0, Description);
                }
                catch (Exception ex)
                {
                    var tempError = string.Format(Properties.Resources.ERR_CREATE_SEQ, Environment.NewLine, ex.Message);
                    plugin.FireNewLogMessageEvent(this, new LogMessageEventArgs(LogLevel.ERROR, Properties.Resources.INFO_CREATE_SEQ, DateTime.Now, string.Empty, string.Empty, tempError));
                    errorMessage = tempError;
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Checks the parameters first and only then commits typed text. Recent files are saved
        /// only when every step passes. An empty edit text fails, so at least one file must be
        /// checked or typed.
        /// </summary>
        public bool ValidateInfos()
        {
            if (SequenceChannel != SequenceChannel.PreComputation && SequenceChannel != SequenceChannel.PostComputation)
            { 
                return false; 
            }
            // Matches the editor's MaxLength of 512.
            if (Description.Length > 512) 
            {
                return false;
            }
            // Accepts 1 to 256, as the spin box does.
            if (Priority < 1 || Priority > 256)
            {
                return false;
            }
            // The text is empty only when nothing is checked and nothing is typed.
            if (string.IsNullOrEmpty(sequencesEditBox.Text))
            {
                return false;
            }
            if (!AddListBoxItemFromEditBox())
            { 
                return false; 
            }
            WriteRecentFiles();
            return true;
        }
        public void SetFocusToTextBox()
        {
            sequencesEditBox.Focus();
        }
        /// <summary>
        /// Writes back the values captured on Load: the files checked then are checked again and
        /// no others, and a typed text not yet added is dropped.
        /// </summary>
        public void Cancel()
        {
            foreach (CheckedListBoxItem box in sequencesEditBox.Properties.Items)
            {
                box.CheckState = startValueFiles.Contains(box.Value) ? CheckState.Checked : CheckState.Unchecked;
            }
            // Rebuilds the text from the checked items, so AddListBoxItemFromEditBox later finds
            // no pending typed text.
            sequencesEditBox.Text = sequencesEditBox.Properties.GetCheckedItems().ToString();
            IgnoreMissingModule = startValueIgnoreMissingModule;
            SequenceChannel = startValueSequenceChannel;
            Priority = startValuePriority;
            Description = startValueDescription;
        }

        #endregion


        #region Event handler
        /// <summary>
        /// The edit box's second button has the default kind and opens the dialog. Each chosen file
        /// is matched against existing items by its string. It is added when missing and then
        /// checked, so picking the same file twice leaves one item.
        /// </summary>
        private void editSequences_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == ButtonPredefines.Ellipsis)
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Multiselect = true;
                openFileDialog.Filter = "RTTSequence (*.py)|*.py|Bytecodegenerator File (*.bcg)|*.bcg";
                openFileDialog.CheckFileExists = true;
                if (DialogResult.OK == openFileDialog.ShowDialog())
                {
                    foreach (string file in openFileDialog.FileNames)
                    {
                        var index = -1;
                        foreach (var box in sequencesEditBox.Properties.Items)
                        {
                            var tempFile = box.ToString();
                            if (file == tempFile)
                            {
                                index = sequencesEditBox.Properties.Items.IndexOf(box);
                                break;
                            }
                        }
                        if (index == -1)
                        {
                            index = sequencesEditBox.Properties.Items.Add(file);
                        }
                        // Guards the index returned by Add before it is used.
                        if (0 <= index && index < sequencesEditBox.Properties.Items.Count)
                        {
                            sequencesEditBox.Properties.Items[index].CheckState = CheckState.Checked;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Runs on every edit. For example, with 10 stored, typing 0 sets Value to 0, which is out
        /// of range, so 10 is written back. That write raises TextChanged again; the value is now
        /// in range and is stored unchanged.
        /// </summary>
        private void spinEditPriority_TextChanged(object sender, EventArgs e)
        {
            if (prioritySpinBox.Value < Decimal.One || prioritySpinBox.Value > 256)
            {
                prioritySpinBox.Value = priorityBeforeChange;
                return;
            }
            priorityBeforeChange = prioritySpinBox.Value;
        }
        private void CreateSequenceControl_Load(object sender, EventArgs e)
        {
            // Unchecks everything first, so the control opens with the recent files listed but
            // none selected, and the start values are recorded in that state.
            foreach (CheckedListBoxItem box in sequencesEditBox.Properties.Items)
            {
                box.CheckState = CheckState.Unchecked;
            }
            startValueFiles = Files;
            startValueIgnoreMissingModule = IgnoreMissingModule;
            startValueSequenceChannel = SequenceChannel;
            startValuePriority = Priority;
            startValueDescription = Description;
        }
        private void sequencesEditBox_Properties_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Enter commits typed paths to the list without opening the popup.
                AddListBoxItemFromEditBox();
            }
        }
        /// <summary>
        /// Dropped files that are not already checked, have a .py or .bcg extension and exist are
        /// checked, and added when they are not in the list yet. Anything else is ignored silently.
        /// </summary>
        private void sequencesEditBox_DragDrop(object sender, DragEventArgs e)
        {
            var data = e.Data.GetData("FileDrop");
            // The drop carries a file list: DragOver allows no other data.
            foreach (var datum in (data as string[]))
            {
                if (!Files.Contains(datum))
                {
                    var fileext = Path.GetExtension(datum).ToLowerInvariant();
                    if (Properties.Resources.FILE_EXT_PY == fileext  || Properties.Resources.FILE_EXT_BCG == fileext)
                    {
                        if (File.Exists(datum))
                        {
                            // An existing unchecked item with the same path is reused, otherwise
                            // the path is added; either way the item ends up checked.
                            var item = sequencesEditBox.Properties.Items.Cast<CheckedListBoxItem>().FirstOrDefault(box => datum.Equals(box.Value.ToString()));
                            var index = item != null ? sequencesEditBox.Properties.Items.IndexOf(item) : sequencesEditBox.Properties.Items.Add(datum);
                            sequencesEditBox.Properties.Items[index].CheckState = CheckState.Checked;
                        }
                    }
                }
            }
        }
        private void sequencesEditBox_DragOver(object sender, DragEventArgs e)
        {
            // Only files can be dropped.
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Move : DragDropEffects.None;
        }
        /// <summary>
        /// Before the dropdown opens, typed paths become checked items so the popup shows them.
        /// </summary>
        private void sequencesEditBox_QueryPopUp(object sender, CancelEventArgs e)
        {
            AddListBoxItemFromEditBox();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Returns false when any typed path names no existing file. It still goes on with the
        /// other parts. Differing text from the checked items' display text means the user typed
        /// something. The text is split on commas and each part trimmed. Checked files are skipped,
        /// existing unchecked items are checked, and new files are added checked. For example,
        /// "a.py, gone.py", where a.py exists and gone.py does not, checks a.py and returns false.
        /// Extensions are not checked here; CreateSequence rejects unknown ones.
        /// </summary>
        private bool AddListBoxItemFromEditBox()
        {
            var returnValue = true;
            if (!sequencesEditBox.Text.Equals(sequencesEditBox.Properties.GetCheckedItems().ToString()))
            {
                string[] fileParts = sequencesEditBox.Text.Split(',');
                foreach (var filePart in fileParts)
                {
                    var file = filePart.Trim();
                    if (!Files.Contains(file))
                    {
                        if (File.Exists(file))
                        {
                            var index = -1;
                            foreach (CheckedListBoxItem box in sequencesEditBox.Properties.Items)
                            {
                                if (file.Equals(box.Value.ToString()))
                                {
                                    index = sequencesEditBox.Properties.Items.IndexOf(box);
                                    break;
                                }
                            }
                            if (index < 0)
                            {
                                index = sequencesEditBox.Properties.Items.Add(file);
                            }
                            sequencesEditBox.Properties.Items[index].CheckState = CheckState.Checked;
                        }
                        else
                        {
                            returnValue = false;
                        }
                    }
                }
            }
            return returnValue;
        }
        /// <summary>
        /// Saves every item, checked or not, and returns the adapter's result.
        /// </summary>
        private bool WriteRecentFiles()
        {
            var list = new List<string>();
            foreach (CheckedListBoxItem box in sequencesEditBox.Properties.Items)
            {
                list.Add(box.Value.ToString());
            }
            return ConfigurationAdapter.WriteRecentFiles(list);
        }
        /// <summary>
        /// Trims each stored line and skips files that no longer exist or are already listed. New
        /// items are added unchecked. The adapter's result is returned even if no lines were added.
        /// </summary>
        private bool ReadRecentFiles()
        {
            var files = new string[0];
            var returnValue = ConfigurationAdapter.ReadRecentFiles(out files);
            foreach (var fileLine in files)
            {
                var file = fileLine.Trim();
                if (!Files.Contains(file) && File.Exists(file))
                {
                    var index = -1;
                    foreach (CheckedListBoxItem box in sequencesEditBox.Properties.Items)
                    {
                        if (file.Equals(box.Value.ToString()))
                        {
                            index = sequencesEditBox.Properties.Items.IndexOf(box);
                            break;
                        }
                    }
                    if (index < 0)
                    {
                        sequencesEditBox.Properties.Items.Add(file);
                    }
                }
            }
            return returnValue;
        }
        private void buttonClearRecentFiles_Click(object sender, EventArgs e)
        {
            // Removes checked items too. The empty list is then persisted, and ListChanged
            // disables the button.
            sequencesEditBox.Properties.Items.Clear();
            WriteRecentFiles();
        }
        private void Items_ListChanged(object sender, EventArgs e)
        {
            // Keeps the clear button enabled exactly while the list has items.
            if (sequencesEditBox.Properties.Items.Count > 0)
            {
                buttonClearRecentFiles.Enabled = true;
                return;
            }
            buttonClearRecentFiles.Enabled = false;
        }
        /// <summary>
        /// Each help handler shows its own topic and sets Handled, so the request does not also
        /// reach the parent control and open a second topic. The labels reuse their editors'
        /// handlers.
        /// </summary>
        private void CreateSequenceControl_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpAdapter.ShowHelp(55801);
            hlpevent.Handled = true;
        }
        private void sequencesEditBox_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpAdapter.ShowHelp(55802);
            hlpevent.Handled = true;
        }
        private void ignoreMissingModulesCheckBox_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpAdapter.ShowHelp(55803);
            hlpevent.Handled = true;
        }
        private void buttonClearRecentFiles_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpAdapter.ShowHelp(55804);
            hlpevent.Handled = true;
        }
        private void channelEditBox_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpAdapter.ShowHelp(55805);
            hlpevent.Handled = true;
        }
        private void prioritySpinBox_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpAdapter.ShowHelp(55806);
            hlpevent.Handled = true;
        }
        private void descriptionEditBox_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpAdapter.ShowHelp(55807);
            hlpevent.Handled = true;
        }
        #endregion



        #region Inizialisation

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
        /// Builds and wires every control; the event handlers above are subscribed here. Equal
        /// minimum and maximum sizes fix the control at 430 by 155. The sequence edit box gets two
        /// buttons: Combo opens the checked list, and the default button opens the file dialog. The
        /// priority spin box starts at 1 before its TextChanged handler is attached, which is why
        /// the constructor seeds priorityBeforeChange afterwards.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.sequenceGroup = new System.Windows.Forms.GroupBox();
            this.ignoreMissingModulesCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.sequencesEditBox = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.parametersGroup = new System.Windows.Forms.GroupBox();
            this.channelEditBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.descriptionLabel = new System.Windows.Forms.Label();
            this.priorityLabel = new System.Windows.Forms.Label();
            this.channelLabel = new System.Windows.Forms.Label();
            this.prioritySpinBox = new DevExpress.XtraEditors.SpinEdit();
            this.descriptionEditBox = new DevExpress.XtraEditors.MemoExEdit();
            this.buttonClearRecentFiles = new System.Windows.Forms.Button();
            this.sequenceGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ignoreMissingModulesCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sequencesEditBox.Properties)).BeginInit();
            this.parametersGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.channelEditBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.prioritySpinBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.descriptionEditBox.Properties)).BeginInit();
            this.SuspendLayout();
            this.sequenceGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sequenceGroup.Controls.Add(this.buttonClearRecentFiles);
            this.sequenceGroup.Controls.Add(this.ignoreMissingModulesCheckBox);
            this.sequenceGroup.Controls.Add(this.sequencesEditBox);
            this.sequenceGroup.Location = new System.Drawing.Point(0, 0);
            this.sequenceGroup.Name = "sequenceGroup";
            this.sequenceGroup.Size = new System.Drawing.Size(430, 74);
            this.sequenceGroup.TabIndex = 0;
            this.sequenceGroup.TabStop = false;
            this.sequenceGroup.Text = "Real-time test sequence";
            this.buttonClearRecentFiles.Enabled = false;
            this.buttonClearRecentFiles.Location = new System.Drawing.Point(304, 45);
            this.buttonClearRecentFiles.Name = "buttonClearRecentFiles";
            this.buttonClearRecentFiles.Size = new System.Drawing.Size(120, 23);
            this.buttonClearRecentFiles.TabIndex = 2;
            this.buttonClearRecentFiles.Text = "Clear recent files";
            this.buttonClearRecentFiles.UseVisualStyleBackColor = true;
            this.buttonClearRecentFiles.Click += new System.EventHandler(this.buttonClearRecentFiles_Click);
            this.buttonClearRecentFiles.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.buttonClearRecentFiles_HelpRequested);
            this.ignoreMissingModulesCheckBox.Location = new System.Drawing.Point(6, 45);
            this.ignoreMissingModulesCheckBox.Name = "ignoreMissingModulesCheckBox";
            this.ignoreMissingModulesCheckBox.Properties.Caption = "&Ignore missing modules";
            this.ignoreMissingModulesCheckBox.Properties.LookAndFeel.SkinName = "Seven Classic";
            this.ignoreMissingModulesCheckBox.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.ignoreMissingModulesCheckBox.Size = new System.Drawing.Size(136, 19);
            this.ignoreMissingModulesCheckBox.TabIndex = 1;
            this.ignoreMissingModulesCheckBox.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ignoreMissingModulesCheckBox_HelpRequested);
            this.sequencesEditBox.AllowDrop = true;
            this.sequencesEditBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sequencesEditBox.Location = new System.Drawing.Point(6, 19);
            this.sequencesEditBox.Name = "sequencesEditBox";
            this.sequencesEditBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sequencesEditBox.Properties.LookAndFeel.SkinName = "Seven Classic";
            this.sequencesEditBox.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.sequencesEditBox.Properties.PopupFormMinSize = new System.Drawing.Size(418, 250);
            this.sequencesEditBox.Properties.PopupFormSize = new System.Drawing.Size(418, 250);
            this.sequencesEditBox.Properties.SelectAllItemVisible = false;
            this.sequencesEditBox.Properties.ShowPopupCloseButton = false;
            this.sequencesEditBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.sequencesEditBox.Properties.KeyUp += new System.Windows.Forms.KeyEventHandler(this.sequencesEditBox_Properties_KeyUp);
            this.sequencesEditBox.Size = new System.Drawing.Size(418, 20);
            this.sequencesEditBox.TabIndex = 0;
            this.sequencesEditBox.ToolTipController = this.toolTipController;
            this.sequencesEditBox.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.sequencesEditBox_QueryPopUp);
            this.sequencesEditBox.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.editSequences_ButtonClick);
            this.sequencesEditBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.sequencesEditBox_DragDrop);
            this.sequencesEditBox.DragOver += new System.Windows.Forms.DragEventHandler(this.sequencesEditBox_DragOver);
            this.sequencesEditBox.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.sequencesEditBox_HelpRequested);
            this.parametersGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.parametersGroup.Controls.Add(this.channelEditBox);
            this.parametersGroup.Controls.Add(this.descriptionLabel);
            this.parametersGroup.Controls.Add(this.priorityLabel);
            this.parametersGroup.Controls.Add(this.channelLabel);
            this.parametersGroup.Controls.Add(this.prioritySpinBox);
            this.parametersGroup.Controls.Add(this.descriptionEditBox);
            this.parametersGroup.Location = new System.Drawing.Point(0, 80);
            this.parametersGroup.Name = "parametersGroup";
            this.parametersGroup.Size = new System.Drawing.Size(430, 76);
            this.parametersGroup.TabIndex = 1;
            this.parametersGroup.TabStop = false;
            this.parametersGroup.Text = "Parameters";
            this.channelEditBox.Location = new System.Drawing.Point(75, 19);
            this.channelEditBox.Name = "channelEditBox";
            this.channelEditBox.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.channelEditBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.channelEditBox.Properties.Items.AddRange(new object[] {
            "PreComputation",
            "PostComputation"});
            this.channelEditBox.Properties.LookAndFeel.SkinName = "Seven Classic";
            this.channelEditBox.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.channelEditBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.channelEditBox.Size = new System.Drawing.Size(241, 20);
            this.channelEditBox.TabIndex = 6;
            this.channelEditBox.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.channelEditBox_HelpRequested);
            this.descriptionLabel.AutoSize = true;
            this.descriptionLabel.Location = new System.Drawing.Point(6, 49);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.Size = new System.Drawing.Size(63, 13);
            this.descriptionLabel.TabIndex = 4;
            this.descriptionLabel.Text = "Description:";
            this.descriptionLabel.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.descriptionEditBox_HelpRequested);
            this.priorityLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.priorityLabel.AutoSize = true;
            this.priorityLabel.Location = new System.Drawing.Point(327, 22);
            this.priorityLabel.Margin = new System.Windows.Forms.Padding(50, 0, 3, 0);
            this.priorityLabel.Name = "priorityLabel";
            this.priorityLabel.Size = new System.Drawing.Size(41, 13);
            this.priorityLabel.TabIndex = 2;
            this.priorityLabel.Text = "Priority:";
            this.priorityLabel.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.prioritySpinBox_HelpRequested);
            this.channelLabel.AutoSize = true;
            this.channelLabel.Location = new System.Drawing.Point(20, 23);
            this.channelLabel.Name = "channelLabel";
            this.channelLabel.Size = new System.Drawing.Size(49, 13);
            this.channelLabel.TabIndex = 0;
            this.channelLabel.Text = "Channel:";
            this.channelLabel.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.channelEditBox_HelpRequested);
            this.prioritySpinBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.prioritySpinBox.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.prioritySpinBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.prioritySpinBox.Location = new System.Drawing.Point(374, 20);
            this.prioritySpinBox.Name = "prioritySpinBox";
            this.prioritySpinBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.prioritySpinBox.Properties.LookAndFeel.SkinName = "Seven Classic";
            this.prioritySpinBox.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.prioritySpinBox.Properties.Mask.EditMask = "f0";
            this.prioritySpinBox.Size = new System.Drawing.Size(50, 20);
            this.prioritySpinBox.TabIndex = 3;
            this.prioritySpinBox.TextChanged += new System.EventHandler(this.spinEditPriority_TextChanged);
            this.prioritySpinBox.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.prioritySpinBox_HelpRequested);
            this.descriptionEditBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.descriptionEditBox.Location = new System.Drawing.Point(75, 46);
            this.descriptionEditBox.Name = "descriptionEditBox";
            this.descriptionEditBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.descriptionEditBox.Properties.LookAndFeel.SkinName = "Seven Classic";
            this.descriptionEditBox.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.descriptionEditBox.Properties.MaxLength = 512;
            this.descriptionEditBox.Properties.PopupFormMinSize = new System.Drawing.Size(349, 250);
            this.descriptionEditBox.Properties.PopupFormSize = new System.Drawing.Size(349, 250);
            this.descriptionEditBox.Properties.ShowIcon = false;
            this.descriptionEditBox.Size = new System.Drawing.Size(349, 20);
            this.descriptionEditBox.TabIndex = 5;
            this.descriptionEditBox.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.descriptionEditBox_HelpRequested);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.parametersGroup);
            this.Controls.Add(this.sequenceGroup);
            this.MaximumSize = new System.Drawing.Size(430, 155);
            this.MinimumSize = new System.Drawing.Size(430, 155);
            this.Name = "CreateSequenceControl";
            this.Size = new System.Drawing.Size(430, 155);
            this.Load += new System.EventHandler(this.CreateSequenceControl_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.CreateSequenceControl_HelpRequested);
            this.sequenceGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ignoreMissingModulesCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sequencesEditBox.Properties)).EndInit();
            this.parametersGroup.ResumeLayout(false);
            this.parametersGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.channelEditBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.prioritySpinBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.descriptionEditBox.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
