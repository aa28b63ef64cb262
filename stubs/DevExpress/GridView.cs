// Stand-in for DevExpress XtraGrid.Views.Grid (commercial, not served here): GridView with real
// rows, selection, master-detail and the events the plug-in handles. A shown view owns a
// DataGridView (virtual mode) filled from its bound list; row handles are list indexes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid;

/// <summary>
/// Rows come from the bound list and are drawn by a DataGridView in virtual mode, whose cell
/// requests go through GetRowCellDisplayText. A master row gets a leading +/- column, and expanding
/// it attaches a new GridView to the same GridControl for one relation of that row. That detail
/// view shares the columns, option objects and event handlers of its level's template. Changes to
/// an IBindingList source call RefreshData, which is posted to the grid's thread when they come
/// from another thread. Right mouse clicks and the Simulate methods raise the view's
/// PopupMenuShowing, and double clicks raise DoubleClick.
/// </summary>
public enum GridMenuType
{
    Row, Group
}

public enum DrawFocusRectStyle
{
    RowFocus
}

public class PopupMenuShowingEventArgs : EventArgs
{
    public GridMenuType MenuType { get; internal set; }

    /// <summary>Where the menu was asked for, in GridControl client coordinates.</summary>
    public Point Point { get; internal set; }

    public bool Allow { get; set; } = true;
}

public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

public class CustomMasterRowEventArgs : EventArgs
{
}

public delegate void CustomMasterRowEventHandler(object sender, CustomMasterRowEventArgs e);

// The option bags keep the designer's settings; only MultiSelect and ShowIndicator change the grid.
public class GridOptionsBehavior
{
    public bool Editable { get; set; } = true;
}

public class GridOptionsClipboard
{
    public DefaultBoolean CopyColumnHeaders { get; set; }
}

public class GridOptionsCustomization
{
    public bool AllowGroup { get; set; } = true;
}

public class GridOptionsSelection
{
    public bool EnableAppearanceFocusedCell { get; set; } = true;

    public bool MultiSelect { get; set; }
}

public class GridOptionsView
{
    public ShowButtonModeEnum ShowButtonMode { get; set; }

    public bool ShowGroupPanel { get; set; } = true;

    public bool ShowIndicator { get; set; } = true;

    public bool RowAutoHeight { get; set; }
}

public class GridOptionsNavigation
{
    public bool AutoFocusNewRow { get; set; }
}

public class GridOptionsDetail
{
    public bool AllowExpandEmptyDetails { get; set; }
}

public class GridOptionsMenu
{
    public bool EnableFooterMenu { get; set; } = true;

    public bool EnableGroupPanelMenu { get; set; } = true;

    public DefaultBoolean ShowAddNewSummaryItem { get; set; }

    public bool ShowAutoFilterRowItem { get; set; } = true;

    public bool ShowDateTimeGroupIntervalItems { get; set; } = true;

    public bool ShowGroupSortSummaryItems { get; set; } = true;

    public bool ShowSplitItem { get; set; } = true;
}

public class GridViewAppearances
{
    public AppearanceObject Row { get; } = new AppearanceObject();
}

/// <summary>
/// A table of rows. The main view and expanded detail views are shown (each with its own
/// DataGridView); views only used as LevelTemplate are patterns: they hold columns, options and
/// the subscribed event handlers, and every detail view made from one raises the pattern's
/// events with itself as sender. A master row shows one relation at a time (tabs above it).
/// </summary>
public class GridView : ColumnView
{
    private const int Indent = 16;
    private static readonly List<GridLevelNode> NoRelations = new List<GridLevelNode>();

    private readonly GridColumnCollection columns;
    private readonly SortedDictionary<int, GridView> details = new SortedDictionary<int, GridView>();
    private readonly Dictionary<int, int> shownRelations = new Dictionary<int, int>();
    private List<object> rows = new List<object>();
    private IBindingList boundList;
    private bool refreshPosted;
    private GridView pattern;
    private GridView master;
    private int masterRow;
    private int relation;
    private GridLevelNode level;
    private Control header;

    public GridView() => columns = new GridColumnCollection(this);

    public event PopupMenuShowingEventHandler PopupMenuShowing;

    public event RowCellCustomDrawEventHandler CustomDrawCell;

    public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;

    public event CustomMasterRowEventHandler MasterRowExpanded;

