namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
    using DevExpress.XtraGrid.Views.Grid;

    public partial class SequenceControl
    {
        #region Board Menu

        private void gridViewBoards_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            DisableGroupContextMenuItems(e);
            if (GridMenuType.Row == e.MenuType)
            {
                boardMenu.Show(this, e.Point);
            }
        }

        /// <summary>
        /// Grouping is switched off in every view, so the grid's own group panel menu is not shown.
        /// </summary>
        private static void DisableGroupContextMenuItems(PopupMenuShowingEventArgs e)
        {
            if (GridMenuType.Group == e.MenuType)
            {
                e.Allow = false;
            }
        }

        #endregion Board Menu
    }
}
