/*
 * Shows log messages in a read-only, multi-select grid with severity icons, copy to clipboard,
 * clear, and a scroll lock. CreateLogMessage and the clear action only change the bound message
 * list, and once the control has loaded they also raise a flag. A 500 ms timer checks that flag
 * and queues at most one grid refresh per tick, so a burst of messages is redrawn once. The
 * refresh refits the narrow columns and scrolls to the last row unless scroll lock is checked. A
 * custom cell painter draws an icon before the severity text, picked from an image list whose
 * order matches the four severities.
 */
namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
    using torneTec.RealTimeTesting.RealTimeTestManager.Core;
    using DevExpress.Data;
    using DevExpress.Utils;
    using DevExpress.Utils.Menu;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    public class LogViewControl : UserControl
    {
        /// <summary>
        /// Signature used to queue UpdateLogMessageCollection through BeginInvoke from the timer
        /// tick.
        /// </summary>
        private delegate void UpdateLogMessageCollectionDelegate();

        /// <summary>
        /// The grid's data source; adds and clears go here first and appear only after the next
        /// refresh.
        /// </summary>
        private MessageList logMessages;

        /// <summary>
        /// Icons indexed by position: 0 info, 1 warning, 2 error, 3 question, matching the order
        /// they are added in the constructor and the indexes used in gridView_CustomDrawCell.
        /// </summary>
        private ImageCollection imageCollection;

        private ContextMenuStrip contextMenu;

        /// <summary>
        /// Kept as a field because its Checked state is the scroll lock read by
        /// UpdateLogMessageCollection.
        /// </summary>
        private ToolStripMenuItem menuItemFixScrolling;

        /// <summary>
        /// Set by the Load event; until then changes to the list do not schedule a refresh.
        /// </summary>
        private bool loaded;

        /// <summary>
        /// Set by CreateLogMessage and logMenuClear and reset by the timer, so many changes between
        /// ticks collapse into one refresh.
        /// </summary>
        private bool updateRequired;

        private Timer updateTimer;

        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraGrid.GridControl gridControl;

        private DevExpress.XtraGrid.Views.Grid.GridView gridView;

        private DevExpress.XtraGrid.Columns.GridColumn gridColumnLogLevel;

        private DevExpress.XtraGrid.Columns.GridColumn gridColumnBoard;

        private DevExpress.XtraGrid.Columns.GridColumn gridColumnSequence;

        private DevExpress.XtraGrid.Columns.GridColumn gridColumnTime;

        private DevExpress.XtraGrid.Columns.GridColumn gridColumnMessage;

        private DevExpress.XtraGrid.Columns.GridColumn gridColumnModule;

        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBoxLogLevel;

        public LogViewControl()
        {
            InitializeComponent();
            InitializeMenuItems();

            imageCollection = new ImageCollection();
            imageCollection.AddImage(Properties.Resources.INFO_ICON);
            imageCollection.AddImage(Properties.Resources.WARNING_ICON);
            imageCollection.AddImage(Properties.Resources.ERROR_ICON);
            imageCollection.AddImage(Properties.Resources.QUESTION_ICON);

            logMessages = new MessageList();

            // A memo editor on the message column with automatic row height lets multi-line
            // messages grow the row instead of being cut off.
            RepositoryItemMemoEdit memoEdit = new RepositoryItemMemoEdit();
            gridColumnMessage.ColumnEdit = memoEdit;
            gridView.OptionsView.RowAutoHeight = true;
            // Top alignment keeps the short cells level with the first line of a tall message row.
            gridView.Appearance.Row.TextOptions.VAlignment = VertAlignment.Top;
            // Binding happens after the grid is built by InitializeComponent; later changes to the
            // list are shown only through RefreshData.
            gridControl.DataSource = logMessages;

            // In the components container, the timer is stopped and released with the control.
            components = new System.ComponentModel.Container();
            updateTimer = new Timer(components);
            // Refresh period in milliseconds: the longest a new message waits before it shows.
            updateTimer.Interval = 500;
            updateTimer.Tick += new EventHandler(updateTimer_Tick);
            updateTimer.Start();
        }

        private void InitializeMenuItems()
        {
            // This menu replaces the grid's own row menu (see gridView_PopupMenuShowing); Ctrl+C
            // and Ctrl+Shift+C are also handled in gridView_KeyUp.
            contextMenu = new ContextMenuStrip();

            ToolStripMenuItem menuItemCopy = new ToolStripMenuItem(Properties.Resources.MENU_ITEM_COPY, null, new EventHandler(this.logMenuCopy_Click));
            menuItemCopy.Name = Properties.Resources.MENU_ITEM_COPY;
            menuItemCopy.ShortcutKeys = Keys.Control | Keys.C;
            contextMenu.Items.Add(menuItemCopy);

            ToolStripMenuItem menuItemCopyMsgText = new ToolStripMenuItem(Properties.Resources.MENU_ITEM_COPY_MSG_TEXT, null, new EventHandler(this.logMenuCopyMessageText_Click));
            menuItemCopyMsgText.Name = Properties.Resources.MENU_ITEM_COPY_MSG_TEXT;
            menuItemCopyMsgText.ShortcutKeys = Keys.Control | Keys.Shift | Keys.C;
            contextMenu.Items.Add(menuItemCopyMsgText);

            contextMenu.Items.Add(new ToolStripSeparator());

            ToolStripMenuItem menuItemClear = new ToolStripMenuItem(Properties.Resources.MENU_ITEM_CLEAR, null, new EventHandler(this.logMenuClear_Click));
            menuItemClear.Name = Properties.Resources.MENU_ITEM_CLEAR;
            contextMenu.Items.Add(menuItemClear);

            // Its Checked state is toggled by logMenuFixScrolling and read by
            // UpdateLogMessageCollection to decide whether to scroll.
            menuItemFixScrolling = new ToolStripMenuItem(Properties.Resources.MENU_ITEM_FIX_SCROLLING, null, new EventHandler(this.logMenuFixScrolling_Click));
            menuItemFixScrolling.Name = Properties.Resources.MENU_ITEM_FIX_SCROLLING;
            contextMenu.Items.Add(menuItemFixScrolling);
        }

        private void LogViewControl_Load(object sender, EventArgs e)
        {
            this.loaded = true;
        }

        /// <summary>
        /// Adds one entry to the list. Display waits for the next timer tick; before Load the
        /// message is stored but no refresh is scheduled.
        /// </summary>
        public void CreateLogMessage(LogLevel logLevel, string module, DateTime time, string board, string sequence, string message)
        {
            logMessages.Add(new LogMessageEventArgs(logLevel, module, time, board, sequence, message));
            if (loaded)
            {
                this.updateRequired = true;
            }
        }

        /// <summary>
        /// Runs on the UI thread, because it is a Windows Forms timer. BeginInvoke queues the
        /// refresh instead of running it now, and any error while queueing is ignored. The flag is
        /// cleared in finally, so a failed attempt is not retried until a new change sets it again.
        /// </summary>
        private void updateTimer_Tick(object sender, EventArgs e)
        {
            if (this.updateRequired)
            {
                try
                {
                    this.gridControl.BeginInvoke(new UpdateLogMessageCollectionDelegate(this.UpdateLogMessageCollection));
                }
                catch (Exception)
                {
                }
                finally
                {
                    updateRequired = false;
                }
            }
        }

        /// <summary>
        /// Rereads the bound list, refits every column except severity and message to its content,
        /// and then follows the newest row. With an empty list, DataRowCount - 1 is -1.
        /// </summary>
        private void UpdateLogMessageCollection()
        {
            this.gridView.RefreshData();
            this.gridColumnModule.BestFit();
            this.gridColumnBoard.BestFit();
            this.gridColumnSequence.BestFit();
            this.gridColumnTime.BestFit();

            if (!this.menuItemFixScrolling.Checked)
            {
                this.gridView.MakeRowVisible(this.gridView.DataRowCount - 1);
            }
        }

        /// <summary>
        /// For severity cells whose text matches one of the four resource strings, this paints the
        /// selection background and focus frame itself, draws the matching icon at the cell's
        /// top-left, and draws the text shifted right. Other text and other columns keep default
        /// painting.
        /// </summary>
        private void gridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.Column == this.gridColumnLogLevel)
            {
                if ((e.DisplayText == Properties.Resources.INFO) || (e.DisplayText == Properties.Resources.WARNING) || (e.DisplayText == Properties.Resources.ERROR) || (e.DisplayText == Properties.Resources.QUESTION))
                {
                    // The rectangle is grown by one pixel on each side so the background and focus
                    // frame cover the cell edges.
                    Rectangle bounds = e.Bounds; bounds.Inflate(1, 1);
                    GridRowCellState state = ((DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo)e.Cell).State;
                    if ((state & GridRowCellState.Selected) == GridRowCellState.Selected)
                        e.Graphics.FillRectangle(e.Appearance.GetBackBrush(e.Cache), bounds);
                    if ((state & GridRowCellState.Focused) == GridRowCellState.Focused)
                        e.Cache.Paint.DrawFocusRectangle(e.Graphics, bounds, e.Appearance.ForeColor, e.Appearance.BackColor);

                    if (e.DisplayText == Properties.Resources.INFO)
                        e.Graphics.DrawImage(imageCollection.Images[0], e.Bounds.Location);
                    else if (e.DisplayText == Properties.Resources.WARNING)
                        e.Graphics.DrawImage(imageCollection.Images[1], e.Bounds.Location);
                    else if (e.DisplayText == Properties.Resources.ERROR)
                        e.Graphics.DrawImage(imageCollection.Images[2], e.Bounds.Location);
                    else if (e.DisplayText == Properties.Resources.QUESTION)
                        e.Graphics.DrawImage(imageCollection.Images[3], e.Bounds.Location);

                    // The text starts 23 pixels right of the icon: for the default 35-pixel
                    // severity column, 12 pixels remain for text.
                    Rectangle bound = e.Bounds;
                    bound.Width = bound.Width - 23;
                    bound.X = bound.X + 23;
                    e.Appearance.TextOptions.VAlignment = VertAlignment.Top;
                    e.Appearance.DrawString(e.Cache, e.DisplayText, bound);

                    // Marking the event handled stops the grid from also drawing its own text over
                    // the icon.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Fits the same four columns as UpdateLogMessageCollection when the grid first loads.
        /// </summary>
        private void gridControl_Load(object sender, EventArgs e)
        {
            this.gridColumnModule.BestFit();
            this.gridColumnBoard.BestFit();
            this.gridColumnSequence.BestFit();
            this.gridColumnTime.BestFit();
        }

        private void gridView_KeyUp(object sender, KeyEventArgs e)
        {
            // Ctrl+C copies whole rows and Ctrl+Shift+C copies only message text, matching the
            // context menu shortcuts.
            if (e.Control == true)
            {
                if (e.KeyCode == Keys.C)
                {
                    if (e.Shift == false)
                    {
                        this.logMenuCopy(false);
                        e.Handled = true;
                    }
                    else
                    {
                        this.logMenuCopy(true);
                        e.Handled = true;
                    }
                }
            }
        }

        private void logMenuCopy_Click(object sender, EventArgs e)
        {
            logMenuCopy(false);
        }

        /// <summary>
        /// Builds the clipboard text from the selected rows in the order GetSelectedRows returns
        /// them: cells of visible columns joined by tabs, rows joined by CRLF, with no trailing
        /// separator. For two rows over three columns the result is "a\tb\tc\r\nd\te\tf". With
        /// onlyMessageText, each line holds just the message cell. With nothing selected, the
        /// clipboard is left unchanged.
        /// </summary>
        private void logMenuCopy(bool onlyMessageText)
        {
            if (0 < this.gridView.SelectedRowsCount)
            {
                string selectedText = String.Empty;

                int[] selectedRows = this.gridView.GetSelectedRows();
                for (int i = 0; i < this.gridView.SelectedRowsCount; i++)
                {
                    int rowHandle = selectedRows[i];

                    if (onlyMessageText)
                    {
                        selectedText += this.gridView.GetRowCellDisplayText(rowHandle, this.gridColumnMessage);
                    }
                    else
                    {
                        for (int c = 0; c < this.gridView.VisibleColumns.Count; c++)
                        {
                            selectedText += this.gridView.GetRowCellDisplayText(rowHandle, this.gridView.VisibleColumns[c]);
                            if (c != this.gridView.VisibleColumns.Count - 1)
                            {
                                selectedText += "\t";
                            }
                        }
                    }

                    if (i != this.gridView.SelectedRowsCount - 1)
                    {
                        selectedText += "\r\n";
                    }
                }

                Clipboard.SetDataObject(selectedText);
            }
        }

        private void logMenuCopyMessageText_Click(object sender, EventArgs e)
        {
            logMenuCopy(true);
        }

        private void logMenuClear_Click(object sender, EventArgs e)
        {
            logMenuClear();
        }

        /// <summary>
        /// Empties the list; as in CreateLogMessage, the grid refresh is scheduled only after Load.
        /// </summary>
        private void logMenuClear()
        {
            logMessages.Clear();
            if (this.loaded)
            {
                this.updateRequired = true;
            }
        }

        private void logMenuFixScrolling_Click(object sender, EventArgs e)
        {
            logMenuFixScrolling();
        }

        private void logMenuFixScrolling()
        {
            // Toggling only the check mark is enough, since UpdateLogMessageCollection reads it on
            // every refresh.
            this.menuItemFixScrolling.Checked = !this.menuItemFixScrolling.Checked;
        }

        private void gridView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // Only the row menu is replaced; the grid keeps its menus for other areas such as
            // column headers.
            if (e.MenuType == GridMenuType.Row)
            {
                // The grid fills this control from its origin, so the point given by the grid can
                // be used to place the menu on this control.
                this.contextMenu.Show(this, e.Point);
            }
        }

        private void LogViewControl_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpAdapter.ShowHelp(55814);
            // Marking the request handled keeps it from passing on to parent controls.
            hlpevent.Handled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // components holds the update timer, so disposing it also ends the periodic
                // refresh.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the grid layout: a read-only, multi-select view with six columns in display order
        /// severity, module, board, sequence, time and message. The severity column has a fixed
        /// width, and times are shown to milliseconds.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnLogLevel = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnModule = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnBoard = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnSequence = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnMessage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBoxLogLevel = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxLogLevel)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControl
            // 
            this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl.Location = new System.Drawing.Point(0, 0);
            this.gridControl.MainView = this.gridView;
            this.gridControl.Name = "gridControl";
            this.gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemImageComboBoxLogLevel});
            this.gridControl.Size = new System.Drawing.Size(498, 254);
            this.gridControl.TabIndex = 0;
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            this.gridControl.Load += new System.EventHandler(this.gridControl_Load);
            // 
            // gridView
            // 
            this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnLogLevel,
            this.gridColumnModule,
            this.gridColumnBoard,
            this.gridColumnSequence,
            this.gridColumnTime,
            this.gridColumnMessage});
            this.gridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView.GridControl = this.gridControl;
            this.gridView.Name = "gridView";
            this.gridView.OptionsBehavior.Editable = false;
            this.gridView.OptionsClipboard.CopyColumnHeaders = DevExpress.Utils.DefaultBoolean.False;
            this.gridView.OptionsNavigation.AutoFocusNewRow = true;
            this.gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView.OptionsSelection.MultiSelect = true;
            this.gridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowForFocusedRow;
            this.gridView.OptionsView.ShowGroupPanel = false;
            this.gridView.OptionsView.ShowIndicator = false;
            this.gridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridView_CustomDrawCell);
            this.gridView.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gridView_PopupMenuShowing);
            this.gridView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gridView_KeyUp);
            // 
            // gridColumnLogLevel
            // 
            this.gridColumnLogLevel.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnLogLevel.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gridColumnLogLevel.Caption = "Severity";
            this.gridColumnLogLevel.FieldName = "LogLevel";
            this.gridColumnLogLevel.Name = "gridColumnLogLevel";
            this.gridColumnLogLevel.OptionsColumn.AllowSize = false;
            this.gridColumnLogLevel.Visible = true;
            this.gridColumnLogLevel.VisibleIndex = 0;
            this.gridColumnLogLevel.Width = 35;
            // 
            // gridColumnModule
            // 
            this.gridColumnModule.Caption = "Module";
            this.gridColumnModule.FieldName = "Module";
            this.gridColumnModule.Name = "gridColumnModule";
            this.gridColumnModule.Visible = true;
            this.gridColumnModule.VisibleIndex = 1;
            this.gridColumnModule.Width = 84;
            // 
            // gridColumnBoard
            // 
            this.gridColumnBoard.Caption = "Board";
            this.gridColumnBoard.FieldName = "Board";
            this.gridColumnBoard.Name = "gridColumnBoard";
            this.gridColumnBoard.Visible = true;
            this.gridColumnBoard.VisibleIndex = 2;
            this.gridColumnBoard.Width = 84;
            // 
            // gridColumnSequence
            // 
            this.gridColumnSequence.Caption = "Sequence";
            this.gridColumnSequence.FieldName = "Sequence";
            this.gridColumnSequence.Name = "gridColumnSequence";
            this.gridColumnSequence.Visible = true;
            this.gridColumnSequence.VisibleIndex = 3;
            this.gridColumnSequence.Width = 84;
            // 
            // gridColumnTime
            // 
            this.gridColumnTime.Caption = "Time";
            this.gridColumnTime.DisplayFormat.FormatString = "HH:mm:ss.fff";
            this.gridColumnTime.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gridColumnTime.FieldName = "Time";
            this.gridColumnTime.Name = "gridColumnTime";
            this.gridColumnTime.Visible = true;
            this.gridColumnTime.VisibleIndex = 4;
            this.gridColumnTime.Width = 63;
            // 
            // gridColumnMessage
            // 
            this.gridColumnMessage.Caption = "Message";
            this.gridColumnMessage.FieldName = "Message";
            this.gridColumnMessage.Name = "gridColumnMessage";
            this.gridColumnMessage.Visible = true;
            this.gridColumnMessage.VisibleIndex = 5;
            this.gridColumnMessage.Width = 105;
            // 
            // repositoryItemImageComboBoxLogLevel
            // 
            this.repositoryItemImageComboBoxLogLevel.AutoHeight = false;
            this.repositoryItemImageComboBoxLogLevel.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, true)});
            this.repositoryItemImageComboBoxLogLevel.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", "Info", 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", "Warning", 1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", "Error", 2),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", "Question", 3)});
            this.repositoryItemImageComboBoxLogLevel.Name = "repositoryItemImageComboBoxLogLevel";
            // 
            // LogViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridControl);
            this.Name = "LogViewControl";
            this.Size = new System.Drawing.Size(498, 254);
            this.Load += new System.EventHandler(this.LogViewControl_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.LogViewControl_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxLogLevel)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
