namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Diagnostics;
    using System.Windows.Forms;
    using torneTec.RealTimeTesting.RealTimeTestManager.Core;
    using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Contracts;
    using DevExpress.Data;
    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using DevExpress.XtraEditors.Repository;

    public partial class SequenceControl : UserControl
    {
        private ServerCollection serverCollection;
        private ContextMenuStrip sequenceMenu;
        private System.Windows.Forms.ToolStripMenuItem menuItemRun;
        private System.Windows.Forms.ToolStripMenuItem menuItemPause;
        private System.Windows.Forms.ToolStripMenuItem menuItemContinue;
        private System.Windows.Forms.ToolStripMenuItem menuItemStop;
        private System.Windows.Forms.ToolStripMenuItem menuItemReload;
        private System.Windows.Forms.ToolStripMenuItem menuItemDelete;
        private System.Windows.Forms.ToolStripMenuItem menuItemCopyErrorText;
        private System.Windows.Forms.ToolStripMenuItem menuItemOpen;
        private System.Windows.Forms.ToolStripMenuItem menuItemStaticCodeAnalysis;
        private ContextMenuStrip boardMenu;
        private ToolStripMenuItem menuItemRunAll;
        private ToolStripMenuItem menuItemPauseAll;
        private ToolStripMenuItem menuItemContinueAll;
        private ToolStripMenuItem menuItemStopAll;
        private ToolStripMenuItem menuItemReloadAll;
        private ToolStripMenuItem menuItemDeleteAll;

        private bool loaded;
        private string[] dropFiles;
        private Board dropBoard;
        private string dropErrorMessage = string.Empty;
        private String updateDatastreamsOfSequence;
        private readonly bool isEnabledCodeChecker;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraGrid.GridControl gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewBoards;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewSequences;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewVariables;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnVariableName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnVariableValue;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnSequenceName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnPriority;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnState;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnFileName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnLastError;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnChannel;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDescription;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnBoardName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnConnection;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnAddress;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnVersion;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnSerialNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnType;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewDatastreams;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDatastreamName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDatastreamFileName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnFullPath;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit repositoryItemMemoExEdit;

        #region Constructor
        public SequenceControl(ServerCollection serverCollection, bool isEnabledCodeChecker)
        {
            this.isEnabledCodeChecker = isEnabledCodeChecker;
            InitializeComponent();
            InitializeMenuItems();

            this.serverCollection = serverCollection;

            gridControl.DataSource = this.serverCollection.Boards;
            this.serverCollection.BoardCollectionChangedEvent += new EventHandler<EventArgs>(serverCollection_BoardCollectionChangedEvent);
            this.serverCollection.BoardChangedEvent += new EventHandler<BoardChangedEventArgs>(serverCollection_BoardChangedEvent);

            gridViewBoards.MasterRowExpanded += new CustomMasterRowEventHandler(GridViewBoards_MasterRowExpanded);
        }
        #endregion Constructor

        /// <summary>
        /// Make sure a proper layout is set when expanding to children views.
        /// </summary>
        /// <param name="sender">
        /// The sender of the event.
        /// </param>
        /// <param name="e">
        /// The arguments of the event.
        /// </param>
        private void GridViewBoards_MasterRowExpanded(object sender, CustomMasterRowEventArgs e)
        {
            GridView expandedView = sender as GridView;
            if (expandedView != null)
            {
                expandedView.LayoutChanged();
            }
        }

        #region Cleanup

        public void CleanUp()
        {
            if (this.serverCollection != null)
            {
                this.serverCollection.BoardCollectionChangedEvent -= new EventHandler<EventArgs>(serverCollection_BoardCollectionChangedEvent);
                this.serverCollection.BoardChangedEvent -= new EventHandler<BoardChangedEventArgs>(serverCollection_BoardChangedEvent);
                this.serverCollection.Dispose();
            }
        }

        #endregion

        #region Properties
        public List<string> BoardNames
        {
            get
            {
                List<string> names = new List<string>();
                foreach (Board board in this.serverCollection.Boards)
                {
                    names.Add(board.DisplayName);
                }
                return names;
            }
        }
        #endregion Properties

        #region Event Handler

        public event EventHandler<StaticCodeAnalysisEventArgs> StaticCodeAnalysisCommandInvokedEvent;

        public void FireStaticCodeAnalysisCommandInvokedEvent(StaticCodeAnalysisEventArgs args)
        {
            if (null != this.StaticCodeAnalysisCommandInvokedEvent)
            {
                this.StaticCodeAnalysisCommandInvokedEvent(this, args);
            }
        }
        #endregion Event Handler

        private static void DoRowDoubleClick(GridView gridView, Point point)
        {
            if (gridView != null)
            {
                GridHitInfo info = gridView.CalcHitInfo(point);
                if (info != null)
                {
                    if (info.InRow || info.InRowCell)
                    {
                        if (gridView.IsMasterRow(info.RowHandle))
                            gridView.SetMasterRowExpanded(info.RowHandle, !gridView.GetMasterRowExpanded(info.RowHandle));
                    }
                }
            }
        }

        #region Initialize Menu
        private void InitializeMenuItems()
        {
            sequenceMenu = new ContextMenuStrip();

            /**
             * Add a item via MenuItemRun initialize.
             */
            menuItemRun = new System.Windows.Forms.ToolStripMenuItem(Properties.Resources.MENU_ITEM_RUN,
                Properties.Resources.RUN_ICON, sequenceMenuRun_Click);
            menuItemRun.Name = Properties.Resources.MENU_ITEM_RUN;
            menuItemRun.ShortcutKeys = Keys.Control | Keys.R;
            sequenceMenu.Items.Add(menuItemRun);


            /**
             * Add a item via MenuItemPause initialize.
             */
            menuItemPause = new System.Windows.Forms.ToolStripMenuItem(Properties.Resources.MENU_ITEM_PAUSE,
                Properties.Resources.PAUSE_ICON, sequenceMenuPause_Click);
            menuItemPause.Name = Properties.Resources.MENU_ITEM_PAUSE;
            menuItemPause.ShortcutKeys = Keys.Control | Keys.P;
            sequenceMenu.Items.Add(menuItemPause);


            /**
             * Add a item via MenuItemContinue initialize.
             */
            menuItemContinue = new System.Windows.Forms.ToolStripMenuItem(Properties.Resources.MENU_ITEM_CONTINUE,
                Properties.Resources.CONTINUE_ICON, sequenceMenuContinue_Click);
            menuItemContinue.Name = Properties.Resources.MENU_ITEM_CONTINUE;
            menuItemContinue.ShortcutKeys = Keys.Control | Keys.Shift | Keys.P;
            sequenceMenu.Items.Add(menuItemContinue);


            /**
             * Add a item via MenuItemStop initialize.
             */
            menuItemStop = new System.Windows.Forms.ToolStripMenuItem(Properties.Resources.MENU_ITEM_STOP,
                Properties.Resources.STOP_ICON, sequenceMenuStop_Click);
            menuItemStop.Name = Properties.Resources.MENU_ITEM_STOP;
            menuItemStop.ShortcutKeys = Keys.Control | Keys.S;
            sequenceMenu.Items.Add(menuItemStop);
            sequenceMenu.Items.Add(new System.Windows.Forms.ToolStripSeparator());


            /**
             * Add a item via MenuItemReload initialize.
             */
            menuItemReload = new System.Windows.Forms.ToolStripMenuItem(Properties.Resources.MENU_ITEM_RELOAD,
                Properties.Resources.RELOAD_ICON, sequenceMenuReload_Click);
            menuItemReload.Name = Properties.Resources.MENU_ITEM_RELOAD;
            menuItemReload.ShortcutKeys = Keys.F5;
            sequenceMenu.Items.Add(menuItemReload);


            /**
             * Add a item via MenuItemDelete initialize.
             */
            menuItemDelete = new System.Windows.Forms.ToolStripMenuItem(Properties.Resources.MENU_ITEM_DELETE,
                Properties.Resources.DELETE_ICON, sequenceMenuDelete_Click);
            menuItemDelete.Name = Properties.Resources.MENU_ITEM_DELETE;
            menuItemDelete.ShortcutKeys = Keys.Delete;
            sequenceMenu.Items.Add(menuItemDelete);
            sequenceMenu.Items.Add(new System.Windows.Forms.ToolStripSeparator());


            /**
             * Add a item via MenuItemCopyErrorText initialize.
             */
            menuItemCopyErrorText = new System.Windows.Forms.ToolStripMenuItem(Properties.Resources.MENU_ITEM_COPY_ERROR_TEXT,
                Properties.Resources.COPY_ICON, sequenceMenuCopyErrorText_Click);
            menuItemCopyErrorText.Name = Properties.Resources.MENU_ITEM_COPY_ERROR_TEXT;
            sequenceMenu.Items.Add(menuItemCopyErrorText);
            sequenceMenu.Items.Add(new System.Windows.Forms.ToolStripSeparator());


            /**
             * Add a item via MenuItemOpen initialize.
             */
            menuItemOpen = new System.Windows.Forms.ToolStripMenuItem(Properties.Resources.MENU_ITEM_OPEN,
                Properties.Resources.OPEN_ICON, sequenceMenuOpen_Click);
            menuItemOpen.Name = Properties.Resources.MENU_ITEM_OPEN;
            menuItemOpen.ShortcutKeys = Keys.Control | Keys.O;
            sequenceMenu.Items.Add(menuItemOpen);


            /**
             * Add a item via MenuItemStaticCodeAnalysis initialize.
             */
            menuItemStaticCodeAnalysis = new System.Windows.Forms.ToolStripMenuItem(Properties.Resources.MENU_ITEM_CODE_ANALYSIS,
                Properties.Resources.CODECHECKER_ICON, sequenceMenuStaticCodeAnalysis_Click);
            menuItemStaticCodeAnalysis.Name = Properties.Resources.MENU_ITEM_CODE_ANALYSIS;
            menuItemStaticCodeAnalysis.ShortcutKeys = Keys.Control | Keys.A;
            if (this.isEnabledCodeChecker)
            {
                sequenceMenu.Items.Add(new System.Windows.Forms.ToolStripSeparator());
                sequenceMenu.Items.Add(menuItemStaticCodeAnalysis);
            }


            boardMenu = new ContextMenuStrip();

            /**
             * Add a item via MenuItemRunAll initialize.
             */
            menuItemRunAll = new System.Windows.Forms.ToolStripMenuItem(Properties.Resources.MENU_ITEM_RUN_ALL,
                Properties.Resources.RUN_ICON, sequenceMenuRunAll_Click);
            menuItemRunAll.Name = Properties.Resources.MENU_ITEM_RUN_ALL;
            boardMenu.Items.Add(menuItemRunAll);


            /**
             * Add a item via MenuItemPauseAll initialize.
             */
            menuItemPauseAll = new System.Windows.Forms.ToolStripMenuItem(Properties.Resources.MENU_ITEM_PAUSE_ALL,
                Properties.Resources.PAUSE_ICON, sequenceMenuPauseAll_Click);
            menuItemPauseAll.Name = Properties.Resources.MENU_ITEM_PAUSE_ALL;
            boardMenu.Items.Add(menuItemPauseAll);


            /**
             * Add a item via MenuItemContinueAll initialize.
             */
            menuItemContinueAll = new System.Windows.Forms.ToolStripMenuItem(Properties.Resources.MENU_ITEM_CONTINUE_ALL,
                Properties.Resources.CONTINUE_ICON, sequenceMenuContinueAll_Click);
            menuItemContinueAll.Name = Properties.Resources.MENU_ITEM_CONTINUE_ALL;
            boardMenu.Items.Add(menuItemContinueAll);


            /**
             * Add a item via MenuItemStopAll initialize.
             */
            menuItemStopAll = new System.Windows.Forms.ToolStripMenuItem(Properties.Resources.MENU_ITEM_STOP_ALL,
                Properties.Resources.STOP_ICON, sequenceMenuStopAll_Click);
            menuItemStopAll.Name = Properties.Resources.MENU_ITEM_STOP_ALL;
            boardMenu.Items.Add(menuItemStopAll);
            boardMenu.Items.Add(new System.Windows.Forms.ToolStripSeparator());


            /**
             * Add a item via MenuItemReloadAll initialize.
             */
            menuItemReloadAll = new System.Windows.Forms.ToolStripMenuItem(Properties.Resources.MENU_ITEM_RELOAD_ALL,
                Properties.Resources.RELOAD_ICON, sequenceMenuReloadAll_Click);
            menuItemReloadAll.Name = Properties.Resources.MENU_ITEM_RELOAD_ALL;
            boardMenu.Items.Add(menuItemReloadAll);


            /**
             * Add a item via MenuItemDeleteAll initialize.
             */
            menuItemDeleteAll = new System.Windows.Forms.ToolStripMenuItem(Properties.Resources.MENU_ITEM_DELETE_ALL,
                Properties.Resources.DELETE_ICON, sequenceMenuDeleteAll_Click);
            menuItemDeleteAll.Name = Properties.Resources.MENU_ITEM_DELETE_ALL;
            boardMenu.Items.Add(menuItemDeleteAll);
        }
        #endregion Initialize Menu

        #region Changed Events of the grids

        private void SequenceControl_Load(object sender, EventArgs e)
        {
            loaded = true;
        }

        private delegate void UpdateBoardCollectionDelegate();
        private void UpdateBoardCollection()
        {
            gridControl.DefaultView.RefreshData();
            for (int i = 0; i < gridViewBoards.RowCount; i++)
            {
                gridViewBoards.CollapseMasterRow(i);
                gridViewBoards.ExpandMasterRow(i);
            }
        }

        private delegate void UpdateBoardDelegate(object sender, BoardChangedEventArgs e);
        private void UpdateBoard(Object sender, BoardChangedEventArgs e)
        {
            DatastreamCollection datastreamCollection = null;

            int rowHandle = gridViewBoards.LocateByValue("DisplayName", e.Board.DisplayName);
            int rowIndex = gridViewBoards.GetVisibleDetailRelationIndex(rowHandle);

            switch (e.ChangeType)
            {
                case ChangeType.DATASTREAM_CHANGED:
                    datastreamCollection = (sender as DatastreamCollection);
                    if (datastreamCollection != null)
                    {
                        GridView boardView = ((GridView)gridViewBoards.GetDetailView(rowHandle, rowIndex));
                        if (boardView != null)
                        {
                            boardView.RefreshData();
                            int sequenceRowHandle = boardView.LocateByValue("Name", datastreamCollection.Parent.Name);
                            if (sequenceRowHandle < 0)
                            {
                                updateDatastreamsOfSequence = datastreamCollection.Parent.Name;
                            }
                            else
                            {
                                GridView sequenceView = ((GridView)boardView.GetDetailView(sequenceRowHandle, 0));
                                if (sequenceView != null)
                                {
                                    boardView.CollapseMasterRow(sequenceRowHandle);
                                    sequenceView.RefreshData();
                                    boardView.ExpandMasterRow(sequenceRowHandle);
                                }
                            }
                        }
                        gridViewBoards.ExpandMasterRow(rowHandle);
                    }
                    break;
                case ChangeType.SEQUENCE_CHANGED:
                    if (sender is SequenceCollection && rowIndex == 0)
                    {
                        GridView sequenceView = ((GridView)gridViewBoards.GetDetailView(rowHandle, rowIndex));
                        if (sequenceView != null)
                        {
                            sequenceView.RefreshData();
                            if (!string.IsNullOrEmpty(updateDatastreamsOfSequence))
                            {
                                int sequenceRowHandle = sequenceView.LocateByValue("Name", updateDatastreamsOfSequence);
                                updateDatastreamsOfSequence = string.Empty;
                                GridView datastreamView = ((GridView)sequenceView.GetDetailView(sequenceRowHandle, 0));
                                if (datastreamView != null)
                                {
                                    sequenceView.CollapseMasterRow(sequenceRowHandle);
                                    datastreamView.RefreshData();
                                    sequenceView.ExpandMasterRow(sequenceRowHandle);
                                }
                            }
                        }
                        gridViewBoards.ExpandMasterRow(rowHandle);
                    }
                    break;
                case ChangeType.VARIABLE_CHANGED:
                    if (sender is VariableCollection && rowIndex == 1)
                    {
                        GridView variableView = ((GridView)gridViewBoards.GetDetailView(rowHandle, rowIndex));
                        if (variableView != null)
                            variableView.RefreshData();
                        gridViewBoards.ExpandMasterRow(rowHandle);
                    }
                    break;
            }
        }

        #endregion

        #region Navigate Details

        public void NavigateDetails(ColumnView inspectedView)
        {
            if (inspectedView == null)
                return;
            inspectedView.BeginUpdate();
            try
            {
                GridView gridView = inspectedView as GridView;
                int masterRowCount = (gridView != null) ? gridView.DataRowCount : inspectedView.RowCount;
                for (int visibleIndex = 0; visibleIndex < masterRowCount; visibleIndex++)
                {
                    // Navigate only along expanded master rows.
                    if (gridView != null)
                    {
                        gridView.InvalidateRow(visibleIndex); // Synchronize rows to update their master/detail glyphs.
                        int relationCount = gridView.GetRelationCount(visibleIndex); // Get the number of the relations for the current master row.
                        for (int relationIndex = 0; relationIndex < relationCount; relationIndex++)
                        {
                            bool wasExpanded = gridView.GetMasterRowExpandedEx(visibleIndex, relationIndex);
                            // Expand master rows temporarily.
                            if (!wasExpanded) gridView.SetMasterRowExpandedEx(visibleIndex, relationIndex, true);
                            // Call the method recursively to navigate into children views. 
                            NavigateDetails(gridView.GetDetailView(visibleIndex, relationIndex) as ColumnView);
                            // Collapse master rows (if they were collapsed).
                            gridView.SetMasterRowExpandedEx(visibleIndex, relationIndex, wasExpanded);
                        }
                    }
                }
            }
            finally
            {
                inspectedView.EndUpdate();
            }
        }

        #endregion

        #region Server Collection Events

        private void serverCollection_BoardCollectionChangedEvent(object sender, EventArgs e)
        {
            if (loaded)
                gridControl.BeginInvoke(new UpdateBoardCollectionDelegate(UpdateBoardCollection));
        }

        private void serverCollection_BoardChangedEvent(object sender, BoardChangedEventArgs e)
        {
            if (loaded)
                gridControl.BeginInvoke(new UpdateBoardDelegate(UpdateBoard), new object[] { sender, e });
        }

        #endregion

        #region Update MenuItem

        private void gridViewSequences_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            try
            {
                if (@"LastError" == e.Column.FieldName)
                {
                    e.DisplayText = (e.Value as ExecutionError).Value;
                }
            }
            catch (Exception) { e.DisplayText = string.Empty; }
        }

        private void gridViewSequences_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            DisableGroupContextMenuItems(e);
            if (GridMenuType.Row == e.MenuType)
            {
                Sequence[] sequences = GetSelectedSequences();
                
                if (sequences.Length == 1)
                {
                    Sequence sequence = sequences[0];

                    if (null != sequence)
                    {
                        if ((sequence.LastExecutionError != null) && (!string.IsNullOrEmpty(sequence.LastExecutionError.Value)))
                        {
                            menuItemCopyErrorText.Enabled = true;
                        }
                        else
                        {
                            menuItemCopyErrorText.Enabled = false;
                        }

                        switch (sequence.State)
                        {
                            case SequenceState.FINISHED:
                                this.menuItemRun.Enabled = false;
                                this.menuItemPause.Enabled = false;
                                this.menuItemContinue.Enabled = false;
                                this.menuItemStop.Enabled = false;
                                this.menuItemReload.Enabled = true;
                                this.menuItemDelete.Enabled = true;
                                this.menuItemOpen.Enabled = true;
                                this.menuItemStaticCodeAnalysis.Enabled = true;
                                break;

                            case SequenceState.INIT:
                                this.menuItemRun.Enabled = true;
                                this.menuItemPause.Enabled = false;
                                this.menuItemContinue.Enabled = false;
                                this.menuItemStop.Enabled = false;
                                this.menuItemReload.Enabled = true;
                                this.menuItemDelete.Enabled = true;
                                this.menuItemOpen.Enabled = true;
                                this.menuItemStaticCodeAnalysis.Enabled = true;
                                break;

                            case SequenceState.PAUSED:
                                this.menuItemRun.Enabled = true;
                                this.menuItemPause.Enabled = false;
                                this.menuItemContinue.Enabled = true;
                                this.menuItemStop.Enabled = true;
                                this.menuItemReload.Enabled = true;
                                this.menuItemDelete.Enabled = true;
                                this.menuItemOpen.Enabled = true;
                                this.menuItemStaticCodeAnalysis.Enabled = true;
                                break;

                            case SequenceState.RUNNING:
                                this.menuItemRun.Enabled = false;
                                this.menuItemPause.Enabled = true;
                                this.menuItemContinue.Enabled = false;
                                this.menuItemStop.Enabled = true;
                                this.menuItemReload.Enabled = true;
                                this.menuItemDelete.Enabled = true;
                                this.menuItemOpen.Enabled = true;
                                this.menuItemStaticCodeAnalysis.Enabled = true;
                                break;

                            case SequenceState.STOPPED:
                                this.menuItemRun.Enabled = true;
                                this.menuItemPause.Enabled = false;
                                this.menuItemContinue.Enabled = false;
                                this.menuItemStop.Enabled = false;
                                this.menuItemReload.Enabled = true;
                                this.menuItemDelete.Enabled = true;
                                this.menuItemOpen.Enabled = true;
                                this.menuItemStaticCodeAnalysis.Enabled = true;
                                break;

                            case SequenceState.LOADING:
                                this.menuItemRun.Enabled = true;
                                this.menuItemPause.Enabled = false;
                                this.menuItemContinue.Enabled = false;
                                this.menuItemStop.Enabled = false;
                                this.menuItemReload.Enabled = true;
                                this.menuItemDelete.Enabled = true;
                                this.menuItemOpen.Enabled = true;
                                this.menuItemStaticCodeAnalysis.Enabled = true;
                                break;

                            default:
                                this.menuItemRun.Enabled = false;
                                this.menuItemPause.Enabled = false;
                                this.menuItemContinue.Enabled = false;
                                this.menuItemStop.Enabled = false;
                                this.menuItemReload.Enabled = true;
                                this.menuItemDelete.Enabled = true;
                                this.menuItemOpen.Enabled = true;
                                this.menuItemStaticCodeAnalysis.Enabled = true;
                                break;
                        }                        
                    }
                }
                else if (sequences.Length > 1)
                {
                    menuItemRun.Enabled = true;
                    menuItemPause.Enabled = true;
                    menuItemContinue.Enabled = true;
                    menuItemStop.Enabled = true;
                    menuItemReload.Enabled = true;
                    menuItemDelete.Enabled = true;
                    menuItemCopyErrorText.Enabled = false;
                    menuItemOpen.Enabled = true;
                    menuItemStaticCodeAnalysis.Enabled = false;
                }
                else
                {
                    menuItemRun.Enabled = false;
                    menuItemPause.Enabled = false;
                    menuItemContinue.Enabled = false;
                    menuItemStop.Enabled = false;
                    menuItemReload.Enabled = false;
                    menuItemDelete.Enabled = false;
                    menuItemCopyErrorText.Enabled = false;
                    menuItemOpen.Enabled = false;
                    menuItemStaticCodeAnalysis.Enabled = false;
                }

                sequenceMenu.Show(this, e.Point);
            }
        }
        private void gridViewDatastreams_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            DisableGroupContextMenuItems(e);
        }

        private void gridViewVariables_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            DisableGroupContextMenuItems(e);
        }

        #endregion

        #region Context Menu Items
        private void sequenceMenuRun_Click(object sender, System.EventArgs e)
        {
            sequenceMenuRun();
        }

        private void sequenceMenuRunAll_Click(object sender, System.EventArgs e)
        {
            GridView boardView = (GridView)gridControl.FocusedView;
            if (null != boardView)
            {
                int[] selectedBoardRows = boardView.GetSelectedRows();

                if (selectedBoardRows.Length == 1)
                {
                    var row = boardView.GetRow(selectedBoardRows[0]);

                    if (row is Board)
                    {
                        var board = row as Board;
                        if (null != board)
                        {
                            try
                            {
                                board.SequenceCollection.RunAll();
                            }
                            catch (Exception ex) { LogSequenceError(board.DisplayName, string.Empty, ex); }
                        }
                    }
                }
            }
        }

        private void sequenceMenuRun()
        {
            foreach (Sequence sequence in GetSelectedSequences())
            {
                if (null != sequence)
                {
                    if (sequence.State == SequenceState.INIT || sequence.State == SequenceState.PAUSED
                        || sequence.State == SequenceState.STOPPED || sequence.State == SequenceState.LOADING)
                    {
                        try
                        {
                            sequence.Run();
                        }
                        catch (Exception ex) { LogSequenceError(sequence.Parent.Parent.DisplayName, sequence.Name, ex); }
                    }
                }
            }
        }

        /// <summary>
        /// Logs a move of the sequences that failed, so that the user learns of it.
        /// </summary>
        private void LogSequenceError(string board, string sequence, Exception ex)
        {
            serverCollection.FireNewLogMessageEvent(this, new LogMessageEventArgs(
                LogLevel.ERROR,
                Properties.Resources.INFO_SEQ_CTRL,
                DateTime.Now,
                board,
                sequence,
                ex.Message));
        }

        private void sequenceMenuPause_Click(object sender, System.EventArgs e)
        {
            sequenceMenuPause();
        }

        private void sequenceMenuPauseAll_Click(object sender, System.EventArgs e)
        {
            GridView boardView = (GridView)gridControl.FocusedView;
            if (null != boardView)
            {
                int[] selectedBoardRows = boardView.GetSelectedRows();

                if (selectedBoardRows.Length == 1)
                {
                    var row = boardView.GetRow(selectedBoardRows[0]);

                    if (row is Board)
                    {
                        var board = row as Board;
                        if (null != board)
                        {
                            try
                            {
                                board.SequenceCollection.PauseAll();
                            }
                            catch (Exception ex) { LogSequenceError(board.DisplayName, string.Empty, ex); }
                        }
                    }
                }
            }
        }

        private void sequenceMenuPause()
        {
            foreach (Sequence sequence in GetSelectedSequences())
            {
                if (null != sequence)
                {
                    if (sequence.State == SequenceState.RUNNING)
                    {
                        try
                        {
                            sequence.Pause();
                        }
                        catch (Exception ex) { LogSequenceError(sequence.Parent.Parent.DisplayName, sequence.Name, ex); }
                    }
                }
            }
        }

        private void sequenceMenuContinue_Click(object sender, System.EventArgs e)
        {
            sequenceMenuContinue();
        }

        private void sequenceMenuContinueAll_Click(object sender, System.EventArgs e)
        {
            GridView boardView = (GridView)gridControl.FocusedView;
            if (null != boardView)
            {
                int[] selectedBoardRows = boardView.GetSelectedRows();

                if (selectedBoardRows.Length == 1)
                {
                    var row = boardView.GetRow(selectedBoardRows[0]);

                    if (row is Board)
                    {
                        var board = row as Board;
                        if (null != board)
                        {
                            try
                            {
                                board.SequenceCollection.ContinueAll();
                            }
                            catch (Exception ex) { LogSequenceError(board.DisplayName, string.Empty, ex); }
                        }
                    }
                }
            }
        }

        private void sequenceMenuContinue()
        {
            foreach (Sequence sequence in GetSelectedSequences())
            {
                if (null != sequence)
                {
                    if (sequence.State == SequenceState.PAUSED)
                    {
                        try
                        {
                            sequence.Continue();
                        }
                        catch (Exception ex) { LogSequenceError(sequence.Parent.Parent.DisplayName, sequence.Name, ex); }
                    }
                }
            }
        }

        private void sequenceMenuStop_Click(object sender, System.EventArgs e)
        {
            sequenceMenuStop();
        }

        private void sequenceMenuStopAll_Click(object sender, System.EventArgs e)
        {
            GridView boardView = (GridView)gridControl.FocusedView;
            if (null != boardView)
            {
                int[] selectedBoardRows = boardView.GetSelectedRows();

                if (selectedBoardRows.Length == 1)
                {
                    var row = boardView.GetRow(selectedBoardRows[0]);

                    if (row is Board)
                    {
                        var board = row as Board;
                        if (null != board)
                        {
                            try
                            {
                                board.SequenceCollection.StopAll();
                            }
                            catch (Exception ex) { LogSequenceError(board.DisplayName, string.Empty, ex); }
                        }
                    }
                }
            }
        }

        private void sequenceMenuStop()
        {
            foreach (Sequence sequence in GetSelectedSequences())
            {
                if (null != sequence)
                {
                    if (sequence.State == SequenceState.RUNNING || sequence.State == SequenceState.PAUSED)
                    {
                        try
                        {
                            sequence.Stop();
                        }
                        catch (Exception ex) { LogSequenceError(sequence.Parent.Parent.DisplayName, sequence.Name, ex); }
                    }
                }
            }
        }

        private void sequenceMenuReload_Click(object sender, System.EventArgs e)
        {
            sequenceMenuReloadAsync();
        }

        private void sequenceMenuReloadAll_Click(object sender, System.EventArgs e)
        {
            GridView boardView = (GridView)gridControl.FocusedView;
            if (null != boardView)
            {
                int[] selectedBoardRows = boardView.GetSelectedRows();

                if (selectedBoardRows.Length == 1)
                {
                    boardView = (GridView)boardView.GetDetailView(selectedBoardRows[0], 0);
                    if (null != boardView)
                    {
                        gridControl.FocusedView = boardView;
                        boardView.SelectAll();
                        sequenceMenuReloadAsync();
                    }
                }
            }
        }

        private void sequenceMenuReloadAsync()
        {
            LongLastingJob reloadJob = new LongLastingJob(sequenceMenuReload, LongLastingJob.NoOp, true,
                 Properties.Resources.PROGRESS_PLEASE_WAIT,
                Properties.Resources.PROGRESS_RELOADING_SEQ);
            reloadJob.Start();
        }

        private void sequenceMenuReload()
        {
            string[] userSearchPaths;
            ConfigurationAdapter.ReadModulePaths(out userSearchPaths, false);

            // This runs as a background job: the grid is read and changed on its own thread.
            foreach (Sequence sequence in (Sequence[])gridControl.Invoke((Func<Sequence[]>)GetSelectedSequences))
            {
                if (null != sequence)
                {
                    SequenceCollection sequenceCollection = sequence.Parent;
                    string fullPath = sequence.FullPath;

                    if (this.RebuildBcgFile(fullPath, userSearchPaths, sequenceCollection))
                    {
                        SequenceChannel channel = sequence.Channel;
                        int priority = sequence.Priority;
                        string description = sequence.Description;

                        gridControl.Invoke((Action)gridViewSequences.ClearSelection);

                        bool isRemoved = true;

                        try
                        {
                            sequence.Remove();
                        }
                        catch (Exception ex) { isRemoved = false; LogSequenceError(sequence.Parent.Parent.DisplayName, sequence.Name, ex); }

                        if (isRemoved)
                        {
                            sequenceCollection.Create(fullPath, null, channel, priority, 0, description);
                        }
                    }
                }
            }
        }

        private bool RebuildBcgFile(String fileName, string[] userSearchPaths, SequenceCollection sequenceCollection)
        {
            string pythonFile = string.Empty;
            Server server = sequenceCollection.Parent.Parent.Parent;

            try
            {
                pythonFile = fileName.Substring(0, fileName.Length - 3) + "py";
                var byteCodeGeneratorAdapter = new ByteCodeGeneratorAdapter();
                byteCodeGeneratorAdapter.GenerateBCGFile(server, pythonFile, userSearchPaths, false);
            }
            catch (Exception ex)
            {
                string message = string.Format(Properties.Resources.ERR_GENERATE_BCG, pythonFile, Environment.NewLine, ex.Message);
                serverCollection.FireNewLogMessageEvent(this, new LogMessageEventArgs(
                    LogLevel.ERROR,
                    Properties.Resources.INFO_CREATE_SEQ,
                    DateTime.Now,
                    string.Empty,
                    string.Empty,
                    message));
                return false;
            }

            return true;
        }

        private void sequenceMenuDelete_Click(object sender, System.EventArgs e)
        {
            sequenceMenuDeleteAsync();
        }

        private void sequenceMenuDeleteAll_Click(object sender, System.EventArgs e)
        {
            GridView boardView = (GridView)gridControl.FocusedView;
            if (null != boardView)
            {
                int[] selectedBoardRows = boardView.GetSelectedRows();

                if (selectedBoardRows.Length == 1)
                {
                    boardView = (GridView)boardView.GetDetailView(selectedBoardRows[0], 0);
                    if (null != boardView)
                    {
                        gridControl.FocusedView = boardView;
                        boardView.SelectAll();
                        sequenceMenuDeleteAsync();
                    }
                }
            }
        }

        private void sequenceMenuDeleteAsync()
        {
            LongLastingJob deleteJob = new LongLastingJob(sequenceMenuDelete, LongLastingJob.NoOp, true,
                 Properties.Resources.PROGRESS_PLEASE_WAIT,
                  Properties.Resources.PROGRESS_DELETING_SEQ);
            deleteJob.Start();
        }

        private void sequenceMenuDelete()
        {
            // This runs as a background job: the grid is read and changed on its own thread.
            int[] selectedRowHandles = (int[])gridControl.Invoke((Func<int[]>)GetSelectedSequenceRowHandles);
            Sequence[] sequences = (Sequence[])gridControl.Invoke((Func<Sequence[]>)GetSelectedSequences);
            GridView gridView = (GridView)gridControl.Invoke((Func<BaseView>)(() => gridControl.FocusedView));
            if (gridView != null)
            {
                try
                {
                    gridControl.Invoke((Action)(() =>
                    {
                        foreach (int rowHandle in selectedRowHandles)
                        {
                            gridView.CollapseMasterRow(rowHandle);
                        }
                    }));
                }
                catch (Exception) { }
            }
            foreach (Sequence sequence in sequences)
            {
                gridControl.Invoke((Action)gridViewSequences.ClearSelection);
                try
                {
                    sequence.Remove();
                }
                catch (Exception ex) { LogSequenceError(sequence.Parent.Parent.DisplayName, sequence.Name, ex); }
            }
        }

        private int[] GetSelectedSequenceRowHandles()
        {
            List<int> sequencesRows = new List<int>();

            GridView sequencesView = (GridView)gridControl.FocusedView;
            if (null != sequencesView)
            {
                int[] selectedSequencesRows = sequencesView.GetSelectedRows();
                if (selectedSequencesRows.Length == 0)
                {
                    selectedSequencesRows = new int[] { sequencesView.FocusedRowHandle };
                }

                foreach (int rowHandle in selectedSequencesRows)
                {
                    if (sequencesView.GetRow(rowHandle) is Sequence)
                    {
                        sequencesRows.Add(rowHandle);
                    }
                }
            }

            return sequencesRows.ToArray();
        }

        private Sequence[] GetSelectedSequences()
        {
            List<Sequence> sequences = new List<Sequence>();

            GridView sequencesView = (GridView)gridControl.FocusedView;
            if (null != sequencesView)
            {
                int[] selectedSequencesRows = sequencesView.GetSelectedRows();
                if (selectedSequencesRows.Length == 0)
                {
                    selectedSequencesRows = new int[] { sequencesView.FocusedRowHandle };
                }

                foreach (int rowHandle in selectedSequencesRows)
                {
                    var row = sequencesView.GetRow(rowHandle);

                    if (row is Sequence)
                    {
                        var sequence = row as Sequence;

                        if (null != sequence)
                        {
                            sequences.Add(sequence);
                        }
                    }
                }
            }

            return sequences.ToArray();
        }

        private void sequenceMenuCopyErrorText_Click(object sender, EventArgs e)
        {
            sequenceMenuCopyErrorText();
        }

        private void sequenceMenuCopyErrorText()
        {
            GridView sequencesView = (GridView)gridControl.FocusedView;
            if (sequencesView.GetFocusedRow() is Sequence)
            {
                Sequence sequence = sequencesView.GetFocusedRow() as Sequence;
                if ((sequence.LastExecutionError != null) && (!string.IsNullOrEmpty(sequence.LastExecutionErrorCompleteText)))
                {
                    Clipboard.SetDataObject(sequence.LastExecutionErrorCompleteText);
                }
            }
        }

        private void sequenceMenuOpen_Click(object sender, EventArgs e)
        {
            sequenceMenuOpen();
        }

        private void sequenceMenuOpen()
        {
            string pythonFilePath = string.Empty;
            try
            {
                foreach (Sequence sequence in GetSelectedSequences())
                {
                    if (null != sequence)
                    {
                        pythonFilePath = sequence.FullPath;
                        pythonFilePath = pythonFilePath.Substring(0, pythonFilePath.Length - 3) + "py";

                        if (File.Exists(pythonFilePath))
                        {
                            // Set the ShellExecute property to enable a detached process.
                            Process application = new Process();
                            application.StartInfo = new ProcessStartInfo("\"" + pythonFilePath + "\"");

                            application.StartInfo.UseShellExecute = true;
                            // Start gives false when a program that is already running opens the
                            // file, and a program without a window has no input idle state.
                            if (application.Start())
                            {
                                try
                                {
                                    application.WaitForInputIdle();
                                }
                                catch (InvalidOperationException) { }
                            }
                            application.Dispose();
                        }
                        else
                        {
                            string message = string.Format(Properties.Resources.ERR_FILE_EXISTS, pythonFilePath);
                            serverCollection.FireNewLogMessageEvent(this, new LogMessageEventArgs(
                                LogLevel.ERROR,
                                Properties.Resources.INFO_SEQ_CTRL,
                                DateTime.Now,
                                sequence.Parent.Parent.DisplayName,
                                sequence.Name,
                                message));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                serverCollection.FireNewLogMessageEvent(this, new LogMessageEventArgs(
                                LogLevel.ERROR,
                                Properties.Resources.INFO_SEQ_CTRL,
                                DateTime.Now,
                                string.Empty,
                                string.Empty,
                                string.Format(Properties.Resources.ERR_OPEN_SEQ, pythonFilePath)));
                serverCollection.FireNewLogMessageEvent(this, new LogMessageEventArgs(
                                LogLevel.ERROR,
                                Properties.Resources.INFO_SEQ_CTRL,
                                DateTime.Now,
                                string.Empty,
                                string.Empty,
                                ex.Message));
            }
        }

        private void sequenceMenuStaticCodeAnalysis_Click(object sender, EventArgs e)
        {
            sequenceMenuStaticCodeAnalysis();
        }

        private void sequenceMenuStaticCodeAnalysis()
        {
            try
            {
                GridView sequencesView = (GridView)gridControl.FocusedView;
                if (sequencesView.GetFocusedRow() is Sequence)
                {
                    Sequence sequence = sequencesView.GetFocusedRow() as Sequence;

                    if (sequence != null)
                    {
                        string pythonFilePath = sequence.FullPath;
                        pythonFilePath = pythonFilePath.Substring(0, pythonFilePath.Length - 3) + "py";

                        if (File.Exists(pythonFilePath))
                        {
                            FireStaticCodeAnalysisCommandInvokedEvent(new StaticCodeAnalysisEventArgs(pythonFilePath));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                serverCollection.FireNewLogMessageEvent(this, new LogMessageEventArgs(
                                LogLevel.ERROR,
                                Properties.Resources.INFO_SEQ_CTRL,
                                DateTime.Now,
                                string.Empty,
                                string.Empty,
                                ex.Message));
            }
        }

        #endregion

        #region KeyUp Event of tabs
        private void gridViewSequences_KeyUp(object sender, KeyEventArgs e)
        {
            if ((e.Control == true) && (e.KeyCode == Keys.R))
            {
                this.sequenceMenuRun();
                e.Handled = true;
            }
            else if ((e.Control == true) && (e.KeyCode == Keys.P) && (e.Shift == false))
            {
                this.sequenceMenuPause();
                e.Handled = true;
            }
            else if ((e.Control == true) && (e.KeyCode == Keys.P) && (e.Shift == true))
            {
                this.sequenceMenuContinue();
                e.Handled = true;
            }
            else if ((e.Control == true) && (e.KeyCode == Keys.S))
            {
                this.sequenceMenuStop();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.F5)
            {
                this.sequenceMenuReloadAsync();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Delete)
            {
                this.sequenceMenuDeleteAsync();
                e.Handled = true;
            }
            else if ((e.Control == true) && (e.KeyCode == Keys.O))
            {
                this.sequenceMenuOpen();
                e.Handled = true;
            }
            else if ((e.Control == true) && (e.KeyCode == Keys.A))
            {
                if (this.isEnabledCodeChecker)
                {
                    this.sequenceMenuStaticCodeAnalysis();
                }
                e.Handled = true;
            } 
        }
        #endregion KeyUp Event of tabs

        #region Repaint Grid
        private void gridViewDatastreams_RowCountChanged(object sender, EventArgs e)
        {
            // Repaint  (has to be called, otherwise header and horizontal scrollbar are missing) 
            // the detail view that raised the event; gridViewDatastreams is only its pattern.
            ((GridView)sender).RefreshData();
            ((GridView)sender).BestFitColumns();
        }
        #endregion

        private void repositoryItemMemoExEdit_EditValueChanged(object sender, EventArgs e)
        {
        }

        private void gridViewBoards_DoubleClick(object sender, EventArgs e)
        {
            GridView gridView = (GridView)sender;
            if (gridView != null)
            {
                Point point = gridView.GridControl.PointToClient(MousePosition);
                DoRowDoubleClick(gridView, point);
            }
        }

        private void gridViewSequences_DoubleClick(object sender, EventArgs e)
        {
            GridView gridView = (GridView)sender;
            if (gridView != null)
            {
                Point point = gridView.GridControl.PointToClient(MousePosition);
                DoRowDoubleClick(gridView, point);
            }
        }

        #region Drag and Drop
        /// <summary>
        /// Handles the Control.DragOver event.
        /// </summary>
        /// <param name="e">
        /// A <see cref="T:System.Windows.Forms.DragEventArgs"/> that contains the event data.
        /// </param>
        private void gridControl_DragOver(object sender, DragEventArgs e)
        {
            // Retrieve the client coordinates of the drop location.
            Point targetPoint = new Point(e.X, e.Y);
            // Retrieve the target grid view to which a data object is dropped.
            targetPoint = gridControl.PointToClient(targetPoint);
            GridHitInfo hitInfo = gridViewBoards.CalcHitInfo(targetPoint);

            if (hitInfo != null)
            {
                if ((hitInfo.InRow || hitInfo.InRowCell))
                {
                    e.Effect = DragDropEffects.Copy;
                    gridViewBoards.SelectRow(hitInfo.RowHandle);
                    gridViewBoards.FocusedRowHandle = hitInfo.RowHandle;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Handles the Control.DragDrop event.
        /// </summary>
        /// <param name="e">
        /// A <see cref="T:System.Windows.Forms.DragEventArgs"/> that contains the event data.
        /// </param >
        private void gridControl_DragDrop(object sender, DragEventArgs e)
        {
            dropBoard = null;
            dropFiles = null;

            // Retrieve the client coordinates of the drop location.
            Point targetPoint = new Point(e.X, e.Y);
            // Retrieve the target grid view to which a data object is dropped.
            targetPoint = gridControl.PointToClient(targetPoint);
            GridHitInfo hitInfo = gridViewBoards.CalcHitInfo(targetPoint);

            if (hitInfo != null)
            {
                if ((hitInfo.InRow) || (hitInfo.InRowCell))
                {
                    dropBoard = gridViewBoards.GetRow(hitInfo.RowHandle) as Board;
                    if (dropBoard != null)
                    {
                        dropFiles = e.Data.GetData(DataFormats.FileDrop) as string[];
                        if (dropFiles != null && dropFiles.Length > 0)
                        {
                            LongLastingJob createDragAndDropJob = new LongLastingJob(CreateSequence, CreateSequenceFinished, true,
                                 Properties.Resources.PROGRESS_PLEASE_WAIT,
                                Properties.Resources.PROGRESS_CREATING_SEQ);
                            createDragAndDropJob.Start();
                        }
                        else
                        {
                            dropBoard = null;
                            dropFiles = null;
                        }
                    }
                }
            }
        }

        private void CreateSequenceFinished()
        {
            if (!string.IsNullOrEmpty(dropErrorMessage))
            {
                MessageBox.Show(dropErrorMessage, Properties.Resources.RTTM_LONG_NAME, MessageBoxButtons.OK,
                      MessageBoxIcon.Error);
                dropErrorMessage = string.Empty;
            }
        }

        public void CreateSequence()
        {
            this.dropErrorMessage = string.Empty;
            string[] userSearchPaths = null;
            if (!ConfigurationAdapter.ReadModulePaths(out userSearchPaths, false))
            {
                string message = string.Format(Properties.Resources.ERR_CREATE_SEQ, Environment.NewLine, Properties.Resources.ERR_GET_ADDITIONAL_PATHS);
                serverCollection.FireNewLogMessageEvent(this, new LogMessageEventArgs(
                    LogLevel.ERROR,
                    Properties.Resources.INFO_CREATE_SEQ,
                    DateTime.Now,
                    string.Empty,
                    string.Empty,
                    message));
                this.dropErrorMessage = message;
                return;
            }

            List<string> fileNames = this.GenerateBCGFiles(this.dropFiles, userSearchPaths, out this.dropErrorMessage);
            if (fileNames != null)
            {
                foreach (string fileName in fileNames)
                {
                    try
                    {
                        dropBoard.SequenceCollection.Create(fileName, null, SequenceChannel.UNASSIGNED, 1, 0, string.Empty);
                    }
                    catch (Exception ex)
                    {
                        string message = string.Format(Properties.Resources.ERR_CREATE_SEQ, Environment.NewLine, ex.Message);
                        serverCollection.FireNewLogMessageEvent(this, new LogMessageEventArgs(
                            LogLevel.ERROR,
                            Properties.Resources.INFO_CREATE_SEQ,
                            DateTime.Now,
                            string.Empty,
                            string.Empty,
                            message));
                        this.dropErrorMessage = message;
                        return;
                    }
                }
                this.dropErrorMessage = string.Empty;
            }
        }

        private List<string> GenerateBCGFiles(string[] filePaths, string[] userSearchPaths, out string errorMessage)
        {
            List<string> bcgFilePaths = new List<string>();
            errorMessage = string.Empty;
            Server server = dropBoard.Parent.Parent;

            foreach (string filePath in filePaths)
            {
                if (File.Exists(filePath))
                {
                    if (string.Equals(Properties.Resources.FILE_EXT_PY, Path.GetExtension(filePath), StringComparison.OrdinalIgnoreCase))
                    {
                        try
                        {
                            var byteCodeGenerator = new ByteCodeGeneratorAdapter();
                            string bcgFilePath = byteCodeGenerator.GenerateBCGFile(server, filePath, userSearchPaths, false);
                            bcgFilePaths.Add(bcgFilePath);
                        }
                        catch (Exception ex)
                        {
                            string message = string.Format(Properties.Resources.ERR_GENERATE_BCG, filePath, Environment.NewLine, ex.Message);
                            serverCollection.FireNewLogMessageEvent(this, new LogMessageEventArgs(
                                LogLevel.ERROR,
                                Properties.Resources.INFO_CREATE_SEQ,
                                DateTime.Now,
                                string.Empty,
                                string.Empty,
                                message));
                            errorMessage = message;
                            bcgFilePaths = null;
                            break;
                        }
                    }
                    else if (string.Equals(Properties.Resources.FILE_EXT_BCG, Path.GetExtension(filePath), StringComparison.OrdinalIgnoreCase))
                    {
                        bcgFilePaths.Add(filePath);
                    }
                    else
                    {
                        string message = string.Format(Properties.Resources.ERR_UNKNOWN_FILE_EXT, filePath);
                        serverCollection.FireNewLogMessageEvent(this, new LogMessageEventArgs(
                            LogLevel.ERROR,
                            Properties.Resources.INFO_CREATE_SEQ,
                            DateTime.Now,
                            string.Empty,
                            string.Empty,
                            message));
                        errorMessage = message;
                        bcgFilePaths = null;
                        break;
                    }
                }
            }
            return bcgFilePaths;
        }
        #endregion Drag and Drop

        private void SequenceControl_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpAdapter.ShowHelp(55815);
            hlpevent.Handled = true;
        }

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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode2 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode3 = new DevExpress.XtraGrid.GridLevelNode();
            this.gridViewSequences = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnSequenceName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnPriority = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnState = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnFullPath = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnFileName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnLastError = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemMemoExEdit = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
            this.gridColumnChannel = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.gridViewVariables = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnVariableName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnVariableValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridViewBoards = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnBoardName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnConnection = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnAddress = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnVersion = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnSerialNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridViewDatastreams = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnDatastreamName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnDatastreamFileName = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewSequences)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoExEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewVariables)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewBoards)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDatastreams)).BeginInit();
            this.SuspendLayout();
            // 
            // gridViewSequences
            // 
            this.gridViewSequences.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridViewSequences.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnSequenceName,
            this.gridColumnPriority,
            this.gridColumnState,
            this.gridColumnFullPath,
            this.gridColumnFileName,
            this.gridColumnLastError,
            this.gridColumnChannel,
            this.gridColumnDescription});
            this.gridViewSequences.DetailHeight = 1000;
            this.gridViewSequences.GridControl = this.gridControl;
            this.gridViewSequences.Name = "gridViewSequences";
            this.gridViewSequences.OptionsCustomization.AllowGroup = false;
            this.gridViewSequences.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewSequences.OptionsSelection.MultiSelect = true;
            this.gridViewSequences.OptionsView.ShowGroupPanel = false;
            this.gridViewSequences.OptionsView.ShowIndicator = false;
            this.gridViewSequences.ViewCaption = "Sequences";
            this.gridViewSequences.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gridViewSequences_PopupMenuShowing);
            this.gridViewSequences.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.gridViewSequences_CustomColumnDisplayText);
            this.gridViewSequences.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gridViewSequences_KeyUp);
            this.gridViewSequences.DoubleClick += new System.EventHandler(this.gridViewSequences_DoubleClick);
            // 
            // gridColumnSequenceName
            // 
            this.gridColumnSequenceName.Caption = "Name";
            this.gridColumnSequenceName.FieldName = "Name";
            this.gridColumnSequenceName.Name = "gridColumnSequenceName";
            this.gridColumnSequenceName.OptionsColumn.AllowEdit = false;
            this.gridColumnSequenceName.OptionsColumn.AllowShowHide = false;
            this.gridColumnSequenceName.Visible = true;
            this.gridColumnSequenceName.VisibleIndex = 0;
            // 
            // gridColumnPriority
            // 
            this.gridColumnPriority.Caption = "Priority";
            this.gridColumnPriority.FieldName = "Priority";
            this.gridColumnPriority.Name = "gridColumnPriority";
            this.gridColumnPriority.OptionsColumn.AllowEdit = false;
            // 
            // gridColumnState
            // 
            this.gridColumnState.Caption = "State";
            this.gridColumnState.FieldName = "State";
            this.gridColumnState.Name = "gridColumnState";
            this.gridColumnState.OptionsColumn.AllowEdit = false;
            this.gridColumnState.Visible = true;
            this.gridColumnState.VisibleIndex = 1;
            // 
            // gridColumnFullPath
            // 
            this.gridColumnFullPath.Caption = "Full Path";
            this.gridColumnFullPath.FieldName = "FullPath";
            this.gridColumnFullPath.Name = "gridColumnFullPath";
            this.gridColumnFullPath.OptionsColumn.AllowEdit = false;
            // 
            // gridColumnFileName
            // 
            this.gridColumnFileName.Caption = "File";
            this.gridColumnFileName.FieldName = "FileName";
            this.gridColumnFileName.Name = "gridColumnFileName";
            this.gridColumnFileName.OptionsColumn.AllowEdit = false;
            this.gridColumnFileName.Visible = true;
            this.gridColumnFileName.VisibleIndex = 2;
            // 
            // gridColumnLastError
            // 
            this.gridColumnLastError.Caption = "Last Error";
            this.gridColumnLastError.ColumnEdit = this.repositoryItemMemoExEdit;
            this.gridColumnLastError.FieldName = "LastExecutionErrorCompleteText";
            this.gridColumnLastError.Name = "gridColumnLastError";
            this.gridColumnLastError.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.gridColumnLastError.Visible = true;
            this.gridColumnLastError.VisibleIndex = 3;
            // 
            // repositoryItemMemoExEdit
            // 
            this.repositoryItemMemoExEdit.AllowDropDownWhenReadOnly = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryItemMemoExEdit.AutoHeight = false;
            this.repositoryItemMemoExEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemMemoExEdit.LookAndFeel.SkinName = "Seven Classic";
            this.repositoryItemMemoExEdit.LookAndFeel.UseDefaultLookAndFeel = false;
            this.repositoryItemMemoExEdit.Name = "repositoryItemMemoExEdit";
            this.repositoryItemMemoExEdit.ReadOnly = true;
            this.repositoryItemMemoExEdit.ShowIcon = false;
            this.repositoryItemMemoExEdit.EditValueChanged += new System.EventHandler(this.repositoryItemMemoExEdit_EditValueChanged);
            // 
            // gridColumnChannel
            // 
            this.gridColumnChannel.Caption = "Channel";
            this.gridColumnChannel.FieldName = "Channel";
            this.gridColumnChannel.Name = "gridColumnChannel";
            this.gridColumnChannel.OptionsColumn.AllowEdit = false;
            // 
            // gridColumnDescription
            // 
            this.gridColumnDescription.Caption = "Description";
            this.gridColumnDescription.FieldName = "Description";
            this.gridColumnDescription.Name = "gridColumnDescription";
            this.gridColumnDescription.OptionsColumn.AllowEdit = false;
            this.gridColumnDescription.Visible = true;
            this.gridColumnDescription.VisibleIndex = 4;
            // 
            // gridControl
            // 
            this.gridControl.AllowDrop = true;
            this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            gridLevelNode1.LevelTemplate = this.gridViewSequences;
            gridLevelNode2.LevelTemplate = this.gridViewDatastreams;
            gridLevelNode2.RelationName = "Datastreams";
            gridLevelNode1.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode2});
            gridLevelNode1.RelationName = "Sequences";
            gridLevelNode3.LevelTemplate = this.gridViewVariables;
            gridLevelNode3.RelationName = "Variables";
            this.gridControl.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1,
            gridLevelNode3});
            this.gridControl.Location = new System.Drawing.Point(0, 0);
            this.gridControl.MainView = this.gridViewBoards;
            this.gridControl.Name = "gridControl";
            this.gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemMemoExEdit});
            this.gridControl.Size = new System.Drawing.Size(478, 285);
            this.gridControl.TabIndex = 0;
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewVariables,
            this.gridViewBoards,
            this.gridViewDatastreams,
            this.gridViewSequences});
            this.gridControl.DragDrop += new System.Windows.Forms.DragEventHandler(this.gridControl_DragDrop);
            this.gridControl.DragOver += new System.Windows.Forms.DragEventHandler(this.gridControl_DragOver);
            // 
            // gridViewVariables
            // 
            this.gridViewVariables.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridViewVariables.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnVariableName,
            this.gridColumnVariableValue});
            this.gridViewVariables.GridControl = this.gridControl;
            this.gridViewVariables.Name = "gridViewVariables";
            this.gridViewVariables.OptionsBehavior.Editable = false;
            this.gridViewVariables.OptionsCustomization.AllowGroup = false;
            this.gridViewVariables.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewVariables.OptionsView.ShowGroupPanel = false;
            this.gridViewVariables.OptionsView.ShowIndicator = false;
            this.gridViewVariables.ViewCaption = "Variables";
            this.gridViewVariables.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gridViewVariables_PopupMenuShowing);
            // 
            // gridColumnVariableName
            // 
            this.gridColumnVariableName.Caption = "Name";
            this.gridColumnVariableName.FieldName = "Name";
            this.gridColumnVariableName.Name = "gridColumnVariableName";
            this.gridColumnVariableName.OptionsColumn.AllowShowHide = false;
            this.gridColumnVariableName.Visible = true;
            this.gridColumnVariableName.VisibleIndex = 0;
            // 
            // gridColumnVariableValue
            // 
            this.gridColumnVariableValue.Caption = "Value";
            this.gridColumnVariableValue.FieldName = "Value";
            this.gridColumnVariableValue.Name = "gridColumnVariableValue";
            this.gridColumnVariableValue.Visible = true;
            this.gridColumnVariableValue.VisibleIndex = 1;
            // 
            // gridViewBoards
            // 
            this.gridViewBoards.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnBoardName,
            this.gridColumnConnection,
            this.gridColumnAddress,
            this.gridColumnVersion,
            this.gridColumnSerialNumber,
            this.gridColumnType});
            this.gridViewBoards.GridControl = this.gridControl;
            this.gridViewBoards.Name = "gridViewBoards";
            this.gridViewBoards.OptionsBehavior.Editable = false;
            this.gridViewBoards.OptionsCustomization.AllowGroup = false;
            this.gridViewBoards.OptionsDetail.AllowExpandEmptyDetails = true;
            this.gridViewBoards.OptionsMenu.EnableFooterMenu = false;
            this.gridViewBoards.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewBoards.OptionsMenu.ShowAddNewSummaryItem = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewBoards.OptionsMenu.ShowAutoFilterRowItem = false;
            this.gridViewBoards.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.gridViewBoards.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.gridViewBoards.OptionsMenu.ShowSplitItem = false;
            this.gridViewBoards.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewBoards.OptionsView.ShowGroupPanel = false;
            this.gridViewBoards.OptionsView.ShowIndicator = false;
            this.gridViewBoards.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gridViewBoards_PopupMenuShowing);
            this.gridViewBoards.DoubleClick += new System.EventHandler(this.gridViewBoards_DoubleClick);
            // 
            // gridColumnBoardName
            // 
            this.gridColumnBoardName.AppearanceCell.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridColumnBoardName.AppearanceCell.Options.UseFont = true;
            this.gridColumnBoardName.Caption = "Board Name";
            this.gridColumnBoardName.FieldName = "DisplayName";
            this.gridColumnBoardName.Name = "gridColumnBoardName";
            this.gridColumnBoardName.OptionsColumn.AllowShowHide = false;
            this.gridColumnBoardName.Visible = true;
            this.gridColumnBoardName.VisibleIndex = 0;
            // 
            // gridColumnConnection
            // 
            this.gridColumnConnection.Caption = "Connection";
            this.gridColumnConnection.FieldName = "Connection";
            this.gridColumnConnection.Name = "gridColumnConnection";
            // 
            // gridColumnAddress
            // 
            this.gridColumnAddress.Caption = "Address";
            this.gridColumnAddress.FieldName = "Address";
            this.gridColumnAddress.Name = "gridColumnAddress";
            // 
            // gridColumnVersion
            // 
            this.gridColumnVersion.Caption = "Version";
            this.gridColumnVersion.FieldName = "Version";
            this.gridColumnVersion.Name = "gridColumnVersion";
            // 
            // gridColumnSerialNumber
            // 
            this.gridColumnSerialNumber.Caption = "Serial Number";
            this.gridColumnSerialNumber.FieldName = "SerialNumber";
            this.gridColumnSerialNumber.Name = "gridColumnSerialNumber";
            // 
            // gridColumnType
            // 
            this.gridColumnType.Caption = "Type";
            this.gridColumnType.FieldName = "Type";
            this.gridColumnType.Name = "gridColumnType";
            // 
            // gridViewDatastreams
            // 
            this.gridViewDatastreams.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridViewDatastreams.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnDatastreamName,
            this.gridColumnDatastreamFileName});
            this.gridViewDatastreams.GridControl = this.gridControl;
            this.gridViewDatastreams.Name = "gridViewDatastreams";
            this.gridViewDatastreams.OptionsBehavior.Editable = false;
            this.gridViewDatastreams.OptionsCustomization.AllowGroup = false;
            this.gridViewDatastreams.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewDatastreams.OptionsView.ShowGroupPanel = false;
            this.gridViewDatastreams.OptionsView.ShowIndicator = false;
            this.gridViewDatastreams.ViewCaption = "Datastreams";
            this.gridViewDatastreams.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gridViewDatastreams_PopupMenuShowing);
            this.gridViewDatastreams.RowCountChanged += new System.EventHandler(this.gridViewDatastreams_RowCountChanged);
            // 
            // gridColumnDatastreamName
            // 
            this.gridColumnDatastreamName.Caption = "Name";
            this.gridColumnDatastreamName.FieldName = "Name";
            this.gridColumnDatastreamName.Name = "gridColumnDatastreamName";
            this.gridColumnDatastreamName.OptionsColumn.AllowShowHide = false;
            this.gridColumnDatastreamName.Visible = true;
            this.gridColumnDatastreamName.VisibleIndex = 0;
            // 
            // gridColumnDatastreamFileName
            // 
            this.gridColumnDatastreamFileName.Caption = "Full Path";
            this.gridColumnDatastreamFileName.FieldName = "FileName";
            this.gridColumnDatastreamFileName.Name = "gridColumnDatastreamFileName";
            this.gridColumnDatastreamFileName.Visible = true;
            this.gridColumnDatastreamFileName.VisibleIndex = 1;
            // 
            // SequenceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridControl);
            this.Name = "SequenceControl";
            this.Size = new System.Drawing.Size(478, 285);
            this.Load += new System.EventHandler(this.SequenceControl_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SequenceControl_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.gridViewSequences)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoExEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewVariables)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewBoards)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDatastreams)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