    public event EventHandler RowCountChanged;

    public event KeyEventHandler KeyUp;

    public event EventHandler DoubleClick;

    public GridColumnCollection Columns => pattern != null ? pattern.Columns : columns;

    /// <summary>The visible columns ordered by VisibleIndex.</summary>
    public List<GridColumn> VisibleColumns => Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();

    public int DetailHeight { get; set; } = 350;

    public DrawFocusRectStyle FocusRectStyle { get; set; }

    public GridViewAppearances Appearance { get; private set; } = new GridViewAppearances();

    public GridOptionsBehavior OptionsBehavior { get; private set; } = new GridOptionsBehavior();

    public GridOptionsClipboard OptionsClipboard { get; private set; } = new GridOptionsClipboard();

    public GridOptionsCustomization OptionsCustomization { get; private set; } = new GridOptionsCustomization();

    public GridOptionsSelection OptionsSelection { get; private set; } = new GridOptionsSelection();

    public GridOptionsView OptionsView { get; private set; } = new GridOptionsView();

    public GridOptionsNavigation OptionsNavigation { get; private set; } = new GridOptionsNavigation();

    public GridOptionsDetail OptionsDetail { get; private set; } = new GridOptionsDetail();

    public GridOptionsMenu OptionsMenu { get; private set; } = new GridOptionsMenu();

    public override int RowCount => rows.Count;

    public int DataRowCount => rows.Count;

    /// <summary>The row that has the keyboard focus (row 0 until the user moves); setting it selects that row only.</summary>
    public int FocusedRowHandle
    {
        get
        {
            int current = Grid == null ? -1 : Grid.CurrentCellAddress.Y;
            if (current >= 0 && current < rows.Count)
            {
                return current;
            }

            return rows.Count > 0 ? 0 : -1;
        }

        set
        {
            if (Grid != null && value >= 0 && value < Grid.RowCount)
            {
                Grid.CurrentCell = Grid.Rows[value].Cells[0];
                Grid.ClearSelection();
                Grid.Rows[value].Selected = true;
            }
        }
    }

    public int SelectedRowsCount => Grid == null ? 0 : Grid.SelectedRows.Count;

    internal DataGridView Grid { get; private set; }

    private GridView Handlers => pattern ?? this;

    private List<GridLevelNode> Relations => level?.Nodes ?? NoRelations;

    public object GetRow(int rowHandle) => IsValid(rowHandle) ? rows[rowHandle] : null;

    public object GetFocusedRow() => GetRow(FocusedRowHandle);

    /// <summary>The value formatted by column.DisplayFormat, then passed through CustomColumnDisplayText.</summary>
    public string GetRowCellDisplayText(int rowHandle, GridColumn column)
    {
        if (column == null)
        {
            return string.Empty;
        }

        object value = GetValue(GetRow(rowHandle), column.FieldName);
        var args = new CustomColumnDisplayTextEventArgs { Column = column, Value = value, DisplayText = column.DisplayFormat.Format(value) };
        Handlers.CustomColumnDisplayText?.Invoke(this, args);
        return args.DisplayText ?? string.Empty;
    }

    /// <summary>The handle of the first row whose fieldName value equals value, else -1.</summary>
    public int LocateByValue(string fieldName, object value)
    {
        for (int i = 0; i < rows.Count; i++)
        {
            if (Equals(GetValue(rows[i], fieldName), value))
            {
                return i;
            }
        }

        // No match gives -1 in this stub, unlike DevExpress, which returns
        // GridControl.InvalidRowHandle.
        return -1;
    }

