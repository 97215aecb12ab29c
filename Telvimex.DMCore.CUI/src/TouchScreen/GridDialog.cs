/*
 * A touch-screen dialog that shows any IList in a grid so the user can pick one row. Every
 * constructor chains to the three-argument one, which binds the list and may rename the columns.
 * It also turns off filtering, sorting and the grid's vertical scrollbar, so the side navigator
 * does the scrolling. On Load the requested start row is focused, and two grid events keep the
 * navigator's Value and MaxValue matched to the grid. The OK and Cancel buttons set the
 * DialogResult, and the caller then reads SelectedRow.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;

namespace Telvimex.DMCore.CUI.TouchScreen
{
	/// <summary>
	/// Dialog for selecting a row of a list shown in a grid.
	/// </summary>
	public class GridDialog : CUIBaseForm
	{
		/// <summary>
		/// Index into the bound list to focus when the form loads. -1 keeps the grid's default
		/// focus. It is applied in the Load handler, not here.
		/// </summary>
		int fSelectedItemIndex;
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private DevExpress.XtraEditors.SimpleButton btnOk;
		private DevExpress.XtraGrid.GridControl gridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView;
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// Scrolls the grid it is bound to in InitializeComponent, and is kept in step by the two
		/// gridView handlers.
		/// </summary>
		private GridNavigator gridNavigator;


		/// <param name="list">CollectionBase-list bound to gridcontrol.</param>
		public GridDialog(System.Collections.IList list)
			: this( list, -1)
		{
		}
		/// <summary>
		/// Passes null captions, so the columns keep their default captions. For example,
		/// GridDialog(list, 2) focuses the third item on load.
		/// </summary>
		public GridDialog(System.Collections.IList list, int selectedItemIndex)
			: this(list, selectedItemIndex, null)
		{
		}

		/// <param name="list">CollectionBase-list bound to gridcontrol.</param>
		/// <param name="columnCaption">Caption for columns of gridcontrol.</param>
		public GridDialog(System.Collections.IList list, string[] columnCaption)
			: this( list, -1, columnCaption)
		{
		}

		/// <param name="list">CollectionBase-list bound to gridcontrol.</param>
		/// <param name="columnCaption">Caption for columns of gridcontrol.</param>
		public GridDialog(System.Collections.IList list, int selectedItemIndex, string[] columnCaption)
		{
			InitializeComponent();

			fSelectedItemIndex = selectedItemIndex;
			// The list is bound before the caption check because the column count is read from the
			// view after binding.
			gridControl.DataSource = list;
			// Builds the view's columns from the bound list, so the caption count check compares
			// against the real columns.
			gridControl.ForceInitialize();
			// Captions are assigned by position, so the array needs exactly one entry per column.
			// A null array keeps the default captions.
			if ((columnCaption != null) &&
				(columnCaption.Length != ((GridView)gridControl.MainView).Columns.Count))
			{
				// For example, if the items yield three columns, captions of {"Name", "Code"}
				// throw here before any caption is set.
				throw new System.ArgumentException("Count of columnCaption does not match number of columns!");
			}
			if (columnCaption != null)
			{
				// Caption i goes to the column at position i in the view's Columns collection.
				for (int i = 0; i < columnCaption.Length; i++)
				{
					((GridView)gridControl.MainView).Columns[i].Caption = columnCaption[i];
				}
			}

			// options of gridControl
			((GridView)gridControl.MainView).OptionsCustomization.AllowFilter = false;
			((GridView)gridControl.MainView).VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
			((GridView)gridControl.MainView).OptionsView.ShowIndicator = false;
			((GridView)gridControl.MainView).OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
			((GridView)gridControl.MainView).FocusRectStyle = DrawFocusRectStyle.RowFocus;
			((GridView)gridControl.MainView).OptionsSelection.EnableAppearanceFocusedCell = false;
			((GridView)gridControl.MainView).OptionsCustomization.AllowSort = false;
		}

		private void GridDialog_Load(object sender, System.EventArgs e)
		{
			// Forces the grid to initialize now, so GetRowHandle can map the list index to a row
			// handle before the row is focused.
			gridControl.ForceInitialize();
			// A negative index, including the default -1, skips the focus step and leaves the
			// grid's own initial focus.
			if (fSelectedItemIndex >= 0)
			{
				GridView gv = gridControl.MainView as GridView;
				// GetRowHandle turns the position in the bound list into the handle that
				// FocusedRowHandle expects.
				if (gv != null)
					gv.FocusedRowHandle = gv.GetRowHandle(fSelectedItemIndex);
			}
		}

		/// <summary>
		/// Returns the bound list item of the focused row, not its index. Returns null when the
		/// main view is not a GridView.
		/// </summary>
		public object SelectedRow()
		{
			GridView grid = gridControl.MainView as GridView;
			if (grid != null)
			{
				// If the focused handle is not a data row, GetRow gives no list item.
				return grid.GetRow(grid.FocusedRowHandle);
			}
			return null;
		}

		private void gridView_RowCountChanged(object sender, EventArgs e)
		{
			// The navigator counts rows from zero: 12 rows give a maximum of 11, and an empty list
			// gives -1.
			gridNavigator.MaxValue = gridControl.MainView.RowCount - 1;
		}

		private void gridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			// Negative handles do not point at data rows. Only handles within 0..RowCount-1 are
			// copied to the navigator.
			if (e.FocusedRowHandle >= 0)
			{
				// The upper bound keeps the navigator Value below RowCount, inside the 0..MaxValue
				// range set on RowCountChanged.
				if (e.FocusedRowHandle < gridControl.MainView.RowCount)
				{
					// For example, focusing the fifth row gives handle 4, so the navigator shows
					// position 4.
					gridNavigator.Value = e.FocusedRowHandle;
				}
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The designer components are released only on an explicit Dispose, not when the
			// finalizer runs.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			CUIColorScheme cuiColorScheme1 = new CUIColorScheme();
			CUIColorScheme cuiColorScheme2 = new CUIColorScheme();
			CUIColorScheme cuiColorScheme3 = new CUIColorScheme();
			DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
			CUIColorScheme cuiColorScheme4 = new CUIColorScheme();
			CUIColorScheme cuiColorScheme5 = new CUIColorScheme();
			CUIColorScheme cuiColorScheme6 = new CUIColorScheme();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.btnOk = new DevExpress.XtraEditors.SimpleButton();
			this.gridControl = new DevExpress.XtraGrid.GridControl();
			this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.panel1 = new System.Windows.Forms.Panel();
			this.gridNavigator = new Telvimex.DMCore.CUI.TouchScreen.GridNavigator();
			((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnCancel.Appearance.Font = new System.Drawing.Font("Arial", 16F);
			this.btnCancel.Appearance.Options.UseFont = true;
			this.cuiStyleProvider.SetCUIColorScheme(this.btnCancel, cuiColorScheme1);
			this.cuiStyleProvider.SetCUIFont(this.btnCancel, "TabHeader");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(454, 397);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(132, 44);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			// 
			// btnOk
			// 
			this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnOk.Appearance.Font = new System.Drawing.Font("Arial", 16F);
			this.btnOk.Appearance.Options.UseFont = true;
			this.cuiStyleProvider.SetCUIColorScheme(this.btnOk, cuiColorScheme2);
			this.cuiStyleProvider.SetCUIFont(this.btnOk, "TabHeader");
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(316, 397);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(132, 44);
			this.btnOk.TabIndex = 3;
			this.btnOk.Text = "OK";
			// 
			// gridControl
			// 
			this.cuiStyleProvider.SetCUIColorScheme(this.gridControl, cuiColorScheme3);
			this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// gridControl.EmbeddedNavigator
			// 
			this.gridControl.EmbeddedNavigator.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.gridControl.EmbeddedNavigator.Appearance.Options.UseFont = true;
			this.gridControl.EmbeddedNavigator.Name = "";
			gridLevelNode1.RelationName = "Level1";
			this.gridControl.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
			this.gridControl.Location = new System.Drawing.Point(0, 0);
			this.gridControl.MainView = this.gridView;
			this.gridControl.Name = "gridControl";
			this.gridControl.Size = new System.Drawing.Size(514, 379);
			this.gridControl.TabIndex = 5;
			this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
			// 
			// gridView
			// 
			this.gridView.Appearance.ColumnFilterButton.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.gridView.Appearance.ColumnFilterButtonActive.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.gridView.Appearance.CustomizationFormHint.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.gridView.Appearance.DetailTip.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.gridView.Appearance.Empty.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.gridView.Appearance.EvenRow.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.gridView.Appearance.FilterCloseButton.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.gridView.Appearance.FilterPanel.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.gridView.Appearance.FixedLine.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.gridView.Appearance.FocusedCell.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.gridView.Appearance.FocusedRow.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.gridView.Appearance.FooterPanel.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.gridView.Appearance.GroupButton.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.gridView.Appearance.GroupFooter.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.gridView.Appearance.GroupPanel.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.gridView.Appearance.GroupRow.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.gridView.Appearance.HeaderPanel.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.gridView.Appearance.HideSelectionRow.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.gridView.Appearance.HorzLine.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.gridView.Appearance.OddRow.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.gridView.Appearance.Preview.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.gridView.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.gridView.Appearance.RowSeparator.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.gridView.Appearance.SelectedRow.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.gridView.Appearance.TopNewRow.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.gridView.Appearance.VertLine.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.gridView.AppearancePrint.EvenRow.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.gridView.AppearancePrint.FilterPanel.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.gridView.AppearancePrint.FooterPanel.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.gridView.AppearancePrint.GroupFooter.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.gridView.AppearancePrint.GroupRow.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.gridView.AppearancePrint.HeaderPanel.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.gridView.AppearancePrint.Lines.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.gridView.AppearancePrint.OddRow.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.gridView.AppearancePrint.Preview.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.gridView.AppearancePrint.Row.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.gridView.GridControl = this.gridControl;
			this.gridView.Name = "gridView";
			this.gridView.OptionsCustomization.AllowSort = false;
			this.gridView.OptionsView.RowAutoHeight = true;
			this.gridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
			this.gridView.OptionsView.ShowGroupPanel = false;
			this.gridView.OptionsView.ShowIndicator = false;
			this.gridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView_FocusedRowChanged);
			this.gridView.RowCountChanged += new System.EventHandler(this.gridView_RowCountChanged);
			// 
			// panel1
			// 
			this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.panel1.Controls.Add(this.gridControl);
			this.panel1.Controls.Add(this.gridNavigator);
			this.cuiStyleProvider.SetCUIColorScheme(this.panel1, cuiColorScheme4);
			this.panel1.Location = new System.Drawing.Point(12, 12);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(574, 379);
			this.panel1.TabIndex = 6;
			// 
			// gridNavigator
			// 
			this.gridNavigator.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(195)))), ((int)(((byte)(213)))), ((int)(((byte)(233)))));
			this.gridNavigator.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.gridNavigator.Appearance.Options.UseBackColor = true;
			this.gridNavigator.Appearance.Options.UseFont = true;
			this.gridNavigator.ButtonFilterVisible = false;
			this.gridNavigator.ButtonMoveUpDownVisible = true;
			this.gridNavigator.ButtonPageUpDownVisible = true;
			this.gridNavigator.ButtonToTopBottomVisible = false;
			this.cuiStyleProvider.SetCUIColorScheme(this.gridNavigator, cuiColorScheme5);
			this.gridNavigator.Dock = System.Windows.Forms.DockStyle.Right;
			this.gridNavigator.GridControl = this.gridControl;
			this.gridNavigator.Location = new System.Drawing.Point(514, 0);
			this.gridNavigator.MaxValue = 100;
			this.gridNavigator.Name = "gridNavigator";
			this.gridNavigator.ScrollBarBackColor = System.Drawing.Color.White;
			this.gridNavigator.ScrollBarThumbButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
			this.gridNavigator.ScrollBarVisible = true;
			this.gridNavigator.Size = new System.Drawing.Size(60, 379);
			this.gridNavigator.TabIndex = 6;
			this.gridNavigator.Value = 0;
			// 
			// GridDialog
			// 
			this.AcceptButton = this.btnOk;
			this.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(195)))), ((int)(((byte)(213)))), ((int)(((byte)(233)))));
			this.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.Appearance.Options.UseBackColor = true;
			this.Appearance.Options.UseFont = true;
			this.Appearance.Options.UseForeColor = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(598, 453);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			cuiColorScheme6.Config = "Control.ActiveTab";
			this.cuiStyleProvider.SetCUIColorScheme(this, cuiColorScheme6);
			this.Name = "GridDialog";
			this.Load += new System.EventHandler(this.GridDialog_Load);
			((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}


		#endregion
	}
}
