/*
 * Lists the views that the Tm calling layout can show, picks the defaults for its four positions,
 * and builds each view on demand. CreateView maps a view Id to a smart part added to the WorkItem
 * and gives its presenter the shared controller; an unknown Id returns null. IsViewAvailable hides
 * the amplification view for raw-data experiments without amplification data, and hides the
 * calibrator view unless a setting enables it.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using DevExpress.XtraEditors;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Analysis.TmCalling.Properties;


namespace Telvimex.LC120.Analysis.TmCalling
{
    public class ViewFactory : ViewFactoryBase
    {
        /// <summary>
        /// Each Id must match a case label in CreateView and any value used in defaultViews; Title
        /// is the display text. Only the calibrator view is single-instance.
        /// </summary>
        private readonly ViewInfo[] views = {
            new ViewInfo { Title = "Amplification Curves", Id = "AmplificationCurves", IsSingleInstance = false },
            new ViewInfo { Title = "Melting Curves", Id = "MeltingCurvesView", IsSingleInstance = false },
            new ViewInfo { Title = "Melting Peaks", Id = "MeltingPeaksView", IsSingleInstance = false },
            new ViewInfo { Title = "Melting Peaks Calibrator", Id = "MeltingPeaksCalibratorView", IsSingleInstance = true },
            new ViewInfo { Title = "Heat Map", Id = "PlateViewView", IsSingleInstance = false },
            new ViewInfo { Title = "Result Table", Id = "ResultTableView", IsSingleInstance = false }
        };

        /// <summary>
        /// Each value must be an Id from views; the amplification and calibrator views are not
        /// placed by default.
        /// </summary>
        private readonly Dictionary<ViewPosition, string> defaultViews = new Dictionary<ViewPosition, string> ()
        {
            {ViewPosition.UpperLeft, "MeltingCurvesView"},
            {ViewPosition.UpperRight, "MeltingPeaksView"},
            {ViewPosition.LowerLeft, "PlateViewView"},
            {ViewPosition.LowerRight, "ResultTableView"}
        };

        public ViewFactory(WorkItem workItem, AnalyticalViewsControllerBase analyticalViewsControllerBase)
            : base(workItem, analyticalViewsControllerBase)
        {
        }

        protected override IEnumerable<ViewInfo> Views
        {
            get
            {
                return views;
            }
        }

        public override Dictionary<ViewPosition, string> DefaultViews
        {
            get
            {
                return defaultViews;
            }
        }

        public override UserControl CreateView(string id)
        {
            UserControl result;

            switch (id)
            {
                case "AmplificationCurves":
                    {
                        // AddNew builds the view through the WorkItem, so its CreateNew presenter
                        // exists before the controller is handed to it.
                        AmplificationFluorescenceCycleView localView = WorkItem.SmartParts.AddNew<AmplificationFluorescenceCycleView>();
                        localView.Presenter.AnalyticalViewsControllerBase = AnalyticalViewsControllerBase;
                        result = localView;
                        break;
                    }

                case "MeltingCurvesView":
                    {
                        MeltingFluorescenceTimeView localView = WorkItem.SmartParts.AddNew<MeltingFluorescenceTimeView>();
                        localView.Presenter.AnalyticalViewsControllerBase = AnalyticalViewsControllerBase;
                        result = localView;
                        break;
                    }

                case "MeltingPeaksView":
                    {
                        MeltingPeaksView localView = WorkItem.SmartParts.AddNew<MeltingPeaksView>();
                        localView.Presenter.AnalyticalViewsControllerBase = AnalyticalViewsControllerBase;
                        result = localView;
                        break;
                    }

                case "MeltingPeaksCalibratorView":
                    {
                        CalibratorPeaksView localView = WorkItem.SmartParts.AddNew<CalibratorPeaksView>();
                        localView.Presenter.AnalyticalViewsControllerBase = AnalyticalViewsControllerBase;
                        result = localView;
                        break;
                    }

                case "ResultTableView":
                    {
                        ResultTable localView = WorkItem.SmartParts.AddNew<ResultTable>();
                        localView.Presenter.AnalyticalViewsControllerBase = AnalyticalViewsControllerBase;
                        result = localView;
                        break;
                    }

                case "PlateViewView":
                    {
                        // The plate view receives no controller here.
                        result = WorkItem.SmartParts.AddNew<PlateView>();
                        break;
                    }

                default:
                    {
                        // Callers get null for an Id not listed above.
                        result = null;
                        break;
                    }
            }

            return result;
        }

        public override bool IsViewAvailable(ViewInfo viewInfo, DimExperiment experiment)
        {
            bool result = true;

            // Without raw data every view is available, including the calibrator view whatever the
            // setting says. With raw data but no amplification data, AmplificationCurves returns
            // false.
            if (experiment.HasRawData)
            {
                if (viewInfo.Id == "AmplificationCurves" && !experiment.HasAmplificationData)
                {
                    result = false;
                }
                else if (viewInfo.Id == "MeltingPeaksCalibratorView" && !Settings.Default.ShowMeltingPeakCalibratorView)
                {
                    result = false;
                }
            }

            return result;
        }
    }
}
