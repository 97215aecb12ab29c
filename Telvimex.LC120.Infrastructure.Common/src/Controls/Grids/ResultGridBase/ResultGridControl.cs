using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;
using System.IO;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Services;
using ControlKit = Telvimex.LC120.ControlKit;
using Telvimex.LC120.Infrastructure.Common.Properties;

using log4net;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;


namespace Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase
{
    /// <summary>
    /// ResultGridControl.
    /// </summary>
    public class ResultGridControl : GridControl
    {
        static readonly ILog log = LogManager.GetLogger(typeof(ResultGridControl));

        private AnalyticalViewsControllerBase analyticalViewsControllerBase;
		private BarManager barManager;
		private BarEditItem colorEditItem;
		private CsvExportOptions csvExportOptions;
		private PopupMenu popupMenu;
		private PrintableComponentLink printableComponentLink;
		private PrintingSystem printingSystem;
		private RepositoryItemCustomTextColorEdit repositoryItemColorEdit;
		private ResultGridView resultGridView;

	    private bool setRowColor = true;

        private bool userSelectionUpdate = true;

        private bool enableExcluding = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultGridControl"/> class.
        /// </summary>
        public ResultGridControl()
        {
            ContextMenu = new ContextMenu();
            ShowOnlyPredefinedDetails = true;

            csvExportOptions = new CsvExportOptions();

            // Exports are tab-separated UTF-8 text, even though the CSV exporter is used.
            csvExportOptions.Separator = "\t";
            csvExportOptions.TextExportMode = TextExportMode.Text;
			csvExportOptions.Encoding = System.Text.Encoding.UTF8;

            printableComponentLink = new PrintableComponentLink();
			printableComponentLink.Component = this;

            printingSystem = new PrintingSystem();
			printingSystem.Links.AddRange(new object[] { printableComponentLink });

            printableComponentLink.PrintingSystem = printingSystem;
            printableComponentLink.PrintingSystemBase = printingSystem;
        }

		/// <summary>
		/// Occurs when [selected graphs changed].
		/// </summary>
		public event EventHandler<Telvimex.LC120.Infrastructure.Interface.EventArgs<Guid[]>> SelectedGraphsChanged;

		/// <summary>
		/// Occurs when the context menu is about to be opened.
		/// </summary>
		public event EventHandler<ContextMenuCreationEventArgs> ContextMenuCreating;

		/// <summary>
		/// Occurs when the context menu is opening.
		/// </summary>
		public event EventHandler<ContextMenuShowingEventArgs> ContextMenuShowing;

		/// <summary>
		/// Get or set the analytical view controller.
		/// </summary>
        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
		{
		    get
		    {
		        return analyticalViewsControllerBase;
		    }

		    set
		    {
		        // A null value is ignored, so the controller cannot be cleared through this setter
		        // and the old subscription stays.
		        if (value != null)
		        {
					// unsubscribe events handlers
                    if (analyticalViewsControllerBase != null)
                    {
                        // The old subscription is removed before the new controller is stored,
                        // since UnsubscribeHandler works on the stored field.
                        UnsubscribeHandler();
                    }
                    
					// apply changes
                    analyticalViewsControllerBase = value;

			        // subscribe event handler
                    analyticalViewsControllerBase.WorkItem.EventTopics["topic://SelectionChanged"].AddSubscription(this,
                                                                                      "SelectSeriesRange",
                                                                                      analyticalViewsControllerBase.WorkItem,
                                                                                      Microsoft.Practices.CompositeUI.EventBroker.ThreadOption.UserInterface);

			        // Brings the grid in line with the controller's current selection straight
			        // after subscribing.
			        UpdateSelection();
		        }
		    }
		}

