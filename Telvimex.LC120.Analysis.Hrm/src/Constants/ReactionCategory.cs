namespace Telvimex.LC120.Analysis.Hrm.Constants
{
    /// <summary>
    /// Business keys of reaction categories the HRM analysis tells apart: the reactions of category
    /// 5 are left out of the analysis (as DataModelBuilder and HrmSetupService leave them out).
    /// </summary>
    internal enum ReactionCategory
    {
        SamplePreparation = 5
    }
}
