using System;
using System.Drawing;
using System.Globalization;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Analysis.Hrm.Properties;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;

namespace Telvimex.LC120.Analysis.Hrm
{
    /// <summary>
    /// Colours heat map wells by HRM sample group and supplies the group legend and tooltip text.
    /// </summary>
    public class HrmGroupProvider : IHeatMapDataProvider
    {
        private static readonly Color RemovedColor = Color.White;
        private const int DefaultLegendWidth = 145;
        private HeatMap heatMap;

        public string Name
        {
            get
            {
                // An empty name is returned for this provider.
                return string.Empty;
            }
        }

        ///<summary>
        ///Returns a default value of <see cref="DefaultLegendWidth"/> (145)
        ///</summary>
        public int LegendWidth
        {
            get
            {
                return DefaultLegendWidth;
            }
        }

        /// <summary>
        /// Gets the color for a given group.
        /// </summary>
        public Color GetColor(IHeatMapItem item)
        {
            // Every item is expected to be an HrmDataSource; any other item type makes the cast
            // throw.
            HrmDataSource dataSource = (HrmDataSource) item;

            // Use white for the removed samples
            if(dataSource.Removed)
            {
                // Removed samples are shown in white whatever group they belong to.
                return RemovedColor;
            }

            return HrmDataModel.GetGroupColor(dataSource.Group.GroupType);
        }

        #region IHeatMapDataProvider Members

        /// <summary>
        /// Gets the tooltip part showing the group name.
        /// </summary>
        public string GetToolTipPart(IHeatMapItem item)
        {
            // Fill the tooltip on the heat map
            HrmDataSource dataSource = (HrmDataSource) item;
            return string.Format(CultureInfo.CurrentCulture, Resources.HrmGroupToolTipFormat, dataSource.GroupName);
        }

        #endregion

        /// <summary>
        /// Sets a legend control on the provided heatMap
        /// </summary>
        public XtraUserControl CreateLegendControl()
        {
            // The legend is created here and stored on the owning view, because the view's
            // UpdateLegend needs it when the legend items are set.
            heatMap.Legend = new HeatMapLegendFixedValues();
            return heatMap.Legend;
        }

        public HrmGroupProvider(HeatMap heatMap)
        {
            if(heatMap == null)
            {
                throw new ArgumentNullException("heatMap");
            }
            this.heatMap = heatMap;
        }
    }
}
