using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Analysis.Hrm.Properties;
using Telvimex.LC120.Infrastructure.Common;
using Telvimex.LC120.Infrastructure.Common.Controls;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Analysis.Hrm
{
    /// <summary>
    /// UserControl for displaying the HeatMap for the HRM analysis
    /// </summary>
    [SmartPart]
    public class HeatMap : UserControl, IHeatMap, IMaximizable, IUserSettingsSupport
    {
        /// <summary>
        /// Exported images always get this background, whatever the on-screen colour is.
        /// </summary>
        private static readonly Color ExportBackgroundColor = Color.White;

        private HeatMap<HrmDataSource> heatMapControl;
        private Dictionary<string, Color> legendItems;
        private IContainer components;

        ///<summary>
        /// Gets or sets the analytical views controller.
        ///</summary>
        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get { return heatMapControl.AnalyticalViewsControllerBase; }
            set { heatMapControl.AnalyticalViewsControllerBase = value; }
        }

        #region IHeatMap Members

        ///<summary>
        /// Gets or sets the legend control.
        ///</summary>
        public HeatMapLegendFixedValues Legend
        {
            get;
            set;
        }

        /// <summary>
        /// Sets a collection of items to be presented in a heat map legend.
        /// </summary>
        public IEnumerable<KeyValuePair<string, Color>> GroupLegendItems
        {
            get
            {
                return legendItems;
            }
            set
            {
                if(value != null)
                {
                    // The sequence is copied into a dictionary, so later changes to the caller's
                    // collection do not reach the legend. Duplicate keys make ToDictionary throw.
                    legendItems = value.ToDictionary(i => i.Key, i => i.Value);
                }
                else
                {
                    legendItems = null;
                }

                // The legend is refreshed on every assignment, including null. Legend must already
                // exist, or UpdateLegend throws.
                UpdateLegend();
            }
        }

        #endregion

        #region IMaximizable Members

        /// <summary>
        /// Gets or sets a value indicating whether the component is maximized.
        /// </summary>
        public bool Maximized
        {
            get { return heatMapControl.IsMaximized; }
            set { heatMapControl.IsMaximized = value; }
        }

        #endregion

        public HeatMap([ServiceDependency] IShellExtensionService shellExtensionService)
        {
            InitializeComponent();

            // Prepare HeatMap control
            var hrmGroupProvider = new HrmGroupProvider(this);
            // The group provider is handed this view so that the inner control's request for a
            // legend can store the created legend in Legend.
            heatMapControl = new HeatMap<HrmDataSource>(HeatMapType.RotatedCoordinates, null,
                shellExtensionService, hrmGroupProvider);
            heatMapControl.Dock = DockStyle.Fill;
            // The dye and type filter panels are hidden; wells are coloured only by sample group
            // here.
            heatMapControl.ShowDyeFilterPanel = false;
            heatMapControl.ShowTypeFilterPanel = false;

            Controls.Add(heatMapControl);
        }

        #region UserControl Members

        /// <summary>
        /// Called when the view has been loaded.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // The presenter is injected through the Presenter property and may be missing, so
            // OnViewReady runs only when one is set.
            if(_presenter != null)
            {
                _presenter.OnViewReady();
            }

            base.OnLoad(e);
        }

        #endregion

        public void SetData(HrmDataModel dataModel)
        {
            if(dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }

            // SetPlateDataSource is not given a null source; the model is rejected before any heat
            // map property is changed.
            if(dataModel.DataSource == null)
            {
                throw new ArgumentException("Data model data source cannot be null.", "dataModel");
            }

            // Create the items
            heatMapControl.PlateSize = dataModel.PlateSize;
            heatMapControl.DyeOrderDefinition = dataModel.DyeOrderDefinition;
            heatMapControl.SetPlateDataSource(dataModel.DataSource);
        }

        /// <summary>
        /// Pushes the current legendItems, possibly null, to the legend control. Throws if no
        /// legend control has been created yet.
        /// </summary>
        private void UpdateLegend()
        {
            if(Legend == null)
            {
                throw new InvalidOperationException("Legend has to be set.");
            }

            Legend.SetLegendItems(legendItems);
        }

        /// <summary>
        /// Copies the current heat map to a bitmap.
        /// </summary>
        /// <returns>A bitmap containing copy of the heat map.</returns>
        public Bitmap CreateHeatMapBitmap()
        {
            // The bitmap matches the control's current on-screen size; a control with zero width
            // or height makes the Bitmap constructor throw.
            Bitmap bmp = new Bitmap(heatMapControl.Size.Width, heatMapControl.Size.Height);
            Color oldColor = heatMapControl.BackColor;
            heatMapControl.BackColor = ExportBackgroundColor;

            // Quite an ugly way of copying the bitmap, but directly drawing the control to bitmap along with
            // custom background color is apparently impossible, any subcontrols derive their background color
            // from the host control
            Controls.Remove(heatMapControl);

            try
            {
                var rect = new Rectangle(0, 0, bmp.Width, bmp.Height);
                heatMapControl.DrawToBitmap(bmp, rect);
            }
            finally
            {
                Controls.Add(heatMapControl);
                heatMapControl.BackColor = oldColor;
            }

            return bmp;
        }

        #region IUserSettingsSupport Members

        /// <summary>
        /// Returns the user settings.
        /// </summary>
        public ViewUserSettingsBase GetUserSettings()
        {
            return heatMapControl.GetUserSettings();
        }

        /// <summary>
        /// Initializes the user settings.
        /// </summary>
        public void InitializeFromUserSettings(ViewUserSettingsBase viewUserSettings)
        {
            // Settings of any other type arrive as null through the 'as' cast.
            heatMapControl.InitializeFromUserSettings(viewUserSettings as HeatMapUserSettings);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if(_presenter != null)
                {
                    _presenter.Dispose();
                }
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer

        private void InitializeComponent()
        {
            components = new Container();
            AutoScaleMode = AutoScaleMode.Font;
        }

        #endregion

        /// <summary>
        /// Public presenter class.
        /// </summary>
        [CreateNew]
        public HeatMapPresenter Presenter
        {
            get { return _presenter; }
            // A null assignment is ignored, so an existing presenter is never cleared.
            set
            {
                if(value != null)
                {
                    _presenter = value;
                    _presenter.View = this;
                }
            }
        }

        private HeatMapPresenter _presenter;
    }
}