		public override object DataSource
		{
			get
			{
				return base.DataSource;
			}
			set
			{
				// Only null, a ResultRowBase array or a BindingList of a ResultRowBase subclass is
				// accepted; anything else throws.
				if (IsValidaDataSource(value))
				{
                    // just change the data source, the result grid view will take care of the state mamangement
					ResultGridView view = base.MainView as ResultGridView;
					if (view != null)
						view.NotifyGridLayoutChanged = false;

					base.DataSource = value;
					
					// Any rows still selected after binding are unselected, so a new source starts
					// with no selection.
					var visibleRows = ((GridView)MainView).GetSelectedRows();
					foreach (int i in visibleRows)
				    {
						((GridView)MainView).UnselectRow(i);
				    }

					if (view != null)
						view.NotifyGridLayoutChanged = true;
				}
				else
				{
					throw new ArgumentException("Data source objects must inherit from ResultRowBase.");
				}
			}
		}

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEnumerable<String> DyeOrderDefinition
        {
            get
            {
                // Throws NullReferenceException when the main view is not a ResultGridView.
                return (MainView as ResultGridView).DyeOrderDefinition;
            }
 
            set
            {
				(MainView as ResultGridView).DyeOrderDefinition = value;
            }
        }

        /// <summary>
        /// Get or set WindowsProviderService.
        /// </summary>
        public IWindowsProviderService WindowsProviderService { get; set; }

        /// <summary>
        /// Get or set ShellExtensionService.
        /// </summary>
        public IShellExtensionService ShellExtensionService { get; set; }

        /// <summary>
        /// Get or set ShellInformationProviderService.
        /// </summary>
        public IShellInformationProviderService ShellInformationProviderService { get; set; }

	    /// <summary>
	    /// Gets or sets a value indicating whether excluding is enable.
	    /// </summary>
	    [DefaultValue(true)]
	    public bool EnableExcluding
	    {
	        get { return enableExcluding; }
            set 
            { 
                enableExcluding = value; 
            }
	    }

	    public bool IsBindingListDataSource(object dataSource)
	    {
	        Type dataSourceType = dataSource.GetType();

	        // True only for BindingList<T> where T derives from ResultRowBase; T equal to
	        // ResultRowBase itself fails IsSubclassOf and returns false. A null argument throws on
	        // GetType.
	        if (dataSourceType.IsGenericType && dataSourceType.GetGenericTypeDefinition() == typeof(BindingList<>)
	            && dataSourceType.GetGenericArguments().First().IsSubclassOf(typeof(ResultRowBase)))
	        {
	            return true;
	        }

	        return false;
	    }

        #region System.ComponentModel.Component Overrides

        /// <summary>
        ///  Releases the unmanaged resources used by the <see cref="ResultGridControl"/>
        ///     and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        ///     <c>true</c> to release both managed and unmanaged resources; 
        ///     <c>false</c> to release only unmanaged resources.
        ///  </param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #endregion System.ComponentModel.Component Overrides

        #region DevExpress.XtraGrid.GridControl Overrides

        /// <summary>
        /// Tears everything down when the main view is disposed: it unhooks selection handling and
        /// the event broker subscription, unbinds the data and disposes the menu and printing
        /// objects.
        /// </summary>
        private void GridView_Disposed(object sender, EventArgs e)
        {
            var dxView = base.MainView as GridView;

            if (dxView != null)
            {
                dxView.SelectionChanged -= GridView_SelectionChanged;
            }

            // unsubscribe events handlers
            UnsubscribeHandler();

            // Going through the DataSource setter is allowed here, since null is an accepted
            // source.
            DataSource = null;
            DataBindings.Clear();

            if (popupMenu != null)
            {
                popupMenu.Manager.Dispose();
                popupMenu.Dispose();
            }
            if (repositoryItemColorEdit != null)
            {
                repositoryItemColorEdit.Dispose();
            }
            if (colorEditItem != null)
            {
                colorEditItem.Dispose();
            }
            if (barManager != null)
            {
                barManager.Dispose();
            }
            if (printableComponentLink != null)
            {
                printableComponentLink.Dispose();
            }
            if (printingSystem != null)
            {
                printingSystem.Dispose();
            }

            analyticalViewsControllerBase = null;
        }

        private bool IsValidaDataSource(Object toCheck)
		{
            if (toCheck == null)
            {
                return true;
            }

		    if (toCheck is ResultRowBase[])
		    {
                return true;
		    }

            if (IsBindingListDataSource(toCheck))
            {
                return true;
            }

            return false;
		}

