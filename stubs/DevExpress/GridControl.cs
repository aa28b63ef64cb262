// Stand-in for DevExpress XtraGrid (commercial, not served here): the grid control and its level
// tree. Every shown view is a real DataGridView inside the GridControl: the main view fills it;
// expanded detail views are stacked under it, indented by level.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid;

/// <summary>
/// A relation level: the detail rows of a master row are the list held by the master row object's
/// property named RelationName, shown with a copy of LevelTemplate. Nodes are the next level.
/// </summary>
public class GridLevelNode
{
    public BaseView LevelTemplate { get; set; }

    public string RelationName { get; set; }

    public List<GridLevelNode> Nodes { get; } = new List<GridLevelNode>();
}

/// <summary>The root level: its Nodes are the main view's relations, in relation-index order.</summary>
public class GridLevelTree : GridLevelNode
{
}

public class GridControl : UserControl, ISupportInitialize
{
    private object dataSource;
    private BaseView mainView;
    private BaseView focusedView;
    private int initCount;

    public GridControl()
    {
        AutoScroll = true;
        BackColor = SystemColors.Window;
    }

    /// <summary>Rows of the main view: an IList (BindingList...), an IListSource or any IEnumerable.</summary>
    public object DataSource
    {
        get => dataSource;
        set
        {
            dataSource = value;
            mainView?.RefreshData();
        }
    }

    public BaseView MainView
    {
        get => mainView;
        set
        {
            (mainView as GridView)?.Detach();
            mainView = value;
            focusedView = null;
            (value as GridView)?.Attach(this, null, 0, LevelTree, 0);
            PerformLayout();
        }
    }

    public BaseView DefaultView => mainView;

    /// <summary>The view the user last clicked or moved into (the main view at first); setting it focuses that view.</summary>
    public BaseView FocusedView
    {
        get => focusedView ?? mainView;
        set
        {
            focusedView = value;
            (value as GridView)?.FocusGrid();
        }
    }

    public GridLevelTree LevelTree { get; } = new GridLevelTree();

    public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();

    public List<BaseView> ViewCollection { get; } = new List<BaseView>();

    public override bool AllowDrop
    {
        get => base.AllowDrop;
        set
        {
            base.AllowDrop = value;
            LiveViews.ForEach(v => v.Grid.AllowDrop = value);
        }
    }

    /// <summary>The main view and every expanded detail view, each with its DataGridView.</summary>
    internal List<GridView> LiveViews { get; } = new List<GridView>();

    internal bool Initializing => initCount > 0;

    public void BeginInit() => initCount++;

    public void EndInit()
    {
        if (initCount > 0 && --initCount == 0)
        {
            ColumnsChanged();
            mainView?.RefreshData();
        }
    }

    internal void SetFocusedView(GridView view) => focusedView = view;

    internal void ViewDetached(GridView view, GridView master)
    {
        if (focusedView == view)
        {
            focusedView = master;
        }
    }

    internal void ColumnsChanged()
    {
        if (!Initializing)
        {
            LiveViews.ToList().ForEach(v => v.RebuildColumns());
        }
    }

    /// <summary>Drops on a view's grid are the GridControl's DragEnter/DragOver/DragDrop.</summary>
    internal void ForwardDragEvents(Control child)
    {
        child.DragEnter += (s, e) => OnDragEnter(e);
        child.DragOver += (s, e) => OnDragOver(e);
        child.DragDrop += (s, e) => OnDragDrop(e);
        child.DragLeave += (s, e) => OnDragLeave(e);
    }

    protected override void OnLoad(EventArgs e)
    {
        mainView?.RefreshData();
        base.OnLoad(e);
    }

    protected override void OnLayout(LayoutEventArgs e)
    {
        base.OnLayout(e);
        var main = mainView as GridView;
        if (main?.Grid == null)
        {
            return;
        }

        if (LiveViews.Count == 1)
        {
            AutoScrollMinSize = Size.Empty;
            main.Grid.SetBounds(0, 0, ClientSize.Width, ClientSize.Height);
            return;
        }

        int y = AutoScrollPosition.Y;
        main.LayoutStacked(ref y, 0, ClientSize.Width);
        AutoScrollMinSize = new Size(0, y - AutoScrollPosition.Y);
    }
}
