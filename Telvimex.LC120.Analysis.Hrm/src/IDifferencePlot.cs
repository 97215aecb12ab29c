/*
 * Contract for a chart view that takes model data and exports a Bitmap, and also raises
 * ReferenceCurveRequired so that its owner can hand reference points back through
 * SetReferenceCurve.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Telvimex.LC120.Analysis.Hrm.DataModel;
using Telvimex.LC120.Core;

using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Analysis.Hrm
{
    public interface IDifferencePlot
    {
        AnalyticalViewsControllerBase AnalyticalViewsControllerBase { get; set; }

        event EventHandler ReferenceCurveRequired;

        void SetChartData(HrmDataModel dataModel);

        void SetReferenceCurve(IEnumerable<DoublePoint> referencePoints);

        Bitmap CreateChartBitmap();
    }
}
