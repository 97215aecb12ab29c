namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation.Models
{
    /// <summary>
    /// Values of <see cref="Interface.Input.MeritMethod"/>. Each method is known under two names;
    /// both stand for the same value.
    /// </summary>
    public static class MeritMethods
    {
        /// <summary>
        /// Weighted sum of squared residuals.
        /// </summary>
        public const int SumOfSquaredResiduals = 0;

        public const int Least_Squares = SumOfSquaredResiduals;

        /// <summary>
        /// Cauchy maximum likelihood: residuals weigh logarithmically, so outliers count less.
        /// </summary>
        public const int MaximumLikelihood = 1;

        public const int Cauchy = MaximumLikelihood;
    }

    /// <summary>
    /// Values of <see cref="Interface.Input.CtMethod"/> named by the code; the other values 1 to
    /// 21 select the single methods registered in ModelBase.
    /// </summary>
    public static class CtCalculationMethods
    {
        /// <summary>
        /// No Ct is calculated.
        /// </summary>
        public const int None = 0;

        public const int MedianOfAll = 11;

        public const int RiiPgt = 12;

        public const int RiiSdm = 13;

        public const int PgtSdm = 14;

        public const int RiiPgtSdm = 15;
    }
}
