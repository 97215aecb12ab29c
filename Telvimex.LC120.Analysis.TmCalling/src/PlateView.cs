/*
 * Hosts a dye-value heat map of the analysis plate as a smart part, filling the whole control. The
 * CAB container injects a PlateViewPresenter, and OnLoad asks it to fill the heat map from the
 * shared model before load handlers run. Maximizing and user settings are passed straight to the
 * heat map. ExportHeatMapBitmaps reuses the same heat map to render one bitmap per requested dye
 * for reports.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Analysis.TmCalling.DataModel;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Reports.Interface;

namespace Telvimex.LC120.Analysis.TmCalling
{
    [SmartPart]
    public class PlateView : UserControl, IPlateView, IMaximizable, IUserSettingsSupport
    {
        /// <summary>
        /// Built in the constructor rather than in InitializeComponent, because it needs the
        /// injected services.
        /// </summary>
        private HeatMap<TmCallingDataSource> heatMap;

        public IColorResolvers ColorResolvers { get; set; }

        private PlateViewPresenter _presenter;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Both services come from CAB injection and are only handed on to the heat map.
        /// </summary>
        public PlateView([ServiceDependency] IColorResolvers colorResolvers,
                         [ServiceDependency] IShellExtensionService shellExtensionService)
        {
            InitializeComponent();

            heatMap = new HeatMap<TmCallingDataSource>(HeatMapType.DyeValue, colorResolvers, shellExtensionService);
            heatMap.Dock = DockStyle.Fill;
            heatMap.LookAndFeel.SkinName = "CUI 30";
            // The default look and feel is turned off so that the skin named on the line above
            // takes effect.
            heatMap.LookAndFeel.UseDefaultLookAndFeel = false;

            this.Controls.Add(heatMap);
        }

        protected override void OnLoad(EventArgs e)
        {
            // The presenter runs before base.OnLoad, so the heat map already has its plate size
            // and data when Load subscribers see it.
            if (_presenter != null)
            {
                _presenter.OnViewReady();
            }
            base.OnLoad(e);
        }

        /// <summary>
        /// Set by CAB with a new presenter; the setter also gives the presenter its back-reference
        /// to this view.
        /// </summary>
        [CreateNew]
        public PlateViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        public HeatMap<TmCallingDataSource> HeatMap
        {
            get
            {
                return heatMap;
            }

        }

        public void SetPlateSize(Size size)
        {
            heatMap.PlateSize = size;
        }


        /// <summary>
        /// Returns one entry per dye, in input order; an empty sequence returns an empty list. The
        /// caller owns each new Bitmap. The last exported dye stays selected in the heat map
        /// afterwards.
        /// </summary>
        public IEnumerable<HeatMapReportInfo> ExportHeatMapBitmaps(IEnumerable<string> dyes)
        {
            var reportInfos = new List<HeatMapReportInfo>();
            // The heat map is taken out of this control while it is switched between dyes and
            // drawn off-screen.
            this.Controls.Remove(heatMap);

            try
            {
                foreach (string dye in dyes)
                {
                    heatMap.DyeValueSelector.SelectedDye = dye;

                    var bitmap = new Bitmap(heatMap.Size.Width, heatMap.Size.Height);
                    // Drawing stops 35 pixels short of the bottom: for a 400 by 300 heat map the
                    // bitmap is 400 by 300, but only a 400 by 265 area of it is drawn, leaving the
                    // bottom 35 rows undrawn.
                    var rectangle = new Rectangle(
                                            0,
                                            0,
                                            heatMap.Size.Width,
                                            heatMap.Size.Height - 35
                                      );
                    heatMap.DrawToBitmap(bitmap, rectangle);
                    reportInfos.Add(new HeatMapReportInfo()
                    {
                        Dye = dye,
                        Parameter = heatMap.DyeValueSelector.SelectedHeatMapType.GetDescription(),
                        HeatMapImage = bitmap,
                    });
                }
            }
            finally
            {
                // Re-added in finally, so the heat map returns to the view even if selecting a dye
                // or drawing throws.
                this.Controls.Add(heatMap);
            }
            return reportInfos;
        }

        #region IMaximizable

        public bool Maximized
        {
            get
            {
                return heatMap.IsMaximized;
            }

            set
            {
                heatMap.IsMaximized = value;
            }
        }

        #endregion

        #region IUserSettingsSupport Members

        public ViewUserSettingsBase GetUserSettings()
        {
            return heatMap.GetUserSettings();
        }

        public void InitializeFromUserSettings(ViewUserSettingsBase viewUserSettings)
        {
            // The as cast passes null to the heat map when the settings are not
            // HeatMapUserSettings.
            heatMap.InitializeFromUserSettings(viewUserSettings as HeatMapUserSettings);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // The heat map stays in Controls, so the base Control.Dispose disposes it as a child;
            // only the presenter and the components container are disposed here.
            if (disposing)
            {
                if (_presenter != null)
                {
                    _presenter.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
