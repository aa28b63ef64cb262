// Stand-in for DevExpress XtraGrid.Views.Base (commercial, not served here): the view base
// classes and the cell events' arguments the plug-in uses.
using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base;

[Flags]
public enum GridRowCellState
{
    Focused = 1, Selected = 2, FocusedCell = 4
}

public enum ShowButtonModeEnum
{
    ShowAlways, ShowForFocusedRow, ShowForFocusedCell
}

public class CustomColumnDisplayTextEventArgs : EventArgs
{
    public GridColumn Column { get; internal set; }

    public object Value { get; internal set; }

    public string DisplayText { get; set; }
}

public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

/// <summary>A cell about to be painted (its background is already drawn). Handled = true keeps the grid from painting it.</summary>
public class RowCellCustomDrawEventArgs : EventArgs
{
    public GridColumn Column { get; internal set; }

    public int RowHandle { get; internal set; }

    public Rectangle Bounds { get; internal set; }

    public string DisplayText { get; internal set; }

    public Graphics Graphics => Cache.Graphics;

    public GraphicsCache Cache { get; internal set; }

    public AppearanceObject Appearance { get; internal set; }

    /// <summary>A DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo.</summary>
    public object Cell { get; internal set; }

    public bool Handled { get; set; }
}

public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);

public abstract class BaseView : Component, ISupportInitialize
{
    private int updateCount;

    public string Name { get; set; }

    public string ViewCaption { get; set; }

    public BorderStyles BorderStyle { get; set; }

    public GridControl GridControl { get; set; }

    public abstract int RowCount { get; }

    /// <summary>Reads the bound list again; rows added or removed since show up.</summary>
    public abstract void RefreshData();

    public abstract void LayoutChanged();

    public void BeginUpdate() => updateCount++;

    public void EndUpdate()
    {
        if (updateCount > 0 && --updateCount == 0)
        {
            LayoutChanged();
        }
    }

    public void BeginInit()
    {
    }

    public void EndInit()
    {
    }
}

public abstract class ColumnView : BaseView
{
}