		/// <summary>
		/// A null value resets each selected row to its own DefaultColor; rows that are not
		/// ResultRowBase get Color.Empty.
		/// </summary>
		protected virtual void SetColorValueForAll(Color? value)
		{
		    IEnumerable<object> selectedRows = GetSelectedRows();

		    foreach (object row in selectedRows)
		    {
                if (value.HasValue)
                {
                    SetPropertyValue(row, ResultGridBase.ColorColumnField, value);
                }
                else
                {
                    SetPropertyValue(row, ResultGridBase.ColorColumnField, GetRowDefaultColor(row));
                }
		    }
		}

		private void SetExcludedValueForAll(Boolean value)
		{
			IEnumerable<object> selectedRows = GetSelectedRows();

			foreach (object row in selectedRows)
			{
                SetPropertyValue(row, ResultGridBase.ExcludedColumnField, value);
			}
		}

		/// <summary>
		/// The property is looked up by name on the runtime type; rows without it, and null rows,
		/// are skipped without error.
		/// </summary>
		private void SetPropertyValue(object item, string propertyName, object value)
		{
		    if (item != null)
		    {
		        Type itemType = item.GetType();

		        PropertyInfo propertyInfo = itemType.GetProperty(propertyName);

		        if (propertyInfo != null)
		        {
		            propertyInfo.SetValue(item, value, null);
                }
		    }
		}

		/// <summary>
		/// Unsubscribes the handler.
		/// </summary>
		private void UnsubscribeHandler()
		{
			if (analyticalViewsControllerBase != null)
			{
                analyticalViewsControllerBase.WorkItem.EventTopics["topic://SelectionChanged"].RemoveSubscription(this, "SelectSeriesRange");
			}
		}

        /// <summary>
        /// Updates all passed rows in the grid by the specified delegate method. 
        /// </summary>
        /// <typeparam name="T">The type of the parameter that will be passed to the update action when called.</typeparam>
        /// <param name="updateAction">An action to invoke with the target rows.</param>
        /// <param name="value">A value that will be passed to each rows when updating.</param>
        protected virtual void UpdateAllRows<T>(Action<T> updateAction, T value)
        {
            bool isBindingListDataSource = DataSource != null && IsBindingListDataSource(DataSource);

            // suspend the data source change notifications, this will avoid the expenssive update of rows when updating grid
            // this is due to a possible bug in binding list implementation
            if (isBindingListDataSource)
            {
                // RaiseListChangedEvents and ResetBindings are reached through reflection because
                // the closed BindingList<T> type is only known at run time. Notifications are off
                // during the update so each row change does not refresh the grid by itself.
                DataSource.GetType().GetProperty("RaiseListChangedEvents").SetValue(DataSource, false, null);
            }

            try
            {
                // call the delegate action to update rows
                updateAction(value);
            }
            finally
            {
                // resume the change notifications
                if (isBindingListDataSource)
                {
                    // Runs in finally so the list never stays silent after a failed update;
                    // ResetBindings then raises one reset so the grid and every binding reload
                    // once.
                    DataSource.GetType().GetProperty("RaiseListChangedEvents").SetValue(DataSource, true, null);

                    // do a complete reset on the list so grid and all bindings will be updated
                    // some extra time but no other work around for now
                    DataSource.GetType().GetMethod("ResetBindings").Invoke(DataSource, null);
                }
            }
        }

		/// <summary>
		/// Raises the <see cref="E:ContextMenuCreating"/> event.
		/// </summary>
		/// <param name="eventArgs">The event args.</param>
		private void OnContextMenuCreating(ContextMenuCreationEventArgs eventArgs)
		{
			if (ContextMenuCreating != null)
			{
				ContextMenuCreating(this, eventArgs);
			}
		}

		/// <summary>
		/// Raises the <see cref="E:ContextMenuShowing"/> event.
		/// </summary>
		/// <param name="eventArgs">The event args.</param>
		private void OnContextMenuShowing(ContextMenuShowingEventArgs eventArgs)
		{
			if (ContextMenuShowing != null)
			{
				ContextMenuShowing(this, eventArgs);
			}
		}

