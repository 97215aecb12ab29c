using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Telvimex.LC120.Analysis.Hrm.DataModel;

using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.Hrm
{
    /// <summary>
    /// chart => shows signals (y-axis) and temperature (x-axis) during melting phase of cycling
    /// </summary>
    public interface INormalizedMeltingFluorescence
    {
        /// <summary>
        /// Gives access to the controller that supplies selected graph IDs.
        /// </summary>
        AnalyticalViewsControllerBase AnalyticalViewsControllerBase { get; set; }


        /// <summary>
        /// Gets or sets the manual temperature shift percentage.
        /// </summary>
        /// <value>The manual temperature shift percentage.</value>
        double ManualShiftPercentage { get; set; }

        /// <summary>
        /// Shows/hides the manual temperature shift slider.
        /// </summary>
        /// <value>
        /// 	<c>true</c> to show the manual temperature shift slider; otherwise, <c>false</c>.
        /// </value>
        bool ManualShiftEditingEnabled { get; set; }


        /// <summary>
        /// Gets a value indicating whether a manual threshold setting is in progress.
        /// </summary>
        /// <value>
        /// <c>true</c> if a manual threshold setting is in progress; otherwise, <c>false</c>.
        /// </value>
        bool IsManualThresholdSettingInProgress { get; }

        /// <summary>
        /// Sets the chart data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="hrmSeriesType">The series type.</param>
        /// <param name="settings">The settings.</param>
        void SetChartData(BindingList<HrmDataSource> data, HrmSeriesType hrmSeriesType, HrmSettings settings);

        /// <summary>
        /// Sets the the dye order definition.
        /// </summary>
        /// <param name="dyeOrderDefinition">The dye order definition.</param>
        void SetDyeOrderDefinition(IEnumerable<string> dyeOrderDefinition);

        /// <summary>
        /// Fills the shift-type choices offered to the user.
        /// </summary>
        void SetShiftTypes(IEnumerable<ShiftTypeItem> temperatureShiftTypes);

        void SetSettings(HrmSettings settings);

        Bitmap CreateChartBitmap();
        /// <summary>
        /// Hides the manual shift slider regardless of ManualShiftEditingEnabled, which shows or
        /// hides it through a property.
        /// </summary>
        void HideManualShiftSlider();
    }
}
