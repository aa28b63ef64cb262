// Stand-in for DevExpress XtraGrid.Columns (commercial, not served here): grid columns as the
// plug-in's designer code sets them up.
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Columns;

public class OptionsColumn
{
    public bool AllowSize { get; set; } = true;

    public bool AllowEdit { get; set; } = true;

    public bool AllowShowHide { get; set; } = true;
}

/// <summary>
/// A column showing the FieldName property of each row. Setting Visible = true appends it after
/// the visible columns; VisibleIndex orders them (a negative value hides the column).
/// </summary>
public class GridColumn
{
    private string caption;
    private bool visible;
    private int visibleIndex = -1;
    private int width = 75;

    public string Caption
    {
        get => caption ?? FieldName;
        set
        {
            caption = value;
            Changed();
        }
    }

    public string FieldName { get; set; }

    public string Name { get; set; }

    public bool Visible
    {
        get => visible;
        set
        {
            if (visible != value)
            {
                int last = View == null ? -1 : View.Columns.Where(c => c.visible).Select(c => c.visibleIndex).DefaultIfEmpty(-1).Max();
                visible = value;
                visibleIndex = value ? last + 1 : -1;
                Changed();
            }
        }
    }

    public int VisibleIndex
    {
        get => visibleIndex;
        set
        {
            visibleIndex = value < 0 ? -1 : value;
            visible = value >= 0;
            Changed();
        }
    }

    public int Width
    {
        get => width;
        set
        {
            width = value;
            Changed();
        }
    }

    public RepositoryItem ColumnEdit { get; set; }

    public FormatInfo DisplayFormat { get; } = new FormatInfo();

    public AppearanceObject AppearanceCell { get; } = new AppearanceObject();

    public OptionsColumn OptionsColumn { get; } = new OptionsColumn();

    public ShowButtonModeEnum ShowButtonMode { get; set; }

    /// <summary>The view whose Columns hold this column (the detail views of a level template share it).</summary>
    internal GridView View { get; set; }

    /// <summary>Sets Width to fit the caption and the display texts of the view's rows.</summary>
    public void BestFit() => View?.BestFitColumn(this);

    private void Changed() => View?.GridControl?.ColumnsChanged();
}

public class GridColumnCollection : Collection<GridColumn>
{
    private readonly GridView view;

    internal GridColumnCollection(GridView view) => this.view = view;

    public void AddRange(GridColumn[] columns)
    {
        foreach (var column in columns)
        {
            Add(column);
        }
    }

    protected override void InsertItem(int index, GridColumn item)
    {
        item.View = view;
        base.InsertItem(index, item);
        view.GridControl?.ColumnsChanged();
    }

    protected override void RemoveItem(int index)
    {
        this[index].View = null;
        base.RemoveItem(index);
        view.GridControl?.ColumnsChanged();
    }
}
