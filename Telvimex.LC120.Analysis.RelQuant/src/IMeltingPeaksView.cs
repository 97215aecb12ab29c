using System.Drawing;
using Telvimex.LC120.Analysis.RelQuant.DataModel;
using Telvimex.LC120.Infrastructure.Common.Analysis.Views;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.RelQuant
{
    /// <summary>
    /// Describes the view on which the melting peaks has to be displayed.
    /// </summary>
    public interface IMeltingPeaksView
    {
        /// <summary>
        /// Gets or sets the analytical views controller base.
        /// </summary>
        /// <value>The analytical views controller base.</value>
        AnalyticalViewsControllerBase AnalyticalViewsControllerBase { set; get; }

        /// <summary>
        /// Shows or hides the melting peaks legend.
        /// </summary>
        bool LegendVisible { get; set; }
        /// <summary>
        /// Loads the melting peak curves from the given data model.
        /// </summary>
        void SetData(RelQuantDataModel dataModel);

        /// <summary>
        /// Renders the melting peaks chart into a bitmap.
        /// </summary>
        Bitmap CreateChartBitmap();
    }
}