    /// <summary>The selected row handles in ascending order.</summary>
    public int[] GetSelectedRows()
    {
        if (Grid == null)
        {
            return new int[0];
        }

        return Grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).ToArray();
    }

    public void SelectRow(int rowHandle)
    {
        if (Grid != null && rowHandle >= 0 && rowHandle < Grid.RowCount)
        {
            Grid.Rows[rowHandle].Selected = true;
        }
    }

    public void SelectAll()
    {
        if (Grid != null && OptionsSelection.MultiSelect)
        {
            Grid.SelectAll();
        }
    }

    public void ClearSelection() => Grid?.ClearSelection();

    public override void RefreshData()
    {
        refreshPosted = false;
        if (Grid == null)
        {
            return;
        }

        object source = master == null ? GridControl.DataSource : GetValue(master.GetRow(masterRow), level.RelationName);
        var list = source is IListSource ? ((IListSource)source).GetList() : source;
        Bind(list as IBindingList);
        int oldCount = rows.Count;
        rows = ReadRows(list);
        foreach (int rowHandle in details.Keys.Where(h => h >= rows.Count).ToList())
        {
            CollapseMasterRow(rowHandle);
        }

        foreach (var detail in details.Values.ToList())
        {
            detail.RefreshData();
        }

        SyncRowCount();
        if (rows.Count != oldCount)
        {
            Handlers.RowCountChanged?.Invoke(this, EventArgs.Empty);
        }

        GridControl.PerformLayout();
    }

    public override void LayoutChanged()
    {
        Grid?.Invalidate();
        GridControl?.PerformLayout();
    }

    public void InvalidateRow(int rowHandle)
    {
        if (Grid != null && rowHandle >= 0 && rowHandle < Grid.RowCount)
        {
            Grid.InvalidateRow(rowHandle);
        }
    }

    /// <summary>Scrolls the view's grid so that the row is shown.</summary>
    public void MakeRowVisible(int rowHandle)
    {
        if (Grid == null || rowHandle < 0 || rowHandle >= Grid.RowCount)
        {
            return;
        }

        int first = Grid.FirstDisplayedScrollingRowIndex;
        int shown = Math.Max(1, Grid.DisplayedRowCount(false));
        if (rowHandle < first)
        {
            Grid.FirstDisplayedScrollingRowIndex = rowHandle;
        }
        else if (rowHandle >= first + shown)
        {
            Grid.FirstDisplayedScrollingRowIndex = rowHandle - shown + 1;
        }
    }

    /// <summary>Fits this view's grid columns to their contents (the columns' Width stays).</summary>
    public void BestFitColumns()
    {
        if (Grid != null)
        {
            foreach (DataGridViewColumn gridColumn in Grid.Columns)
            {
                var column = gridColumn.Tag as GridColumn;
                if (column != null)
                {
                    gridColumn.Width = Math.Max(MeasureColumn(column), gridColumn.MinimumWidth);
                }
            }
        }
    }

    public GridHitInfo CalcHitInfo(Point point)
    {
        var info = new GridHitInfo();
        if (Grid == null || !Grid.Bounds.Contains(point))
        {
            return info;
        }

        var hit = Grid.HitTest(point.X - Grid.Left, point.Y - Grid.Top);
        int rowHandle = RowAt(point.X - Grid.Left, point.Y - Grid.Top);
        if (rowHandle >= 0)
        {
            info.RowHandle = rowHandle;
            info.InRow = true;
            info.InRowCell = hit.Type == DataGridViewHitTestType.Cell;
        }

        return info;
    }

    public bool IsMasterRow(int rowHandle) => IsValid(rowHandle) && Relations.Count > 0;

    public int GetRelationCount(int rowHandle) => IsValid(rowHandle) ? Relations.Count : 0;

    /// <summary>The relation shown (or last shown) under the master row; 0 by default.</summary>
    public int GetVisibleDetailRelationIndex(int rowHandle)
    {
        int index;
        return shownRelations.TryGetValue(rowHandle, out index) ? index : 0;
    }

    public bool GetMasterRowExpanded(int rowHandle) => details.ContainsKey(rowHandle);

    public bool GetMasterRowExpandedEx(int rowHandle, int relationIndex)
    {
        GridView detail;
        return details.TryGetValue(rowHandle, out detail) && detail.relation == relationIndex;
    }

    public void ExpandMasterRow(int rowHandle) => SetMasterRowExpandedEx(rowHandle, GetVisibleDetailRelationIndex(rowHandle), true);

    public void CollapseMasterRow(int rowHandle) => SetMasterRowExpanded(rowHandle, false);

    public void SetMasterRowExpanded(int rowHandle, bool expand)
    {
        GridView detail;
        bool shown = details.TryGetValue(rowHandle, out detail);
        SetMasterRowExpandedEx(rowHandle, !expand && shown ? detail.relation : GetVisibleDetailRelationIndex(rowHandle), expand);
    }

    /// <summary>Shows (replacing another relation of that row) or hides the detail view of one relation.</summary>
    public void SetMasterRowExpandedEx(int rowHandle, int relationIndex, bool expand)
    {
        if (!IsMasterRow(rowHandle) || relationIndex < 0 || relationIndex >= Relations.Count || GetMasterRowExpandedEx(rowHandle, relationIndex) == expand)
        {
            return;
        }

        GridView detail;
        if (details.TryGetValue(rowHandle, out detail))
        {
            details.Remove(rowHandle);
            detail.Detach();
        }

        if (expand)
        {
            shownRelations[rowHandle] = relationIndex;
            details[rowHandle] = CreateDetail(rowHandle, relationIndex);
        }

        InvalidateRow(rowHandle);
        GridControl.PerformLayout();
        if (expand)
        {
            Handlers.MasterRowExpanded?.Invoke(this, new CustomMasterRowEventArgs());
        }
    }

    /// <summary>The detail view shown for that master row and relation, or null when it is not expanded.</summary>
    public BaseView GetDetailView(int rowHandle, int relationIndex)
    {
        GridView detail;
        return details.TryGetValue(rowHandle, out detail) && detail.relation == relationIndex ? detail : null;
    }

    /// <summary>Stand-in only (no DevExpress member): the centre of a row's last cell in GridControl client coordinates.</summary>
    public Point GetRowPoint(int rowHandle)
    {
        if (Grid == null || rowHandle < 0 || rowHandle >= Grid.RowCount)
        {
            return Point.Empty;
        }

        var bounds = Grid.GetCellDisplayRectangle(Grid.ColumnCount - 1, rowHandle, false);
        return new Point(Grid.Left + bounds.X + (bounds.Width / 2), Grid.Top + bounds.Y + (bounds.Height / 2));
    }

    /// <summary>
    /// Stand-in only: what a click on the row does. It makes this view the FocusedView; a left
    /// click (or a right click on an unselected row) focuses and selects only that row; a right
    /// click then raises PopupMenuShowing (MenuType Row) at GetRowPoint(rowHandle).
    /// </summary>
    public void SimulateClick(int rowHandle, MouseButtons button)
    {
        GridControl?.SetFocusedView(this);
        if (button != MouseButtons.Right || !GetSelectedRows().Contains(rowHandle))
        {
            FocusedRowHandle = rowHandle;
        }

        if (button == MouseButtons.Right && IsValid(rowHandle))
        {
            var hit = new GridHitInfo { RowHandle = rowHandle, InRow = true, InRowCell = true };
            RaisePopupMenuShowing(GetRowPoint(rowHandle), hit);
        }
    }

    /// <summary>Stand-in only: clicks the row, puts the mouse pointer on it and raises DoubleClick.</summary>
    public void SimulateDoubleClick(int rowHandle)
    {
        SimulateClick(rowHandle, MouseButtons.Left);
        if (GridControl != null && GridControl.IsHandleCreated)
        {
            Cursor.Position = GridControl.PointToScreen(GetRowPoint(rowHandle));
        }

        Handlers.DoubleClick?.Invoke(this, EventArgs.Empty);
    }

    internal void BestFitColumn(GridColumn column)
    {
        if (Grid != null)
        {
            column.Width = MeasureColumn(column);
        }
    }

    internal void FocusGrid()
    {
        if (Grid != null && Grid.CanFocus)
        {
            Grid.Focus();
        }
    }

    /// <summary>Shows this view in the GridControl: the main view (no master) or a detail view of a master row.</summary>
    internal void Attach(GridControl control, GridView masterView, int masterRowHandle, GridLevelNode levelNode, int relationIndex)
    {
        GridControl = control;
        master = masterView;
        masterRow = masterRowHandle;
        level = levelNode;
        relation = relationIndex;
        Grid = new DataGridView
        {
            VirtualMode = true,
            ReadOnly = true,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            AllowUserToResizeRows = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect,
            BackgroundColor = SystemColors.Window,
            AllowDrop = control.AllowDrop,
            Name = Name,
            Tag = this,
        };
        Grid.CellValueNeeded += OnCellValueNeeded;
        Grid.CellPainting += OnCellPainting;
        Grid.CellMouseClick += OnCellMouseClick;
        Grid.MouseDown += OnGridMouseDown;
        Grid.MouseUp += OnGridMouseUp;
        Grid.Enter += (s, e) => GridControl?.SetFocusedView(this);
        Grid.KeyUp += (s, e) => Handlers.KeyUp?.Invoke(this, e);
        Grid.DoubleClick += (s, e) => Handlers.DoubleClick?.Invoke(this, e);
        control.ForwardDragEvents(Grid);
        control.LiveViews.Add(this);
        if (master != null)
        {
            header = CreateHeader();
            control.Controls.Add(header);
        }

        control.Controls.Add(Grid);
        RebuildColumns();
        RefreshData();
    }

    internal void Detach()
    {
        var shown = details.Values.ToList();
        details.Clear();
        foreach (var detail in shown)
        {
            detail.Detach();
        }

        Bind(null);
        var grid = Grid;
        Grid = null;
        if (grid != null)
        {
            GridControl.LiveViews.Remove(this);
            GridControl.ViewDetached(this, master);
            GridControl.Controls.Remove(grid);
            grid.Dispose();
        }

        if (header != null)
        {
            GridControl.Controls.Remove(header);
            header.Dispose();
            header = null;
        }
    }

    /// <summary>Puts this view's grid at y (its rows' height, at most DetailHeight for a detail) and its details under it.</summary>
    internal void LayoutStacked(ref int y, int indent, int width)
    {
        if (Grid == null)
        {
            return;
        }

        int height = (Grid.ColumnHeadersVisible ? Grid.ColumnHeadersHeight : 0) + (Math.Max(rows.Count, 1) * Grid.RowTemplate.Height) + SystemInformation.HorizontalScrollBarHeight + 4;
        if (master != null)
        {
            height = Math.Min(height, Math.Max(DetailHeight, 60));
        }

        Grid.SetBounds(indent, y, Math.Max(width - indent, 50), height);
        y += height;
        foreach (var detail in details.Values)
        {
            detail.header.SetBounds(indent + Indent, y, Math.Max(width - indent - Indent, 50), detail.header.Height);
            y += detail.header.Height;
            detail.LayoutStacked(ref y, indent + Indent, width);
        }
    }

    /// <summary>Makes the grid's columns follow VisibleColumns (plus a leading +/- column for master rows).</summary>
    internal void RebuildColumns()
    {
        if (Grid == null || GridControl.Initializing)
        {
            return;
        }

        Grid.MultiSelect = OptionsSelection.MultiSelect;
        Grid.RowHeadersVisible = OptionsView.ShowIndicator;
        if (Appearance.Row.TextOptions.VAlignment == VertAlignment.Top)
        {
            Grid.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
        }

        var wanted = (Relations.Count > 0 ? new GridColumn[] { null } : new GridColumn[0]).Concat(VisibleColumns).ToList();
        if (!Grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Tag as GridColumn).SequenceEqual(wanted))
        {
            int[] selected = GetSelectedRows();
            int focused = Grid.CurrentCellAddress.Y;
            Grid.Columns.Clear();
            foreach (var column in wanted)
            {
                Grid.Columns.Add(new DataGridViewTextBoxColumn { Tag = column, Name = column?.Name, HeaderText = string.Empty, Width = 22, SortMode = DataGridViewColumnSortMode.NotSortable });
            }

            SyncRowCount();
            if (focused >= 0 && focused < Grid.RowCount)
            {
                FocusedRowHandle = focused;
            }

            foreach (int rowHandle in selected)
            {
                SelectRow(rowHandle);
            }
        }

        foreach (DataGridViewColumn gridColumn in Grid.Columns)
        {
            var column = gridColumn.Tag as GridColumn;
            if (column != null)
            {
                // The last column takes the width left over, as the columns of a DevExpress grid fill it.
                bool last = gridColumn.Index == Grid.ColumnCount - 1;
                gridColumn.AutoSizeMode = last ? DataGridViewAutoSizeColumnMode.Fill : DataGridViewAutoSizeColumnMode.NotSet;
                gridColumn.HeaderText = column.Caption;
                gridColumn.Width = Math.Max(column.Width, 10);
                gridColumn.Resizable = column.OptionsColumn.AllowSize ? DataGridViewTriState.True : DataGridViewTriState.False;
                if (column.AppearanceCell.Options.UseFont && column.AppearanceCell.Font != null)
                {
                    gridColumn.DefaultCellStyle.Font = column.AppearanceCell.Font;
                }
            }
        }
    }

    private static object GetValue(object row, string name)
    {
        if (row == null || string.IsNullOrEmpty(name))
        {
            return null;
        }

        try
        {
            return TypeDescriptor.GetProperties(row).Find(name, false)?.GetValue(row);
        }
        catch (Exception)
        {
            // A throwing getter shows as an empty cell.
            return null;
        }
    }

    private static List<object> ReadRows(object list)
    {
        var result = new List<object>();
        var indexed = list as IList;
        if (indexed != null)
        {
            // By index, so that a list another thread appends to is read without an enumerator.
            for (int i = 0; i < indexed.Count; i++)
            {
                result.Add(indexed[i]);
            }
        }
        else if (list is IEnumerable && !(list is string))
        {
            result.AddRange(((IEnumerable)list).Cast<object>());
        }

        return result;
    }

    private bool IsValid(int rowHandle) => rowHandle >= 0 && rowHandle < rows.Count;

    /// <summary>The row under a point of the grid, also right of its last cell; -1 if none.</summary>
    private int RowAt(int x, int y)
    {
        var hit = Grid.HitTest(x, y);
        if (hit.RowIndex >= 0 || hit.Type == DataGridViewHitTestType.ColumnHeader)
        {
            return hit.RowIndex;
        }

        for (int i = Math.Max(0, Grid.FirstDisplayedScrollingRowIndex); i < Grid.RowCount; i++)
        {
            var bounds = Grid.GetRowDisplayRectangle(i, false);
            if (bounds.IsEmpty || bounds.Top > y)
            {
                break;
            }

            if (y < bounds.Bottom)
            {
                return i;
            }
        }

        return -1;
    }

    private void Bind(IBindingList list)
    {
        if (boundList != list)
        {
            if (boundList != null)
            {
                boundList.ListChanged -= OnListChanged;
            }

            boundList = list;
            if (list != null)
            {
                list.ListChanged += OnListChanged;
            }
        }
    }

    /// <summary>A bound list's changes refresh the view: at once on the grid's thread, posted from others.</summary>
    private void OnListChanged(object sender, ListChangedEventArgs e)
    {
        var control = GridControl;
        if (Grid == null || control == null)
        {
            return;
        }

        if (control.IsHandleCreated && control.InvokeRequired)
        {
            if (!refreshPosted)
            {
                refreshPosted = true;
                control.BeginInvoke((Action)RefreshData);
            }
        }
        else
        {
            RefreshData();
        }
    }

    private void SyncRowCount()
    {
        if (Grid.ColumnCount > 0 && Grid.RowCount != rows.Count)
        {
            Grid.RowCount = rows.Count;
        }

        Grid.Invalidate();
    }

    private GridView CreateDetail(int rowHandle, int relationIndex)
    {
        GridLevelNode node = Relations[relationIndex];
        var template = node.LevelTemplate as GridView ?? new GridView();
        var detail = new GridView
        {
            pattern = template,
            Name = template.Name,
            ViewCaption = template.ViewCaption,
            DetailHeight = template.DetailHeight,
            Appearance = template.Appearance,
            OptionsBehavior = template.OptionsBehavior,
            OptionsClipboard = template.OptionsClipboard,
            OptionsCustomization = template.OptionsCustomization,
            OptionsSelection = template.OptionsSelection,
            OptionsView = template.OptionsView,
            OptionsNavigation = template.OptionsNavigation,
            OptionsDetail = template.OptionsDetail,
            OptionsMenu = template.OptionsMenu,
        };
        detail.Attach(GridControl, this, rowHandle, node, relationIndex);
        return detail;
    }

    /// <summary>The strip above a detail view: the master row's text and one tab per relation.</summary>
    private Control CreateHeader()
    {
        var strip = new FlowLayoutPanel { Height = 26, WrapContents = false, BackColor = SystemColors.Control };
        strip.Controls.Add(new Label { AutoSize = true, Margin = new Padding(3, 6, 6, 0), Text = master.GetRowCellDisplayText(masterRow, master.VisibleColumns.FirstOrDefault()) });
        var relations = master.Relations;
        for (int i = 0; i < relations.Count; i++)
        {
            int index = i;
            var tab = new RadioButton
            {
                Appearance = System.Windows.Forms.Appearance.Button,
                AutoSize = true,
                Margin = new Padding(0, 1, 0, 0),
                Text = relations[i].LevelTemplate?.ViewCaption ?? relations[i].RelationName,
                Checked = i == relation,
            };
            GridView owner = master;
            int row = masterRow;
            tab.Click += (s, e) => GridControl.BeginInvoke((Action)(() => owner.SetMasterRowExpandedEx(row, index, true)));
            strip.Controls.Add(tab);
        }

        return strip;
    }

    private int MeasureColumn(GridColumn column)
    {
        var font = column.AppearanceCell.Options.UseFont && column.AppearanceCell.Font != null ? column.AppearanceCell.Font : Grid.Font;
        int width = TextRenderer.MeasureText(column.Caption ?? string.Empty, Grid.ColumnHeadersDefaultCellStyle.Font ?? Grid.Font).Width;
        // Only the last 2000 rows are measured here (for example rows 3000 to 4999 of 5000),
        // unlike DevExpress, which by default measures every row when fitting a column.
        for (int i = Math.Max(0, rows.Count - 2000); i < rows.Count; i++)
        {
            width = Math.Max(width, TextRenderer.MeasureText(GetRowCellDisplayText(i, column), font).Width);
        }

        return width + 12;
    }

    private void RaisePopupMenuShowing(Point point, GridHitInfo hit)
    {
        // Only rows raise it (MenuType Row): the plug-in's handlers act on no other place.
        if (hit.InRow)
        {
            Handlers.PopupMenuShowing?.Invoke(this, new PopupMenuShowingEventArgs { MenuType = GridMenuType.Row, Point = point });
        }
    }

    private void OnCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
    {
        var column = Grid.Columns[e.ColumnIndex].Tag as GridColumn;
        if (column != null)
        {
            e.Value = GetRowCellDisplayText(e.RowIndex, column);
        }
        else
        {
            e.Value = GetMasterRowExpanded(e.RowIndex) ? "\u2212" : "+";
        }
    }

    private void OnCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
    {
        var handler = Handlers.CustomDrawCell;
        var column = e.ColumnIndex >= 0 && Grid != null ? Grid.Columns[e.ColumnIndex].Tag as GridColumn : null;
        if (handler == null || column == null || e.RowIndex < 0)
        {
            return;
        }

        bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
        var state = selected ? GridRowCellState.Selected : 0;
        if (e.RowIndex == Grid.CurrentCellAddress.Y)
        {
            state |= GridRowCellState.Focused | (e.ColumnIndex == Grid.CurrentCellAddress.X ? GridRowCellState.FocusedCell : 0);
        }

        var appearance = new AppearanceObject
        {
            BackColor = selected ? e.CellStyle.SelectionBackColor : e.CellStyle.BackColor,
            ForeColor = selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor,
            Font = e.CellStyle.Font,
        };
        appearance.TextOptions.VAlignment = Appearance.Row.TextOptions.VAlignment;
        e.PaintBackground(e.CellBounds, selected);
        using (var cache = new GraphicsCache(e.Graphics))
        {
            var bounds = new Rectangle(e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width - 1, e.CellBounds.Height - 1);
            var args = new RowCellCustomDrawEventArgs
            {
                Column = column,
                RowHandle = e.RowIndex,
                Bounds = bounds,
                DisplayText = Convert.ToString(e.FormattedValue),
                Cache = cache,
                Appearance = appearance,
                Cell = new GridCellInfo { State = state },
            };
            handler(this, args);
            e.Handled = args.Handled;
        }
    }

    private void OnCellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left && e.RowIndex >= 0 && e.ColumnIndex >= 0 && Grid.Columns[e.ColumnIndex].Tag == null)
        {
            SetMasterRowExpanded(e.RowIndex, !GetMasterRowExpanded(e.RowIndex));
        }
    }

    private void OnGridMouseDown(object sender, MouseEventArgs e)
    {
        // A click focuses the grid; Mono's DataGridView takes the focus only while its window holds it.
        Grid.Focus();
        GridControl?.SetFocusedView(this);
        if (e.Button == MouseButtons.Right)
        {
            int rowHandle = RowAt(e.X, e.Y);
            if (rowHandle >= 0 && !Grid.Rows[rowHandle].Selected)
            {
                FocusedRowHandle = rowHandle;
            }
        }
    }

    private void OnGridMouseUp(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Right)
        {
            var point = new Point(e.X + Grid.Left, e.Y + Grid.Top);
            RaisePopupMenuShowing(point, CalcHitInfo(point));
        }
    }
}
