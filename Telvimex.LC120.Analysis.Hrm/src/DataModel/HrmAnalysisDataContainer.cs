/*
 * An analysis data container over HrmDataSource items that also holds a calibrator flag and the
 * general and calculated schema objects as loaded.
 */
using Telvimex.LC120.Analysis.Hrm.DataModel.Schemas.HrmCalculated;
using Telvimex.LC120.Analysis.Hrm.DataModel.Schemas.HrmGeneral;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;

namespace Telvimex.LC120.Analysis.Hrm.DataModel
{
    public class HrmAnalysisDataContainer : AnalysisDataContainer<HrmDataSource>
    {
        public bool HasCalibrator { get; set; }
        public hrmDataModelGeneralType GeneralLoadedData { get; set; }
        public hrmDataModelCalculatedType CalculatedLoadedData { get; set; }
    }
}
