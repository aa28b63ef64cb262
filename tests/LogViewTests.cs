/*
 * Drives the log view that the plug-in hands out. The test attaches a handler that forwards each
 * fired log event into the view, then checks the rows it shows, the two copy shortcuts, and the
 * clear item of the context menu.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using torneTec.RealTimeTesting.RealTimeTestManager.Core;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Contracts;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation;
using Xunit;
using PluginClass = torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation.Plugin;

namespace Plugin.Tests
{
    public class LogViewTests
    {
        [Fact]
        public void MessagesShowAsRowsThatCanBeCopiedAndCleared()
        {
            using (PluginClass plugin = new PluginClass(true))
            {
                LogViewControl logView = (LogViewControl)plugin.GetUserControl(UserControlType.LOGVIEW);
                // Passes all six fields of each event to CreateLogMessage.
                plugin.NewLogMessageEvent += (sender, e) => logView.CreateLogMessage(e.LogLevel, e.Module, e.Time, e.Board, e.Sequence, e.Message);
                Ui.Show(logView);
                DateTime time = new DateTime(2026, 1, 2, 3, 4, 5, 678);
                plugin.FireNewLogMessageEvent(this, new LogMessageEventArgs(LogLevel.WARNING, "Module", time, "Board", "Sequence", "first"));
                plugin.FireNewLogMessageEvent(this, new LogMessageEventArgs(LogLevel.ERROR, "Module", time, "Board", "Sequence", "second"));
                GridView grid = Ui.Get<GridView>(logView, "gridView");
                Ui.WaitFor(() => grid.RowCount == 2);
                Assert.Equal(2, grid.RowCount);

                Ui.ShowDialog();
                Ui.Click(grid, 0);
                grid.SelectAll();
                Ui.Press(Keys.Control | Keys.C);
                // Ctrl+C copies each selected row as tab-separated level, module, board, sequence,
                // time (as hours, minutes, seconds and milliseconds, here 03:04:05.678) and
                // message. Rows are joined by CRLF. The expected literal is written with escaped
                // \t and \r\n, which the Replace calls turn into real characters.
                Assert.Equal("WARNING\\tModule\\tBoard\\tSequence\\t03:04:05.678\\tfirst\\r\\nERROR\\tModule\\tBoard\\tSequence\\t03:04:05.678\\tsecond".Replace("\\t", "\t").Replace("\\r\\n", "\r\n"), Clipboard.GetText());
                // Ctrl+Shift+C copies only the message column of each selected row.
                Ui.Press(Keys.Control | Keys.Shift | Keys.C);
                Assert.Equal("first\r\nsecond", Clipboard.GetText());

                ToolStripMenuItem fixScrolling = Ui.Get<ToolStripMenuItem>(logView, "menuItemFixScrolling");
                fixScrolling.PerformClick();
                Assert.True(fixScrolling.Checked);
                // The clear item is looked up in the menu by its Name, which equals the resource
                // text. Clicking it empties the grid.
                Ui.Get<ContextMenuStrip>(logView, "contextMenu").Items[torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation.Properties.Resources.MENU_ITEM_CLEAR].PerformClick();
                Ui.WaitFor(() => grid.RowCount == 0);
                Assert.Equal(0, grid.RowCount);
            }
        }
    }
}