		/// <summary>
		/// Sets the context menu items enabled state.
		/// </summary>
		/// <param name="enabled">if set to <c>true</c> [enabled].</param>
		private void SetContextMenuItemsEnabledState(bool enabled)
		{
            // Requires the popup menu to exist; it is only called after CreatePopupMenu.
            foreach (BarItemLink link in popupMenu.ItemLinks)
            {
                link.Item.Enabled = enabled;
            }
		}

        /// <summary>
        /// Called when [end init].
        /// </summary>
        public override void EndInit()
        {
            // Handlers are attached before base.EndInit and only when the main view is a GridView.
            var dxView = base.MainView as GridView;

            if (dxView != null)
            {
                dxView.SelectionChanged += GridView_SelectionChanged;
                dxView.Disposed += GridView_Disposed;
                dxView.ShowGridMenu += GridViewShowGridMenu;
            }

            base.EndInit();
        }

        /// <summary>
        /// Create the default view for this control instance.
        /// </summary>
        /// <returns>The default view.</returns>
		protected override BaseView CreateDefaultView()
        {
            return this.CreateView("ResultGridView");
        }

        /// <summary>
        /// Called when [end init].
        /// </summary>
        protected override void OnEndInit()
        {
            base.OnEndInit();

            // resultGridView is set only once; when the main view is not a ResultGridView it stays
            // null, and row lookups and scrolling are then skipped.
            if (resultGridView == null)
            {
	            resultGridView = MainView as ResultGridView;
            }
        }

        /// <summary>
        /// Registers the available views core.
        /// </summary>
        /// <param name="collection">The collection.</param>
        protected override void RegisterAvailableViewsCore(InfoCollection collection)
        {
            if (collection != null)
            {
                base.RegisterAvailableViewsCore(collection);
                collection.Add(new ResultGridViewInfoRegistrator());
            }
        }

        #endregion DevExpress.XtraGrid.GridControl Overrides

