// Stand-in for DevExpress (commercial, not served here): the small namespaces the plug-in's
// code needs: painting helpers, the grid's hit info, look and feel, and DevExpress.Data and
// DevExpress.Utils.Menu (present only so that their using lines resolve).
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.Utils.Drawing
{
    /// <summary>The Graphics of one paint pass, with cached brushes.</summary>
    public class GraphicsCache : System.IDisposable
    {
        private readonly Dictionary<Color, SolidBrush> brushes = new Dictionary<Color, SolidBrush>();

        public GraphicsCache(Graphics graphics) => Graphics = graphics;

        public Graphics Graphics { get; }

        public XPaint Paint { get; } = new XPaint();

        internal SolidBrush GetSolidBrush(Color color)
        {
            SolidBrush brush;
            if (!brushes.TryGetValue(color, out brush))
            {
                brushes[color] = brush = new SolidBrush(color);
            }

            return brush;
        }

        public void Dispose()
        {
            foreach (var brush in brushes.Values)
            {
                brush.Dispose();
            }

            brushes.Clear();
        }
    }

    public class XPaint
    {
        public void DrawFocusRectangle(Graphics graphics, Rectangle bounds, Color foreColor, Color backColor) => ControlPaint.DrawFocusRectangle(graphics, bounds, foreColor, backColor);
    }
}

namespace DevExpress.Utils.Menu
{
    /// <summary>Present only so that `using DevExpress.Utils.Menu;` resolves.</summary>
    public class DXPopupMenu
    {
    }
}

namespace DevExpress.Data
{
    public enum UnboundColumnType
    {
        Bound
    }
}

namespace DevExpress.LookAndFeel
{
    /// <summary>Skin settings of an editor, kept as plain values.</summary>
    public class UserLookAndFeel
    {
        public string SkinName { get; set; } = string.Empty;

        public bool UseDefaultLookAndFeel { get; set; } = true;
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridHitInfo
    {
        public int RowHandle { get; internal set; } = -1;

        public bool InRow { get; internal set; }

        public bool InRowCell { get; internal set; }
    }

    public class GridCellInfo
    {
        public GridRowCellState State { get; internal set; }
    }
}
