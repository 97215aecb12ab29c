/*
 * Shows relative-quantification results as a plate heat map and turns that map into report images.
 * The constructor builds the heat map with four map types and docks it to fill the view. The
 * CAB-injected presenter fills the map in OnViewReady, which OnLoad calls before the base load.
 * Export switches the map's dye and map-type selectors and renders the control once per
 * combination. Maximize state and user settings pass straight through to the heat map.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Analysis.RelQuant.DataModel;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Reports.Interface;

namespace Telvimex.LC120.Analysis.RelQuant {
	[SmartPart]
	public class HeatMapView : XtraUserControl, IHeatMapView, IMaximizable, IUserSettingsSupport {
		/// <summary>
		/// Single child control; every view member delegates to it, so it is created in the
		/// constructor before anything else can use it.
		/// </summary>
		private HeatMap<RelQuantDataSource> heatMap;

		#region constructor

		public HeatMapView([ServiceDependency] IColorResolvers colorResolvers, [ServiceDependency] IShellExtensionService shellExtensionService) {
			InitializeComponent();
			heatMap = new HeatMap<RelQuantDataSource>(HeatMapType.TargetReplicates | HeatMapType.Ratio | HeatMapType.Efficiency | HeatMapType.MeltingPeakTemperature, colorResolvers, shellExtensionService);
			heatMap.Dock = DockStyle.Fill;
			Controls.Add(heatMap);
		}

		/// <summary>
		/// Enforces that the presenter's initializations are executed after the view has loaded
		/// </summary>
		protected override void OnLoad(EventArgs e) {
			// The presenter is only set when CAB builds the view; without one the map stays empty.
			if ( Presenter != null ) {
				Presenter.OnViewReady();
			}
			base.OnLoad( e );
		}
		#endregion

		#region IHeatMapView Members

		/// <summary>
		/// Returns four entries per dye, in the order Efficiency, MeltingPeakTemperature, Ratio,
		/// TargetReplicates; two dyes give eight images and no dyes give an empty list. The
		/// selectors are not restored afterwards, so the map is left on the last dye and
		/// TargetReplicates.
		/// </summary>
		public IEnumerable<HeatMapReportInfo> ExportHeatMapBitmaps(IEnumerable<string> dyes) {
			List<HeatMapReportInfo> exportedBitmaps = new List<HeatMapReportInfo>();
			foreach (string dye in dyes) {
				// The dye must be selected before the four renders so each image shows this dye.
				heatMap.DyeValueSelector.SelectedDye = dye;
				exportedBitmaps.Add(CreateHeatMapReportInfo(HeatMapType.Efficiency, dye));
				exportedBitmaps.Add(CreateHeatMapReportInfo(HeatMapType.MeltingPeakTemperature, dye));
				exportedBitmaps.Add(CreateHeatMapReportInfo(HeatMapType.Ratio, dye));
				exportedBitmaps.Add(CreateHeatMapReportInfo(HeatMapType.TargetReplicates, dye));
			}
			return exportedBitmaps;
		}

		private HeatMapReportInfo CreateHeatMapReportInfo(HeatMapType type, string dye) {
			// The bitmap has the control's full size, but drawing targets a rectangle 35 pixels
			// shorter; for a 400x300 control the map is drawn into (0,0,400,265) of a 400x300
			// bitmap.
			Rectangle bitmapSize = new Rectangle(0, 0, heatMap.Size.Width, heatMap.Size.Height - 35);
			Bitmap bitmap = new Bitmap(heatMap.Size.Width, heatMap.Size.Height);
			// The map type is switched on the live control, so the next draw shows this parameter.
			heatMap.DyeValueSelector.SelectedHeatMapType = type;
			heatMap.DrawToBitmap(bitmap, bitmapSize);

			var reportInfo = new HeatMapReportInfo {
				Dye = dye,
				Parameter = type.GetDescription(),
				HeatMapImage = bitmap
			};

			// Only the Ratio parameter label is upper-cased, using the invariant culture.
			if (type == HeatMapType.Ratio) {
				reportInfo.Parameter = reportInfo.Parameter.ToUpperInvariant();
			}

			return reportInfo;
		}


		public HeatMap<RelQuantDataSource> HeatMap {
			get { return heatMap; }
		}

		public void SetPlateSize(Size size) {
			heatMap.PlateSize = size;
		}

		#endregion

		#region IMaximizable Members

		public bool Maximized {
			get { return heatMap.IsMaximized; }
			set { heatMap.IsMaximized = value; }
		}

		#endregion

		#region IUserSettingsSupport Members

		public ViewUserSettingsBase GetUserSettings() {
			return heatMap.GetUserSettings();
		}

		public void InitializeFromUserSettings(ViewUserSettingsBase viewUserSettings) {
			// A settings object of another type becomes null through the cast.
			heatMap.InitializeFromUserSettings(viewUserSettings as HeatMapUserSettings);
		}

		#endregion

		#region IDisposable Implementation

		protected override void Dispose(bool disposing) {
			// The view owns its presenter, so disposing the view also disposes the presenter.
			if (disposing) {
				if (_presenter != null) {
					_presenter.Dispose();
				}

				if (components != null) {
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
			AutoScaleMode = AutoScaleMode.Font;
		}

		#endregion

		#region Presenter-Property

		/// <summary>
		/// Sets the presenter.
		/// </summary>
		/// <remarks>
		/// This property will be automatically initialized by CAB framework
		/// </remarks>
		[CreateNew()]
		public HeatMapViewPresenter Presenter {
			// A null value is ignored, so an existing presenter is kept; the back-reference lets
			// the presenter reach this view.
			set {
				if (value != null) {
					_presenter = value;
					_presenter.View = this;
				}
			}
			get { return _presenter; }
		}

		private HeatMapViewPresenter _presenter;

		private System.ComponentModel.IContainer components;

		#endregion
	}
}
