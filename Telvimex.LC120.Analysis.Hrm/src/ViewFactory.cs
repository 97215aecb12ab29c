/*
 * Supplies the HRM analysis views to the shared layout framework. The views array lists eight
 * views by Id and Title, and defaultViews assigns four of those Ids to the four viewport
 * positions. A caller first asks IsViewAvailable for a ViewInfo and the current experiment.
 * CreateView then builds the matching user control, registers it in the work item's smart parts
 * and hands its presenter the analytical views controller that the constructor passed to the base
 * class. The Id strings are the only link between these members, so every Id must be spelled the
 * same in all of them.
 */
namespace Telvimex.LC120.Analysis.Hrm
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Microsoft.Practices.CompositeUI;
    using Infrastructure.Common.Controls.LayoutView;
    using Infrastructure.Interface.BusinessEntities;
    using Infrastructure.Interface.DomainModel;
    using Properties;

    /// <summary>
    /// Holds no state beyond two fixed tables and the work item and controller kept by the base
    /// class.
    /// </summary>
    internal class ViewFactory : ViewFactoryBase
    {
        /// <summary>
        /// All available views.
        /// </summary>
        private readonly ViewInfo[] views = 
                        {
                                new ViewInfo 
                                            {
                                                // Every entry has IsSingleInstance set to false. The
                                                // Title is only display text, while CreateView and
                                                // defaultViews match on the Id. For example, the
                                                // view titled "Normalized Melting Peaks" is created
                                                // through the "ShiftedDerivatives" case. Adding a
                                                // view therefore needs an entry here and a matching
                                                // case in CreateView.
                                                Title = "Melting Curves",
                                                Id = "MeltingCurves",
                                                IsSingleInstance = false
                                            },
                                new ViewInfo 
                                            {
                                                Title = "Normalized Melting Curves",
                                                Id = "NormalizedMeltingCurves",
                                                IsSingleInstance = false
                                            },
                                new ViewInfo 
                                            {
                                                Title = "Normalized Melting Peaks",
                                                Id = "ShiftedDerivatives",
                                                IsSingleInstance = false
                                            },
                                new ViewInfo 
                                            {
                                                Title = "Difference Plot",
                                                Id = "DifferencePlot",
                                                IsSingleInstance = false
                                            },
                                new ViewInfo 
                                            {
                                                Title = "Result Table",
                                                Id = "ResultTable",
                                                IsSingleInstance = false
                                            },
                                 new ViewInfo 
                                            {
                                                Title = "Heat Map",
                                                Id = "HeatMap",
                                                IsSingleInstance = false
                                            },
                                new ViewInfo 
                                            {
                                                Title = "Amplification Curves",
                                                Id = "AmplificationCurves",
                                                IsSingleInstance = false
                                            },
                                new ViewInfo 
                                            {
                                                Title = "Melting Peaks",
                                                Id = "MeltingPeaks",
                                                IsSingleInstance = false
                                            },
                     };

        /// <summary>
        /// Default views for particular viewports.
        /// </summary>
        private readonly Dictionary<ViewPosition, string> defaultViews = 
                        new Dictionary<ViewPosition, string>
                                {
                                    { ViewPosition.TopLeft, "MeltingCurves" },
                                    { ViewPosition.TopRight, "NormalizedMeltingCurves" },
                                    { ViewPosition.BottomLeft, "ShiftedDerivatives" },
                                    { ViewPosition.BottomRight, "ResultTable" },
                                };

        /// <summary>
        /// The work item and controller go to the base class, and CreateView reads them back
        /// through WorkItem and AnalyticalViewsControllerBase.
        /// </summary>
        public ViewFactory(WorkItem workItem, AnalyticalViewsControllerBase analyticalViewsControllerBase)
            : base(workItem, analyticalViewsControllerBase)
        {
        }

        /// <summary>
        /// Gets all available views.
        /// </summary>
        protected override IEnumerable<ViewInfo> Views { get { return this.views; } }

        /// <summary>
        /// Gets default views for particular viewports.
        /// </summary>
        public override Dictionary<ViewPosition, string> DefaultViews { get { return this.defaultViews; } }

        /// <summary>
        /// Creates view with specified ID. View is added to collection of smart parts of the work item. 
        /// Should be called only in case IsViewAvailable returned true for viewInfo object with the same ID.
        /// </summary>
        /// <param name="id">The view ID</param>
        /// <returns>
        /// A user control if the view with given ID is known to the factory, otherwise null reference.
        /// </returns>
        public override UserControl CreateView(string id)
        {
            // Ids are compared as exact, case-sensitive strings. A null id matches no case and
            // falls through to the null return without throwing.
            switch (id)
            {
                case "MeltingCurves":
                    // AddNew creates the control and registers it in the work item's SmartParts in
                    // one step. The presenter is only reachable after that, so the controller is
                    // assigned next. The same two steps repeat in every case below.
                    MeltingFluorescence meltingFluorescence = this.WorkItem.SmartParts.AddNew<MeltingFluorescence>();
                    meltingFluorescence.Presenter.AnalyticalViewsControllerBase = this.AnalyticalViewsControllerBase;
                    return meltingFluorescence;

                case "NormalizedMeltingCurves":
                    NormalizedMeltingFluorescence normalizedMeltingFluorescence = this.WorkItem.SmartParts.AddNew<NormalizedMeltingFluorescence>();
                    normalizedMeltingFluorescence.Presenter.AnalyticalViewsControllerBase = this.AnalyticalViewsControllerBase;
                    return normalizedMeltingFluorescence;

                case "ShiftedDerivatives":
                    ShiftedDerivatives shiftedDerivatives = this.WorkItem.SmartParts.AddNew<ShiftedDerivatives>();
                    shiftedDerivatives.Presenter.AnalyticalViewsControllerBase = this.AnalyticalViewsControllerBase;
                    return shiftedDerivatives;

                case "ResultTable":
                    ResultTable resultTable = this.WorkItem.SmartParts.AddNew<ResultTable>();
                    resultTable.Presenter.AnalyticalViewsControllerBase = this.AnalyticalViewsControllerBase;
                    return resultTable;

                case "DifferencePlot":
                    DifferencePlot differencePlot = this.WorkItem.SmartParts.AddNew<DifferencePlot>();
                    differencePlot.Presenter.AnalyticalViewsControllerBase = this.AnalyticalViewsControllerBase;
                    return differencePlot;

                case "AmplificationCurves":
                    AmplificationFluorescence amplificationFluorescence = this.WorkItem.SmartParts.AddNew<AmplificationFluorescence>();
                    amplificationFluorescence.Presenter.AnalyticalViewsControllerBase = this.AnalyticalViewsControllerBase;
                    return amplificationFluorescence;
                
                case "MeltingPeaks":
                    MeltingPeaks meltingPeaks = this.WorkItem.SmartParts.AddNew<MeltingPeaks>();
                    meltingPeaks.Presenter.AnalyticalViewsControllerBase = this.AnalyticalViewsControllerBase;
                    return meltingPeaks;

                case "HeatMap":
                    HeatMap heatMap = this.WorkItem.SmartParts.AddNew<HeatMap>();
                    heatMap.Presenter.AnalyticalViewsControllerBase = this.AnalyticalViewsControllerBase;
                    return heatMap;
            }

            // Any id with no case, including one listed in the views array but missing here,
            // produces null instead of an exception.
            return null;
        }

        /// <summary>
        /// Determines whether view with given information is available in context of experiment.
        /// </summary>
        /// <param name="viewInfo">The view info.</param>
        /// <param name="experiment">The experiment.</param>
        /// <returns>
        ///   True if view is available in context of experiment, otherwise false.
        /// </returns>
        public override bool IsViewAvailable(ViewInfo viewInfo, DimExperiment experiment)
        {
            if (viewInfo == null)
            {
                throw new ArgumentNullException("viewInfo");
            }

            if (experiment == null)
            {
                throw new ArgumentNullException("experiment");
            }

            // The view starts as available, and each check below can only switch it off. Because
            // the checks are independent, their order does not change the result.
            bool isAvailable = true;

            // All three conditions must hold. An experiment with raw data but no amplification
            // data hides "AmplificationCurves". An experiment without raw data keeps the view
            // available even when HasAmplificationData is false.
            if (experiment.HasRawData && viewInfo.Id == "AmplificationCurves" && !experiment.HasAmplificationData)
            {
                isAvailable = false; 
            }

            // This check depends on the application setting CalibratorEnabled and not on the
            // experiment, so "MeltingPeaks" is hidden for every experiment while that setting is
            // false.
            if (viewInfo.Id == "MeltingPeaks")
            {
                if (!Settings.Default.CalibratorEnabled)
                {
                    isAvailable = false;
                }
            }

            // Every other Id, including unknown ones, is reported as available.
            return isAvailable;
        }
    }
}
