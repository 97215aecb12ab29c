/*
 * Shows raw data wells on a plate control and reports the user's plate selections as graph Ids.
 * The constructor builds the plate and subscribes to its drawing and selection events, and OnLoad
 * asks the presenter to fill it. Each well with a sample type is painted in that type's color with
 * a short white marker. A selection change becomes an array of graph Ids raised through
 * PlateSelectionChanged, unless HandlePlateSelectionChange is false. Switching that flag off lets
 * selections made in code go through without being reported.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Infrastructure.Common.Controls.Plate;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase;
using Telvimex.LC120.Infrastructure.Interface;

namespace Telvimex.LC120.RawData
{
    [SmartPart]
    public class PlateView : DevExpress.XtraEditors.XtraUserControl, IPlateView
    {
        #region fields

        /// <summary>
        /// Built in the constructor and exposed as Plate, so the presenter can set its data and
        /// select cells.
        /// </summary>
        private Plate<RawDataSource> plateView;
        private PlateViewPresenter _presenter;
        private System.ComponentModel.IContainer components;

        #endregion fields

        #region properties

        /// <summary>
        /// A null value is ignored. A non-null presenter is stored, and its View is pointed at this
        /// control.
        /// </summary>
        [CreateNew]
        public PlateViewPresenter Presenter
        {
            set
            {
                if (value != null)
                {
                    this._presenter = value;
                    this._presenter.View = this;
                }
            }
            get
            {
                return this._presenter;
            }
        }

        #endregion properties

        #region construction

        /// <summary>
        /// Initializes a new instance of the <see cref="PlateView"/> class.
        /// </summary>
        public PlateView()
        {
            this.InitializeComponent();
            this.plateView = new Plate<RawDataSource>();
            this.plateView.Dock = DockStyle.Fill;
            this.plateView.LookAndFeel.SkinName = "CUI 30";
            this.plateView.LookAndFeel.UseDefaultLookAndFeel = false;
            this.plateView.RowBackColor = Color.White;
            this.plateView.SquareCellsOnlyWhenAutoSized = false;
            // These handlers drive the custom well drawing and the selection reporting below.
            this.plateView.SelectionChanged += this.PlateView_SelectionChanged;
            this.plateView.CustomItemDraw += this.PlateView_CustomItemDraw;
            this.Controls.Add(this.plateView);
        }
        #endregion construction

        #region methods

        /// <summary>
        /// Raises the <see cref="E:Load"/> event.
        /// </summary>
        /// <param name="e">
        /// An <see cref="System.EventArgs"/> that contains the event data.
        /// </param>
        protected override void OnLoad(EventArgs e)
        {
            // The presenter fills the plate and attaches its selection handler before the base
            // raises Load, so a presenter must already be injected.
            this._presenter.OnViewReady();
            base.OnLoad(e);
        }

        /// <summary>
        /// Handles the CustomItemDraw event of the PlateView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Telvimex.LC120.Infrastructure.Common.Controls.Plate.CustomItemDrawEventArgs`1"/> instance containing the event data.</param>
        private void PlateView_CustomItemDraw(object sender, CustomItemDrawEventArgs<RawDataSource> e)
        {
            // Wells with no sample type key get no custom painting here.
            if (e.Item.SampleTypeKey != null)
            { 
                // Centres the marker both horizontally and vertically within the well bounds.
                var sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
                e.Graphics.FillRectangle(
                    new SolidBrush(e.Item.SampleTypeColor),
                    e.Bounds);

                // The key is compared with SampleTypes values cast to int. A key that matches none
                // of them keeps the color fill but gets no marker.
                switch (e.Item.SampleTypeKey)
                {
                    case (int)SampleTypes.Unknown:
                        e.Graphics.DrawString("U", e.Font, Brushes.White, e.Bounds, sf);
                        break;
                    case (int)SampleTypes.Standard:
                        e.Graphics.DrawString("S", e.Font, Brushes.White, e.Bounds, sf);
                        break;
                    case (int)SampleTypes.PositiveControl:
                        e.Graphics.DrawString("+", e.Font, Brushes.White, e.Bounds, sf);
                        break;
                    case (int)SampleTypes.NegativeControl:
                        e.Graphics.DrawString("-", e.Font, Brushes.White, e.Bounds, sf);
                        break;
                    case (int)SampleTypes.Undefined:
                        e.Graphics.DrawString("--", e.Font, Brushes.White, e.Bounds, sf);
                        break;
                }
            }
        }
       
        /// <summary>
        /// Raises nothing when there are no subscribers or when HandlePlateSelectionChange is
        /// false. A null WellContent still raises the event, with an empty array.
        /// </summary>
        private void PlateView_SelectionChanged(object sender, PlateSelectionEventArgs<RawDataSource> e)
        {
            if (this.PlateSelectionChanged != null && this.handlePlateSelectionChange)
            {
                var dataPoints = new List<Guid>();
                if (e.WellContent != null)
                {
                    foreach (var item in e.WellContent)
                    {
                        // Adds one Id per selected item, in the given order, and keeps duplicates.
                        dataPoints.Add(item.GraphId);
                    }
                }

                this.PlateSelectionChanged(
                                            this,
                                            new EventArgs<Guid[]>(dataPoints.ToArray()));
            }
        }
        #endregion methods

        #region IPlateView implementations

        /// <summary>
        /// Occurs when the plate selection has changed.
        /// </summary>
        public event EventHandler<EventArgs<Guid[]>> PlateSelectionChanged;

        /// <summary>
        /// The presenter sets this false around selections made in code, so the plate's resulting
        /// selection event is not reported as a user change.
        /// </summary>
        bool handlePlateSelectionChange = true;
        public bool HandlePlateSelectionChange
        {
            get { return this.handlePlateSelectionChange; }
            set { this.handlePlateSelectionChange = value; }
        }

        public Plate<RawDataSource> Plate
        {
            get
            {
                return this.plateView;
            }
        }

        /// <summary>
        /// Passes the size straight to the plate control.
        /// </summary>
        public void SetPlateSize(Size size)
        {
            this.plateView.PlateSize = size;
        }

        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion Component Designer generated code
        
        #region IDisposble

        /// <summary>
        /// On explicit disposal, disposes the presenter and the designer components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this._presenter != null)
                {
                    this._presenter.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion IDisposble
    }
}
