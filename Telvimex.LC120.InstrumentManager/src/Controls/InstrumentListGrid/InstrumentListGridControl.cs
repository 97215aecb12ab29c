using System;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

#pragma warning disable 1591

namespace Telvimex.LC120.InstrumentManager.Controls.InstrumentListGrid
{
    // InstrumentListGridControl
    public class InstrumentListGridControl : GridControl
    {
        #region Fields

        /// <summary>
        /// Designer grid view.
        /// </summary>
        private GridView gridView1;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentListGridControl"/> class.
        /// InstrumentListGridControl initialization
        /// </summary>
        public InstrumentListGridControl()
        {
        }

        #endregion

        #region overriden methods

        /// <summary>
        /// Signs the end of initialization.
        /// </summary>
        public override void EndInit()
        {
            // The handler is hooked before base.EndInit, while MainView is the view supplied at
            // design time; a main view that is not a GridView gets no handler.
            GridView view = this.MainView as GridView;
            if (view != null)
            {
                view.Disposed += GridView_Disposed;
            }

            base.EndInit();
        }

        /// <summary>
        /// Method to create default View
        /// </summary>
        protected override BaseView CreateDefaultView()
        {
            // The name must match the ViewName returned by InstrumentListGridView and the name
            // held by its registrator, or the default view cannot be created.
            return this.CreateView("InstrumentListGridView");
        }

        /// <summary>
        /// Registers custom view
        /// </summary>
        /// <param name="collection">InfoCollection</param>
        protected override void RegisterAvailableViewsCore(DevExpress.XtraGrid.Registrator.InfoCollection collection)
        {
            // With a null collection, neither the base views nor the custom registrator are
            // registered.
            if (collection != null)
            {
                base.RegisterAvailableViewsCore(collection);
                // This registrator is added after the base views, which makes the
                // "InstrumentListGridView" name known to CreateView.
                collection.Add(new InstrumentListGridViewInfoRegistrator());
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Handles the disposal of the main grid view.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">EventArgs instance</param>
        private void GridView_Disposed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Designer initialization of the grid.
        /// </summary>
        private void InitializeComponent()
        {
            this.gridView1 = new GridView();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this;
            this.gridView1.Name = "gridView1";
            // 
            // InstrumentListGridControl
            // 
            this.MainView = this.gridView1;
            this.ViewCollection.AddRange(new BaseView[] { this.gridView1 });
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