		/// <summary>
		/// Built lazily on the first right click. Subscribers to ContextMenuCreating may add,
		/// remove or reorder links before they go into the bar manager and the menu.
		/// EnableExcluding is read only here, so changing it after the first right click has no
		/// effect.
		/// </summary>
		private void CreatePopupMenu()
		{
            barManager = new BarManager();
            popupMenu = new PopupMenu();
            repositoryItemColorEdit = new RepositoryItemCustomTextColorEdit();

			((System.ComponentModel.ISupportInitialize) (barManager)).BeginInit();
			popupMenu.BeginInit();
			((System.ComponentModel.ISupportInitialize) (repositoryItemColorEdit)).BeginInit();

			// repositoryItemColorEdit
			// 
			repositoryItemColorEdit.AutoHeight = false;
			repositoryItemColorEdit.Buttons.AddRange(new[]
			                                             {
			                                                 new EditorButton(ButtonPredefines.Combo)
			                                             });
			repositoryItemColorEdit.Name = "repositoryItemColorEdit";
			repositoryItemColorEdit.ShowWebColors = false;
			repositoryItemColorEdit.ShowSystemColors = false;
			repositoryItemColorEdit.ShowText = false;
			// 
			// barManager
			// 
			barManager.Form = FindForm();
			barManager.RepositoryItems.AddRange(new RepositoryItem[]
                                                    {
                                                        repositoryItemColorEdit
                                                    });


		    ContextMenuCreationEventArgs eventArgs = new ContextMenuCreationEventArgs();

		    // colorEditItem
            colorEditItem = new BarEditItem();
			colorEditItem.Caption = ResultGridBase.ColorCaption;
            colorEditItem.Edit = repositoryItemColorEdit;
            colorEditItem.Id = 0;
            colorEditItem.Name = "colorEditItem";
            colorEditItem.EditValueChanged += ColorEditItemEditValueChanged;

            // resetColorButtonItem
            BarButtonItem resetColorButtonItem = new BarButtonItem();
            resetColorButtonItem.Caption = ResultGridBase.ResetColorCaption;
            resetColorButtonItem.Id = 1;
            resetColorButtonItem.Name = "resetColorButtonItem";
            resetColorButtonItem.ItemClick += ResetColorButtonItemItemClick;

            eventArgs.ContextMenuLinks.Add(new LinkPersistInfo(colorEditItem));
            eventArgs.ContextMenuLinks.Add(new LinkPersistInfo(resetColorButtonItem));

            if (enableExcluding)
            {
                // includeButtonItem
                BarButtonItem includeButtonItem = new BarButtonItem();
                includeButtonItem.Caption = ResultGridBase.IncludeCaption;
                includeButtonItem.Id = 2;
                includeButtonItem.Name = "includeButtonItem";
                includeButtonItem.ItemClick += IncludeButtonItemItemClick;

                // excludeButtonItem
                BarButtonItem excludeButtonItem = new BarButtonItem();
                excludeButtonItem.Caption = ResultGridBase.ExcludeCaption;
                excludeButtonItem.Id = 3;
                excludeButtonItem.Name = "excludeButtonItem";
                excludeButtonItem.ItemClick += ExcludeButtonItemItemClick;

                eventArgs.ContextMenuLinks.Add(new LinkPersistInfo(includeButtonItem) { BeginGroup = true });
                eventArgs.ContextMenuLinks.Add(new LinkPersistInfo(excludeButtonItem));
            }

            // copyToClipBoardButtonItem
            BarButtonItem copyToClipBoardButtonItem = new BarButtonItem();
            copyToClipBoardButtonItem.Caption = ResultGridBase.CopyToClipboardCaption;
            copyToClipBoardButtonItem.Id = 4;
            copyToClipBoardButtonItem.Name = "copyToClipBoardButtonItem";

            // exportButtonItem
            BarButtonItem exportButtonItem = new BarButtonItem();
            exportButtonItem.Caption = ResultGridBase.ExportCaption;
            exportButtonItem.Id = 5;
            exportButtonItem.Name = "exportButtonItem";
            exportButtonItem.ItemClick += ExportButtonItemItemClick;

            copyToClipBoardButtonItem.ItemClick += CopyToClipBoardButtonItemItemClick;

            eventArgs.ContextMenuLinks.Add(new LinkPersistInfo(copyToClipBoardButtonItem) { BeginGroup = true });
            eventArgs.ContextMenuLinks.Add(new LinkPersistInfo(exportButtonItem) { BeginGroup = true });

            // call delegate method
            OnContextMenuCreating(eventArgs);

            // Every item in the final link list must be registered with the bar manager before the
            // menu can show it.
            barManager.Items.AddRange(eventArgs.ContextMenuLinks.Select(l => l.Item).ToArray());

            // popupMenu
            popupMenu.LinksPersistInfo.AddRange(eventArgs.ContextMenuLinks.ToArray());

            popupMenu.Manager = barManager;
            popupMenu.Name = "popupMenu";

            ((System.ComponentModel.ISupportInitialize) (barManager)).EndInit();
            popupMenu.EndInit();
            ((System.ComponentModel.ISupportInitialize) (repositoryItemColorEdit)).EndInit();
        }

        /// <summary>
        /// Initialises result grid header look and feel.
        /// </summary>
        /// <param name="gridControl">The grid control.</param>
        /// <param name="gridView">The grid view.</param>
        public static void InitializeLookAndFeel(GridControl gridControl, GridView gridView)
        {
            if (gridView != null)
            {
                gridView.Appearance.HeaderPanel.BackColor = Color.Red;
                gridView.Appearance.HeaderPanel.ForeColor = Color.White;
            }
        }

		#region Popup menu manipulation

		/// <summary>
		/// Handles the EditValueChanged event of the colorEditItem control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void ColorEditItemEditValueChanged(object sender, EventArgs e)
		{
		    // The flag is cleared while the menu preloads the editor with the current colour, so
		    // opening the menu does not recolour the selected rows.
		    if (setRowColor)
		    {
		        Color? color = colorEditItem.EditValue as Color?;

        		// A colour whose ARGB is zero is treated as no choice and leaves the rows
        		// unchanged; resetting to default colours goes through the reset button instead,
        		// which passes null.
        		if (color.HasValue && color.Value.ToArgb() != 0)
		        {
                    UpdateAllRows(SetColorValueForAll, color);
		        }
		    }
		}

