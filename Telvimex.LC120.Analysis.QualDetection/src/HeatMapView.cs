/*
 * Hosts one heat map of qualitative-detection plate data that fills the whole control, and passes
 * plate size, maximize state and saved user settings through to it. The object builder injects a
 * presenter through the Presenter property, and the setter links the presenter back to this view.
 * OnLoad then asks the presenter to fill the heat map, so the presenter must be set before the
 * control loads. Disposal releases the presenter together with the designer components.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Analysis.QualDetection.DataModel;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Analysis.QualDetection
{
   
   [SmartPart]
   public class HeatMapView :  DevExpress.XtraEditors.XtraUserControl,IHeatMapView,IMaximizable,IUserSettingsSupport
   {
      /// <summary>
      /// Created in the constructor rather than by the designer, so it exists before any presenter
      /// call reaches HeatMap or SetPlateSize.
      /// </summary>
      private HeatMap<Telvimex.LC120.Analysis.QualDetection.DataModel.QualDetectionDataSource> heatMap;
      private HeatMapViewPresenter _presenter;
      private IContainer components = null;

       public HeatMapView([ServiceDependency]IColorResolvers colorResolvers, [ServiceDependency]IShellExtensionService shellExtensionService)
            : base()
        {
        InitializeComponent();
        // The on-screen heat map offers four map types: AmpBase, AmpMelt, MeltBase and SNR. It has
        // no Cp type, unlike the report heat map built in QualDetectionViewPresenter.HtmlReport.
        this.heatMap = new HeatMap<QualDetectionDataSource>(HeatMapType.AmpBase | HeatMapType.AmpMelt | HeatMapType.MeltBase | HeatMapType.SNR, colorResolvers, shellExtensionService);
        this.heatMap.Dock = DockStyle.Fill;
        this.Controls.Add(this.heatMap);
        }

        protected override void OnLoad(EventArgs e)
      {
         // The presenter fills the heat map before base.OnLoad raises the Load event. If no
         // presenter was injected, this line throws.
         this._presenter.OnViewReady();
         base.OnLoad(e);
      }

      public IColorResolvers ColorResolvers{get;set;}

      public HeatMap<Telvimex.LC120.Analysis.QualDetection.DataModel.QualDetectionDataSource> HeatMap
      {
         get { return heatMap; }
      }

       public void SetPlateSize(Size size)
       {
           heatMap.PlateSize = size;
       }

      public bool Maximized
      {
         get
         {
            return this.heatMap.IsMaximized;
         }
         set
         {
            this.heatMap.IsMaximized = value;
         }
      }

      
      /// <summary>
      /// Get the settings user for persistence.
      /// </summary>
      /// <returns>A instance of settings view.</returns>
      public ViewUserSettingsBase GetUserSettings()
      {
         return this.heatMap.GetUserSettings();
      }
      
      /// <summary>
      /// Init the heatmap with saved settings from a previous session.
      /// </summary>
       /// <param name="viewUserSettings">Saved session.</param>
      public void InitializeFromUserSettings(ViewUserSettingsBase viewUserSettings)
      {
         // The 'as' cast turns a settings object of any type other than HeatMapUserSettings into
         // null before it reaches the heat map.
         this.heatMap.InitializeFromUserSettings(viewUserSettings as HeatMapUserSettings);
      }

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            if (_presenter != null)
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

      # region Component Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      }

      # endregion

      /// <summary>
      /// The object builder creates a new presenter when it builds this view. A null assignment is
      /// ignored, so the current presenter and its View link are kept.
      /// </summary>
      [CreateNew]
      public HeatMapViewPresenter Presenter
      {
         get { return this._presenter; }
         set
         {
            if (value != null)
            {
               this._presenter = value;
               this._presenter.View = this;
            }
         }
      }
   }
}
