/*
 * A DevExpress grid control whose right-click menu has include and remove items that write false
 * or true into a configurable column for each selected row. EndInit hooks the main GridView's
 * ShowGridMenu event. The menu is built on the first right-click, after ContextMenuCreating
 * subscribers have had a chance to change its links. Each time the menu is shown,
 * ContextMenuShowing reports where the click landed. A menu click updates the rows and raises
 * DataUpdated, then IncludeClick or RemoveClick.
 */
namespace Telvimex.LC120.Infrastructure.Common.Controls.Grids
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using DevExpress.XtraBars;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;

    public class AddRemoveContextMenuGridControl : DevExpress.XtraGrid.GridControl
    {
        /// <summary>
        /// Both components stay null until the first menu request, when CreatePopupMenu creates
        /// them together and owns them from then on.
        /// </summary>
        private BarManager barManager;
        private PopupMenu popupMenu;

        /// <summary>
        /// The column that receives the boolean written by the menu items. When it is null, a click
        /// changes no rows and DataUpdated is not raised, but IncludeClick and RemoveClick still
        /// fire.
        /// </summary>
        public DevExpress.XtraGrid.Columns.GridColumn RemoveColumn { get; set; }

        /// <summary>
        /// The subscription happens only if MainView is a GridView at this point. A view assigned
        /// later, or a view of another type, gets no menu from this control.
        /// </summary>
        public override void EndInit()
        {
            DevExpress.XtraGrid.Views.Grid.GridView gridView = this.MainView as DevExpress.XtraGrid.Views.Grid.GridView;
            if (gridView != null)
            {
                gridView.ShowGridMenu += this.GridViewShowGridMenu;
            }

            base.EndInit();
        }

        private void GridViewShowGridMenu(object sender, GridMenuEventArgs e)
        {
            // The menu is created lazily, so the containing form can usually be found by the time
            // of the first right-click.
            if (this.popupMenu == null)
            {
                this.CreatePopupMenu();
            }

            GridView gridView = (GridView)sender;
            //Get information about the element over which the right click was made
            GridHitInfo gridHitInfo = gridView.CalcHitInfo(e.Point);

            // Clicks on the column panel show the menu without touching the selection. Clicks on a
            // row select that row first, so include and remove act on it. Clicks anywhere else
            // show no menu.
            bool inColumnPanel = gridHitInfo.HitTest == GridHitTest.ColumnPanel;
            if (inColumnPanel || gridHitInfo.InRow || gridHitInfo.InRowCell)
            {
                gridView.GridControl.Focus();
                if (!inColumnPanel)
                {
                    gridView.SelectRow(gridHitInfo.RowHandle);
                }

                this.OnContextMenuShowing(new ResultGridBase.ContextMenuShowingEventArgs(gridHitInfo));

                // The form may still have been null when the menu was created if the grid was not
                // yet on a form, so it is looked up again before each show.
                if (this.popupMenu.Manager.Form == null)
                {
                      this.popupMenu.Manager.Form = this.FindForm();
                }

                // e.Point is relative to the grid, so it is converted to screen coordinates for
                // ShowPopup.
                this.popupMenu.ShowPopup(this.PointToScreen(e.Point));
            }
        }

        private void IncludeButtonItemClick(object sender, ItemClickEventArgs e)
        {
            this.SetRemovedValueToRows(false);
            if (this.IncludeClick != null)
            {
                this.IncludeClick(sender, e);
            }
        }

        private void RemoveButtonItemClick(object sender, ItemClickEventArgs e)
        {
            this.SetRemovedValueToRows(true);
            if (this.RemoveClick != null)
            {
                this.RemoveClick(sender, e);
            }
        }

        /// <summary>
        /// BeginInit and EndInit bracket all configuration so the bar manager and menu apply their
        /// setup as a batch.
        /// </summary>
        private void CreatePopupMenu()
        {
            // Initialize components.
            barManager = new DevExpress.XtraBars.BarManager();
            popupMenu = new DevExpress.XtraBars.PopupMenu();

            // Indicate that the components are being initialized.
            barManager.BeginInit();
            popupMenu.BeginInit();
            barManager.Form = this.FindForm();

            BarButtonItem includeButtonItem = new DevExpress.XtraBars.BarButtonItem();
            includeButtonItem.Caption = AddRemoveContextMenuGridResources.IncludeCaption;
            includeButtonItem.Id = 2;
            includeButtonItem.Name = "includeButtonItem";
            includeButtonItem.ItemClick += this.IncludeButtonItemClick;

            BarButtonItem removeButtonItem = new DevExpress.XtraBars.BarButtonItem();
            removeButtonItem.Caption = AddRemoveContextMenuGridResources.RemoveCaption;
            removeButtonItem.Id = 3;
            removeButtonItem.Name = "excludeButtonItem";
            removeButtonItem.ItemClick += this.RemoveButtonItemClick;

            // The event args start with the two default links, and include starts a new group.
            // Subscribers may add, remove or reorder links before they are registered.
            ResultGridBase.ContextMenuCreationEventArgs e = new ResultGridBase.ContextMenuCreationEventArgs();

            e.ContextMenuLinks.Add(new LinkPersistInfo(includeButtonItem) { BeginGroup = true });
            e.ContextMenuLinks.Add(new LinkPersistInfo(removeButtonItem));

            this.OnContextMenuCreating(e);

            // Every link's item is added to the bar manager's items before the links go into the
            // menu, so the menu only shows items that the manager owns.
            this.barManager.Items.AddRange(e.ContextMenuLinks.Select(l => l.Item).ToArray());

            this.popupMenu.LinksPersistInfo.AddRange(e.ContextMenuLinks.ToArray());
            this.popupMenu.Manager = barManager;
            this.popupMenu.Name = "popupMenu";

            // Indicate that the components have been initialized.
            barManager.EndInit();
            popupMenu.EndInit();
        }

        private void OnContextMenuCreating(ResultGridBase.ContextMenuCreationEventArgs eventArgs)
        {
            if (this.ContextMenuCreating != null)
            {
                this.ContextMenuCreating(this, eventArgs);
            }
        }

        private void OnContextMenuShowing(ResultGridBase.ContextMenuShowingEventArgs eventArgs)
        {
            if (this.ContextMenuShowing != null)
            {
                this.ContextMenuShowing(this, eventArgs);
            }
        }

        /// <summary>
        /// BeginDataUpdate and EndDataUpdate wrap the writes so the view refreshes once rather than
        /// per row. For example, if row handles 3 and 5 are selected, SetRowCellValue runs twice,
        /// then DataUpdated is raised once.
        /// </summary>
        private void SetRemovedValueToRows(bool value)
        {
            DevExpress.XtraGrid.Views.Grid.GridView gridView = this.MainView as DevExpress.XtraGrid.Views.Grid.GridView;
            if (gridView != null && this.RemoveColumn != null)
            {
                int[] selectedRows = gridView.GetSelectedRows();
                gridView.BeginDataUpdate();
                for (int i = 0; i < selectedRows.Length; i++)
                {
                    gridView.SetRowCellValue(selectedRows[i], this.RemoveColumn, value);
                }

                gridView.EndDataUpdate();
                if (this.DataUpdated != null)
                {
                    this.DataUpdated(this, new EventArgs());
                }
            }
        }

        #region Events
        public event EventHandler<ResultGridBase.ContextMenuCreationEventArgs> ContextMenuCreating;
        public event EventHandler<ResultGridBase.ContextMenuShowingEventArgs> ContextMenuShowing;
        public event ItemClickEventHandler IncludeClick;
        public event ItemClickEventHandler RemoveClick;
        public event EventHandler<EventArgs> DataUpdated;
        #endregion
    }
}
