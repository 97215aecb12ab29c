using System.Collections.Generic;
using System.Drawing;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;

using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.Hrm
{
    /// <summary>
    /// Heat map view; being IMaximizable, it can be maximized in the layout.
    /// </summary>
    public interface IHeatMap : IMaximizable
    {
        AnalyticalViewsControllerBase AnalyticalViewsControllerBase { get; set; }

        /// <summary>
        /// Gets or sets the group colors.
        /// </summary>
        /// <value>The group colors.</value>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "By design.")]
        IEnumerable<KeyValuePair<string, Color>> GroupLegendItems { get; set; }

        /// <summary>
        /// Takes the whole model; the legend entries pair a group name with its color.
        /// </summary>
        void SetData(HrmDataModel dataModel);
        /// <summary>
        /// heat map as bitmap for export
        /// </summary>
        Bitmap CreateHeatMapBitmap();
    }
}