		/// <summary>
		/// Handles the ItemClick event of the copyToClipBoardButtonItem control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
		private void CopyToClipBoardButtonItemItemClick(object sender, ItemClickEventArgs e)
		{
			MainView.CopyToClipboard();
		}

		/// <summary>
		/// Handles the ItemClick event of the excludedButtonItem control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
		private void ExcludeButtonItemItemClick(object sender, ItemClickEventArgs e)
		{
            UpdateAllRows(SetExcludedValueForAll, true);
		}

		/// <summary>
		/// Handles the ItemClick event of the exportButtonItem control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
		private void ExportButtonItemItemClick(object sender, ItemClickEventArgs e)
		{
		    if (WindowsProviderService != null && ShellExtensionService != null)
		    {
                // An empty file name, for example after the dialog is cancelled, exports nothing.
                var fileName = ShellExtensionService.ShowSaveFileDialog(BuildDefaultFileName(),Settings.Default.ExportGridToFileFilter);
			
			    if (!String.IsNullOrEmpty(fileName))
			    {
				    // The printable document must be rebuilt from the grid's current state before
				    // each export.
				    printableComponentLink.CreateDocument();

				    try
				    {
					    // Export failures are logged and shown to the user rather than passed to
					    // the caller.
					    printingSystem.ExportToCsv(fileName, csvExportOptions);
				    }
				    catch (Exception ex)
				    {
                        log.Error(String.Format(CultureInfo.CurrentCulture, "Error while exporting result grid to file \"{0}\".", fileName), ex);
					    WindowsProviderService.ShowDetailedErrorMessage(ex.Message, ResultGridBase.ExportErrorCaption);
				    }
			    }
		    }
            else
            {
                log.Error("The WindowsProviderService or ShellExtensionService was not initialized.");
            }
		}

		/// <summary>
		/// Handles the ShowGridMenu event of the resultGridContextMenu control for the resultGridView.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DevExpress.XtraGrid.Views.Grid.GridMenuEventArgs"/> instance containing the event data.</param>
		private void GridViewShowGridMenu(object sender, GridMenuEventArgs e)
		{
			if (popupMenu == null)
			{
				CreatePopupMenu();
			}

            GridView itemView = (GridView)sender;
            GridHitInfo hitInfo = itemView.CalcHitInfo(e.Point);

            // A right click on the empty area below the rows still shows the menu, but with every
            // item disabled and no row selected.
            bool isNegativeHandle = hitInfo.HitTest == GridHitTest.EmptyRow;

            // Clicks on headers, panels and other areas show no menu.
            if (isNegativeHandle || hitInfo.InRow || hitInfo.InRowCell)
            {
                // The grid control uses the Form.ActiveControl property to 
                // check whether the editor's container focused. 
                // Set focus manually.
                itemView.GridControl.Focus();

                if (!isNegativeHandle)
                {
                    // The row under the cursor is added to the selection so the menu acts on it
                    // too.
                    itemView.SelectRow(hitInfo.RowHandle);                      
                }

				SetContextMenuItemsEnabledState(!isNegativeHandle);

				OnContextMenuShowing(new ContextMenuShowingEventArgs(hitInfo));

				Color? currentColor = null;

                if (!isNegativeHandle)
                {
                    // The editor shows a colour only when every selected row has the same one;
                    // mixed colours or no colour leave it empty.
                    List<Color?> colors = GetSelectedRowsColors();

                    if (colors.Count > 0)
                    {
                        var sColors = from c in colors
                                     group c by c into g
                                     select g.Key;


                        if (sColors.Count() == 1)
                        {
                            currentColor = sColors.Single();
                        }
                        else
                        {
                            currentColor = null;
                        }
                    }
                }

				// Assigning EditValue raises EditValueChanged; with the flag off the handler skips
				// the update. The finally restores the flag even if the assignment throws,
				// otherwise every later colour choice would be ignored.
				setRowColor = false;

			    try
			    {
					colorEditItem.EditValue = currentColor;
			    }
			    finally
			    {
					setRowColor = true;
			    }

			    // The form may not exist when the menu is first built, so it is looked up again
			    // before each showing.
			    if (popupMenu.Manager.Form == null)
                {
                    popupMenu.Manager.Form = FindForm();
                }

                popupMenu.ShowPopup(PointToScreen(e.Point));
            }
		}

