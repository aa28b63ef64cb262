/*
 * Shows code checker messages in a read-only grid bound to a BindingList, with a row icon,
 * copying, column toggles, opening of the reported file and help lookup. Messages arrive through
 * the parent plugin's NewCodeCheckerMessageEvent, which the constructor subscribes to. They pass
 * through CreateCodeCheckerMessage, which moves them onto the grid's thread before adding to or
 * clearing the list. Once the Load event has set the loaded flag, each change also queues a
 * RefreshData call on the grid. The context menu and the key handler share
 * CodeCheckerResultMenuCopy, and errors while adding, clearing or opening a file are sent to the
 * plugin's log event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using torneTec.RealTimeTesting.RealTimeTestManager.Core;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Contracts;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation.Properties;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
	public partial class CodeCheckerResultControl : UserControl
	{
		#region Fields

		/// <summary>
		/// The plugin that raises the message event this control listens to and that receives this
		/// control's error log entries.
		/// </summary>
		private Plugin parentPlugin = null;
		/// <summary>
		/// Data source of the grid; each row is one message's event args, so GetRow and
		/// GetFocusedRow return these objects.
		/// </summary>
		private BindingList<CodeCheckerMessageEventArgs> codeCheckerMessages = null;
		/// <summary>
		/// Row icons, looked up by position with a message's icon value in the order they are added
		/// in the constructor.
		/// </summary>
		private ImageCollection imageCollection = null;

		private ContextMenuStrip contextMenu = null;
		/// <summary>
		/// The three toggle items are kept as fields, unlike the copy and clear items, because
		/// their click handlers read and flip their Checked state.
		/// </summary>
		private ToolStripMenuItem menuItemShowFullPath = null;
		private ToolStripMenuItem menuItemShowFilename = null;
		private ToolStripMenuItem menuItemShowDescription = null;

		/// <summary>
		/// Set by the Load event; until then changes to the list queue no grid refresh.
		/// </summary>
		private bool loaded = false;
		#endregion


		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parentPlugin">the reference to the parent plugin.</param>
		public CodeCheckerResultControl( Plugin parentPlugin )
			: base()
		{
			// Must run first: it creates the grid and its columns that are bound and used below.
			InitializeComponent();

			this.parentPlugin = parentPlugin;

			InitializeMenuItems();

            // Create an image collection containing the buttons:
            imageCollection = new ImageCollection();
            // The order fixes the index: 0 info, 1 warning, 2 error, 3 question;
            // gridView_CustomDrawCell casts the message icon to int to pick one.
            imageCollection.AddImage( Resources.INFO_ICON );
            imageCollection.AddImage( Resources.WARNING_ICON );
            imageCollection.AddImage( Resources.ERROR_ICON );
            imageCollection.AddImage( Resources.QUESTION_ICON );

			// Create a collection used as a data source for the views:
			codeCheckerMessages = new BindingList<CodeCheckerMessageEventArgs>();
			// Binding the list makes each add to or clear of codeCheckerMessages change the grid's
			// rows.
			gridControl.DataSource = codeCheckerMessages;

			// subscribe to the NewCodeCheckerMessageEvent
			this.parentPlugin.NewCodeCheckerMessageEvent += new EventHandler<CodeCheckerMessageEventArgs>(parentPlugin_NewCodeCheckerMessageEvent);
		}

		#endregion


        #region Context Menu

        /// <summary>
        /// Builds the row context menu shown by gridView_PopupMenuShowing: two copy items, three
        /// column toggles and clear, grouped by separators. Each item's Name is set to its resource
        /// text.
        /// </summary>
        private void InitializeMenuItems()
        {
            contextMenu = new ContextMenuStrip();
            ToolStripMenuItem menuItemCopy = new ToolStripMenuItem(Resources.MENU_ITEM_COPY, null, CodeCheckerResultMenuCopyClick);
            menuItemCopy.Name = Resources.MENU_ITEM_COPY;
            // gridView_KeyUp also handles Ctrl+C and Ctrl+Shift+C itself with the same copy
            // method.
            menuItemCopy.ShortcutKeys = ( Keys.Control | Keys.C );
            contextMenu.Items.Add( menuItemCopy );

            ToolStripMenuItem menuItemCopyMessageText = new ToolStripMenuItem( Resources.MENU_ITEM_COPY_MSG_TEXT, null, CodeCheckerResultMenuCopyMessageTextClick );
            menuItemCopyMessageText.Name = Resources.MENU_ITEM_COPY_MSG_TEXT;
            menuItemCopyMessageText.ShortcutKeys = ( Keys.Control | Keys.Shift | Keys.C );
            contextMenu.Items.Add( menuItemCopyMessageText );

            contextMenu.Items.Add( new ToolStripSeparator() );

            // The toggle items start unchecked, matching the full path, file and description
            // columns, which InitializeComponent does not make visible.
            menuItemShowFullPath = new ToolStripMenuItem(Resources.MENU_ITEM_SHOW_FULLPATH, null, codeCheckerMenuShowFullPath_Click);
            menuItemShowFullPath.Name = Resources.MENU_ITEM_SHOW_FULLPATH;
            contextMenu.Items.Add(menuItemShowFullPath);

            menuItemShowFilename = new ToolStripMenuItem(Resources.MENU_ITEM_SHOW_FILENAME, null, codeCheckerMenuShowFilename_Click);
            menuItemShowFilename.Name = Resources.MENU_ITEM_SHOW_FILENAME;
            contextMenu.Items.Add(menuItemShowFilename);

            menuItemShowDescription = new ToolStripMenuItem(Resources.MENU_ITEM_SHOW_DESCRIPTION, null, codeCheckerMenuShowDescription_Click);
            menuItemShowDescription.Name = Resources.MENU_ITEM_SHOW_DESCRIPTION;
            contextMenu.Items.Add(menuItemShowDescription);

            contextMenu.Items.Add( new ToolStripSeparator() );

            ToolStripMenuItem menuItemClear = new ToolStripMenuItem(Resources.MENU_ITEM_CLEAR, null, codeCheckerMenuClear_Click);
            menuItemClear.Name = Resources.MENU_ITEM_CLEAR;
            contextMenu.Items.Add(menuItemClear);
        }

        private void CodeCheckerResultMenuCopyClick( object sender, EventArgs e )
        {
            CodeCheckerResultMenuCopy( false );
        }

        private void CodeCheckerResultMenuCopyMessageTextClick( object sender, EventArgs e )
        {
            CodeCheckerResultMenuCopy( true );
        }

        /// <summary>
        /// Copy the selected row(s) to the clipboard like they are presented in the GridView 
        /// or copy the MessageText of the selected rows to the clipboard in one row.
        /// </summary>
        /// <param name="onlyMessageText">true if only the message text is copied else false</param>
        private void CodeCheckerResultMenuCopy( bool onlyMessageText )
        {
            // With no selected row nothing is copied and the clipboard keeps its content.
            if ( 0 < gridView.SelectedRowsCount )
            {
                string rowsAsString = string.Empty;

                // GetSelectedRows returns row handles, which are passed straight to
                // GetRowCellDisplayText.
                int[] rowIndizes = gridView.GetSelectedRows();
                for ( int i = 0; i < gridView.SelectedRowsCount; i++ )
                {
                    int rowIndex = rowIndizes[i];
                    if ( onlyMessageText )
                    {
                        // Message-only mode gives one message text per line, with no separators
                        // inside a line.
                        rowsAsString += gridView.GetRowCellDisplayText( rowIndex, gridColumnMessage );
                    }
                    else
                    {
                        // Full mode copies the display text of each visible column in its current
                        // order, tab-separated, so hidden columns are left out until toggled on.
                        // Example: two rows with Id, Module and Line visible give
                        // "A1\tM\t5\r\nB2\tN\t7".
                        for ( int j = 0; j < gridView.VisibleColumns.Count; j++ )
                        {
                            rowsAsString += gridView.GetRowCellDisplayText( rowIndex, gridView.VisibleColumns[j] );
                            if ( j != gridView.VisibleColumns.Count - 1 )
                            {
                                rowsAsString += "\t";
                            }
                        }
                    }
                    // Line breaks go only between rows, so the text ends without a newline.
                    if ( i != gridView.SelectedRowsCount - 1 )
                    {
                        rowsAsString += "\r\n";
                    }
                }

                Clipboard.SetDataObject( rowsAsString );
            }
        }
        #endregion


        #region Code Checker Messages

        /// <summary>
        /// From here on every change to the list also queues a RefreshData on the grid.
        /// </summary>
        private void CodeCheckerResultControl_Load(object sender, EventArgs e)
        {
            this.loaded = true;
        }

        /// <summary>
        /// Creates a CodeCheckerMessage and adds it to the GridView
        /// </summary>
        public void CreateCodeCheckerMessage(CodeCheckerMessageIcon messageIcon, string id, string fullPath, string module, string scope, int line, string message, string description, bool clear)
        {
            // The bound list is changed on the grid's thread only, so a message from another
            // thread is handed on to it, in order.
            if ( gridControl.InvokeRequired )
            {
                // Packs the arguments into event args and queues the other overload on the grid's
                // thread, which calls back into this method where InvokeRequired is false.
                // BeginInvoke returns at once, so the caller does not wait.
                gridControl.BeginInvoke( new Action<CodeCheckerMessageEventArgs>( CreateCodeCheckerMessage ), new CodeCheckerMessageEventArgs( messageIcon, id, fullPath, module, scope, line, message, description, clear ) );
                return;
            }

            // A clear message empties the list and is itself never stored as a row.
            if ( clear )
            {
                ClearMessages();
                return;
            }

            try
            {
                codeCheckerMessages.Add(new CodeCheckerMessageEventArgs(messageIcon, id, fullPath, module, scope, line, message, description, clear));
                
                if ( loaded )
                {
                    // Queued with BeginInvoke even on the grid's thread, so RefreshData runs after
                    // the current call returns.
                    gridControl.BeginInvoke(new UpdateCodeCheckerMessageCollectionDelegate(UpdateCodeCheckerMessageCollection));
                }
            }
            catch ( Exception ex )
            {
                // A failure while adding is logged through the plugin as an error entry with the
                // exception text and is not rethrown.
                parentPlugin.FireNewLogMessageEvent( this, new LogMessageEventArgs( LogLevel.ERROR, Resources.INFO_CODE_ANALYSIS, DateTime.Now, string.Empty, string.Empty, ex.Message ) );
            }
        }

		/// <summary>
		/// Creates a Code Checker message and adds it to the GridView.
		/// </summary>
        public void CreateCodeCheckerMessage(CodeCheckerMessageEventArgs e)
        {
            // Unpacks the event args into the main overload; the Clear flag is passed along too.
            CreateCodeCheckerMessage( e.MessageIcon, e.Id, e.FullPath, e.Module, e.Scope, e.Line, e.Message, e.Description, e.Clear );
        }

        /// <summary>
        /// This event is for a new CodeCheckerMessage. 
        /// It creates the message and updates the GridView.
        /// </summary>
        private void parentPlugin_NewCodeCheckerMessageEvent(object sender, CodeCheckerMessageEventArgs e)
        {
            // Handler for the plugin event; it may run on any thread, which the called method
            // handles by marshalling.
            CreateCodeCheckerMessage( e );
        }

        /// <summary>
        /// This function is called by gridControl in the Main Thread fro refreshing the view.
        /// </summary>
        private void UpdateCodeCheckerMessageCollection()
        {
            // Rereads the bound list into the view.
            gridView.RefreshData();
        }

        #endregion


        #region Context Menu Methods

        /// <summary>
        /// Displayes or hides the fullpath-column
        /// </summary>
        private void codeCheckerMenuShowFullPath_Click(object sender, EventArgs e)
        {
            // The chained assignment flips Checked first and then gives the column that new value,
            // so check mark and column visibility stay equal.
            gridColumnFullPath.Visible = menuItemShowFullPath.Checked = !menuItemShowFullPath.Checked;
        }

        /// <summary>
        /// Displayes or hides the filenames-column
        /// </summary>
        private void codeCheckerMenuShowFilename_Click(object sender, EventArgs e)
        {
            // Same chained toggle for the file column.
            gridColumnFile.Visible = menuItemShowFilename.Checked = !menuItemShowFilename.Checked;
        }

        /// <summary>
        /// Displayes or hides the description-column
        /// </summary>
        private void codeCheckerMenuShowDescription_Click(object sender, EventArgs e)
        {
            // Same chained toggle for the description column.
            gridColumnDescription.Visible = menuItemShowDescription.Checked = !menuItemShowDescription.Checked;
        }

        /// <summary>
        /// Clears the result
        /// </summary>
        private void codeCheckerMenuClear_Click(object sender, EventArgs e)
        {
            // Same path as a clear message, called on the UI thread by the menu.
            ClearMessages();
        }

        /// <summary>
        /// Clears all Messages.
        /// </summary>
        private void ClearMessages()
        {
            // Reached from CreateCodeCheckerMessage on the grid's thread and from the Clear menu
            // item; failures are logged like those in adding.
            try
            {
                codeCheckerMessages.Clear();
                if ( loaded )
                {
                    gridControl.BeginInvoke( new UpdateCodeCheckerMessageCollectionDelegate( UpdateCodeCheckerMessageCollection ) );
                }
            }
            catch ( Exception e )
            {
                parentPlugin.FireNewLogMessageEvent( this, new LogMessageEventArgs( LogLevel.ERROR, Resources.INFO_CODE_ANALYSIS, DateTime.Now, string.Empty, string.Empty, e.Message ) );
            }
        }

        #endregion


        #region GridView Methods

        private void gridView_PopupMenuShowing( object sender, PopupMenuShowingEventArgs e )
        {
            // Only the row menu is replaced by the custom menu; other menu types are left to the
            // grid as they are.
            if ( e.MenuType == GridMenuType.Row )
            {
                // The menu is shown at e.Point, taken as a position in this control.
                contextMenu.Show( this, e.Point );
            }
        }

        private void gridView_CustomDrawCell( object sender, RowCellCustomDrawEventArgs e )
        {
            // Only the Id column is custom drawn; other cells use the grid's default drawing.
            if ( e.Column == gridColumnId )
            {
                CodeCheckerMessageEventArgs ccMessage = gridView.GetRow( e.RowHandle ) as CodeCheckerMessageEventArgs;
                if ( null != ccMessage )
                {
                    System.Drawing.Rectangle bounds = e.Bounds;
                    // Growing the rectangle one pixel each way lets the selection background and
                    // focus frame cover the cell's edge.
                    bounds.Inflate( 1, 1 );

                    // The state is tested bit by bit because a cell can be selected and focused at
                    // once.
                    GridRowCellState cellState = ( ( GridCellInfo )( e.Cell ) ).State;
                    if ( ( cellState & GridRowCellState.Selected ) == GridRowCellState.Selected )
                    {
                        e.Graphics.FillRectangle( e.Appearance.GetBackBrush( e.Cache ), bounds );
                    }
                    if ( ( cellState & GridRowCellState.FocusedCell ) == GridRowCellState.FocusedCell )
                    {
                        e.Cache.Paint.DrawFocusRectangle( e.Graphics, bounds, e.Appearance.ForeColor, e.Appearance.BackColor );
                    }
                    // The icon is drawn at the cell's top-left corner at its own size.
                    e.Graphics.DrawImage( imageCollection.Images[(int) ccMessage.MessageIcon], e.Bounds.Location );

                    System.Drawing.Rectangle drawRect = e.Bounds;
                    // The text area is moved right by 23 pixels and narrowed by the same amount;
                    // for example the 38-pixel Id column leaves 15 pixels for the Id text.
                    drawRect.Width -= 18 + 2 + 2 + 1; //imagewidth + marginleft + marginright + borderwidth
                    drawRect.X += 18 + 2 + 2 + 1;
                    e.Appearance.DrawString( e.Cache, e.DisplayText, drawRect );
                    // Handled stops the grid from drawing its default cell over this painting.
                    e.Handled = true;
                }
            }
        }

        private void gridView_DoubleClick( object sender, EventArgs e )
        {
            GridView view = sender as GridView;
            if ( null != view )
            {
                // Control.MousePosition is in screen coordinates, so it is converted to grid
                // coordinates before hit testing.
                System.Drawing.Point cursorPosition = view.GridControl.PointToClient( Control.MousePosition );
                GridHitInfo hitInfo = view.CalcHitInfo( cursorPosition );
                // Double-clicks outside a row, such as on a header, do nothing.
                if ( null != hitInfo && (hitInfo.InRow || hitInfo.InRowCell) )
                {
                    CodeCheckerMessageEventArgs ccMessage = gridView.GetRow( hitInfo.RowHandle ) as CodeCheckerMessageEventArgs;

                    if ( null != ccMessage )
                    {
                        // Only an existing file is opened; for a missing one the path is logged
                        // below.
                        if ( System.IO.File.Exists( ccMessage.FullPath ) )
                        {
                            // The path is put in quotes so that a path with spaces is passed as
                            // one argument; the handler waits until the started process is idle.
                            // A program that is already running opens the file and gives no
                            // process back, and one without a window has no input idle state.
                            try
                            {
                                using ( System.Diagnostics.Process process = System.Diagnostics.Process.Start( "\"" + ccMessage.FullPath + "\"" ) )
                                {
                                    process?.WaitForInputIdle();
                                }
                            }
                            catch ( InvalidOperationException )
                            {
                            }
                            catch ( Exception ex )
                            {
                                // A file that cannot be opened is logged, as a missing one is.
                                parentPlugin.FireNewLogMessageEvent( this, new LogMessageEventArgs( LogLevel.ERROR, Resources.INFO_CODE_ANALYSIS, DateTime.Now, string.Empty, string.Empty, string.Format( Resources.ERR_OPEN_SEQ, ccMessage.FullPath ) + " " + ex.Message ) );
                            }
                        }
                        else
                        {
                            // The log entry holds only the path.
                            string noFileMessage = string.Format("{0}", ccMessage.FullPath);
                            parentPlugin.FireNewLogMessageEvent( this, new LogMessageEventArgs( LogLevel.ERROR, Resources.INFO_CODE_ANALYSIS, DateTime.Now, string.Empty, string.Empty, noFileMessage ) );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// F1 opens help for the focused message; Ctrl+C and Ctrl+Shift+C copy as the two copy menu
        /// items do.
        /// </summary>
        private void gridView_KeyUp( object sender, KeyEventArgs e )
        {
            if ( e.KeyCode == Keys.F1 )
            {
                if ( gridView.GetFocusedRow() is CodeCheckerMessageEventArgs )
                {
                    CodeCheckerMessageEventArgs ccMessage = gridView.GetFocusedRow() as CodeCheckerMessageEventArgs;
                    if ( null != ccMessage )
                    {
                        // The help id is derived from the message's Id text by
                        // CreateCheckerHelpId.
                        HelpAdapter.ShowHelp( CreateCheckerHelpId( ccMessage.Id ) );
                    }
                }
            }
            else if ( e.Control && e.KeyCode == Keys.C )
            {
                if ( e.Shift )
                {
                    CodeCheckerResultMenuCopy( true );
                    // Handled marks the key as processed after the copy.
                    e.Handled = true;
                }
                else
                {
                    CodeCheckerResultMenuCopy( false );
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Turns a five-character message id into a numeric help id: the uppercased first
        /// character's code times 10000 plus the other four characters read as a number. Example:
        /// "w1234" becomes "W1234", then 87 * 10000 + 1234 = 871234. Any other length gives 0; a
        /// rest that is not a number makes Convert.ToInt32 throw FormatException.
        /// </summary>
        private int CreateCheckerHelpId( string id )
        {
            int helpId = 0;
            if ( 5 == id.Length )
            {
                string upperCaseId = id.ToUpper();
                helpId = System.Convert.ToInt32( upperCaseId.ToCharArray( 0, 1 )[0] ) * 10000;
                helpId += System.Convert.ToInt32( upperCaseId.Remove( 0, 1 ) );
            }
            // Writes each conversion, including the 0 result, to the console output.
            Console.WriteLine( "Converted id {0} to unique context-id {1}", id, helpId );
            return helpId;
        }

        /// <summary>
        /// Wired to both the control and the grid's HelpRequested event.
        /// </summary>
        private void CodeCheckerResultControl_HelpRequested( object sender, HelpEventArgs hlpevent )
        {
            if ( gridView.RowCount == 0 )
            {
                // Only with an empty grid is a fixed help id shown here; with rows present this
                // handler shows nothing.
                HelpAdapter.ShowHelp( 55813 );
            }
            // Always marked handled, so the request is not passed on to parent controls.
            hlpevent.Handled = true;
        }

        #endregion
    }
}