		/// <summary>
		/// Handles the ItemClick event of the includeButtonItem control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
		private void IncludeButtonItemItemClick(object sender, ItemClickEventArgs e)
		{
            UpdateAllRows(SetExcludedValueForAll, false);
		}

		/// <summary>
		/// Handles the ItemClick event of the resetColorButtonItem control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
		private void ResetColorButtonItemItemClick(object sender, ItemClickEventArgs e)
		{
            UpdateAllRows<Color?>(SetColorValueForAll, null);
		}

		#endregion

        /// <summary>
        /// Selects the series with specified identifiers.
        /// </summary>
        /// <param name="graphIds">The graph ids.</param>
        public void SelectSeries(IEnumerable<Guid> graphIds)
        {
            if (graphIds != null)
            {
                List<int> rowHandles = GetRowHandles(graphIds);

                SelectSeries(rowHandles);
            }
        }

        /// <summary>
        /// Selects the series with specified row handles.
        /// </summary>
        /// <param name="rowHandles">The row handles.</param>
        private void SelectSeries(List<int> rowHandles)
        {
            if (rowHandles != null)
            {
                // While this flag is false, GridView_SelectionChanged does nothing, so a selection
                // pushed in from the controller is not echoed back to it as a new user selection.
                userSelectionUpdate = false;

                GridView gridView = (GridView)MainView;

                gridView.BeginSelection();
                gridView.ClearSelection();

                ((GridView)MainView).OptionsSelection.EnableAppearanceFocusedRow = rowHandles.Count > 0;

                foreach (int rowHandle in rowHandles)
                {
                    gridView.SelectRow(rowHandle);
                }

                gridView.EndSelection();

                userSelectionUpdate = true;
            }
        }

        public void SelectSeriesRange(object sender, Telvimex.LC120.Infrastructure.Interface.EventArgs<Guid[]> e)
        {
            // Events this control raised itself are ignored, so the selection it published is not
            // applied to it a second time.
            if (sender != this && e != null)
            {
                List<int> rowHandles = GetRowHandles(e.Data);

                SelectSeries(rowHandles);
                
                if (resultGridView != null && rowHandles.Count > 0)
                {
                    // Scrolls so the first matching row, the smallest index, is at the top; with
                    // no match the scroll position is left as it is.
                    resultGridView.TopRowIndex = rowHandles.Min();
                }
            }
        }

        public void UpdateSelection()
        {
            if (AnalyticalViewsControllerBase != null)
            {
                SelectSeries(AnalyticalViewsControllerBase.SelectedGraphs);
            }
        }

		/// <summary>
		/// Gets the result row default color.
		/// </summary>
		/// <param name="row">The row.</param>
		/// <returns></returns>
        private Color GetRowDefaultColor(object row)
        {
            Color rowDefaultColor = Color.Empty;

		    ResultRowBase resultRow = row as ResultRowBase;

		    if (resultRow != null)
		    {
		        rowDefaultColor = resultRow.DefaultColor;
		    }

		    return rowDefaultColor;
        }

	    public IEnumerable<object> GetSelectedRows()
	    {
            var gridView = MainView as GridView;
            if (gridView != null && gridView.SelectedRowsCount > 0)
		    {
		        int[] selectedRows = gridView.GetSelectedRows();

                // Lazily evaluated: rows are read when the caller enumerates, not when this method
                // is called.
                return selectedRows.Select(i => gridView.GetRow(i));
            }

            return Enumerable.Empty<object>();
	    }

        private string BuildDefaultFileName()
        {
            String fileName = String.Empty;

            // set the default file name if possible
            if (ShellInformationProviderService != null)
            {
                String experimentName = ShellInformationProviderService.GetExperimentName(ShellInformationProviderService.ActiveExperimentId);
                string experimentNameWithoutExtension = Path.GetFileNameWithoutExtension(experimentName);

                // Gives "<experiment name without extension> - <Tag>"; it stays empty when the
                // service is missing.
                fileName = String.Format("{0} - {1}", experimentNameWithoutExtension, Tag);
            }
            else
            {
                log.Error("The ShellInformationProviderService was not initialized.");
            }

            return fileName;
        }

        /// <summary>
        /// Gets row handles from a list of result graph ids.
        /// </summary>
        /// <param name="graphIds">The graph ids.</param>
        /// <returns>
        /// List of row handles.
        /// </returns>
        private List<int> GetRowHandles(IEnumerable<Guid> graphIds)
        {
            // Row indices from 0 to RowCount - 1 are used as row handles. For example, with three
            // rows where rows 0 and 2 match, the result is [0, 2].
            var rowHandles = new List<int>();
            // The ids are copied into an array so that they are enumerated only once.
            var noduplicategraphIds = graphIds.ToArray();

            if (resultGridView != null)
            {
                // using rows count is wise as the row handle equals the row index (or equivalent) for most situations
                for (int i = 0; i < resultGridView.RowCount; i++)
                {
                    ResultRowBase resultRow = resultGridView.GetRow(i) as ResultRowBase;

                    if (resultRow != null && noduplicategraphIds.Contains(resultRow.GraphId))
                    {
                        rowHandles.Add(i);
                    }
                }
            }

            return rowHandles;
        }

		/// <summary>
		/// Gets the colors of the selected rows of the grid.
		/// </summary>
		/// <returns>List of the selected rows colors.</returns>
        private List<Color?> GetSelectedRowsColors()
        {
            IEnumerable<object> selectedRows = GetSelectedRows();

            List<Color?> selectedRowsColors = new List<Color?>();

            foreach (object selectedRow in selectedRows)
            {
                Type selectedRowType = selectedRow.GetType();

                PropertyInfo colorProperty = selectedRowType.GetProperty(ResultGridBase.ColorColumnField);

                if (colorProperty != null)
                {
                    object colorValue = colorProperty.GetValue(selectedRow, null);

                    // Only values of type Color are counted; rows without a Color value are left
                    // out of the list.
                    if (colorValue is Color)
                    {
                        selectedRowsColors.Add((Color)colorValue);
                    }
                }
            }

            return selectedRowsColors;
        }
        
		/// <summary>
		/// Handles the SelectionChanged event of the GridView control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DevExpress.Data.SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void GridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
			// The cast throws if the main view is not a ResultGridView.
			ResultGridView rgv = (ResultGridView)MainView;
            // Only a change made by the user while the grid has focus is published; programmatic
            // selection and the unselect pass in DataSource are filtered out here.
            if (rgv.HandleSelectionChanged && userSelectionUpdate && IsFocused)
            {
                int[] selectedRowHandles = ((GridView)MainView).GetSelectedRows();

                ((GridView)MainView).OptionsSelection.EnableAppearanceFocusedRow = selectedRowHandles.Length > 0;  
            
                var selectedResultIds = new List<Guid>();

                foreach (int selectedRowHandle in selectedRowHandles)
                {
                    ResultRowBase row = ((GridView)MainView).GetRow(selectedRowHandle) as ResultRowBase;

                    if (row != null)
                    {
                        selectedResultIds.Add(row.GraphId);
                    }
                }

                if (AnalyticalViewsControllerBase != null)
                {
                    AnalyticalViewsControllerBase.ChangeSelection(this, selectedResultIds.ToArray());   
                }

                if (SelectedGraphsChanged != null)
                {
                    SelectedGraphsChanged(this, new Telvimex.LC120.Infrastructure.Interface.EventArgs<Guid[]>(selectedResultIds.ToArray()));
                }
            }
        }
    }
}
