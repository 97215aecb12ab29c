namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation.Models
{
    /// <summary>
    /// This class provides attributes and methods for regression models that test the real time
    /// PCR signal F(x) against the cycle number x.
    /// </summary>
    /// <remarks>It is an abstract class and must be inherited.</remarks>
    public abstract class ModelBase
    {
        #region Constants, fields and properties

        /// <summary>The value 11 is a guess of  what should sufice for almost all reasonable models.</summary>
        public const int MaxNumberOfParameters = 11;

        private readonly System.Collections.Generic.Dictionary<long, CtCalculationMethod> ctCalculationMethods;

        private double[] storedParameters;
        private bool parametersWereAdjusted;
        private double lastMeritValue;
        private double lastSchwartzInformationCriterionValue;


        /// <summary>
        /// A numeric identifier of the model.
        /// </summary>
        public int Id { get; protected set; }

        /// <summary>
        /// The sum of squares of residuals (w = 1) or -2*log likelihood (w = 2).
        /// </summary>
        public double LastMeritValue
        {
            get { return lastMeritValue; }
            set { lastMeritValue = value; }
        }

        /// <summary>
        /// The Schwartz information criterion Nr*log(ssd/Nr)+Q*log(Nr).
        /// </summary>
        /// <remarks>Smaller values are preferable.</remarks>
        public double LastSchwartzInformationCriterionValue
        {
            get { return lastSchwartzInformationCriterionValue; }
            set { lastSchwartzInformationCriterionValue = value; }
        }

        /// <summary>
        /// Reference to the ModelList class.
        /// </summary>
        public ModelList ModelsContainer { get; set; }

        /// <summary>
        /// Reference to an Input_ object.
        /// </summary>
        public Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface.Input Input { get; protected set; }

        /// <summary>
        /// Reference to an Output_ object.
        /// </summary>
        public Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface.Output Output { get; internal set; }

        /// <summary>
        /// The current number of (nonlinear) model parameters.
        /// </summary>
        public int NumberOfParameters { get; protected set; }

        /// <summary>
        /// An array that holds the values of all (nonlinear) model parameters.
        /// </summary>
        public double[] Parameters { get; protected set; }

        /// <summary>
        /// A variable that indicates whether the model has already been initialized in the recent iteration.
        /// </summary>
        public bool Initialized { get; internal set; }

        /// <summary>
        /// An initial guess for the stepsize.
        /// </summary>
        public double InitialEstimatedStepSize { get; internal set; }

        /// <summary>
        /// The number of iterations used for the current regression.
        /// </summary>
        public int Iterations { get; internal set; }

        /// <summary>
        /// Indicates whether the current regression was a complete (including backward steps) or an incomplete (forward steps only) regression.
        /// </summary>
        public bool CompleteRegression { get; set; }

        /// <summary>
        /// Left location parameter; mid growth range.
        /// </summary>
        public double P5
        {
            get { return Parameters[5]; }
            set { Parameters[5] = value; }
        }

        /// <summary>
        /// Right location parameter; mid growth range.
        /// </summary>
        public double P7
        {
            get { return Parameters[7]; }
            set { Parameters[7] = value; }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="input">The Input_ of the calculation.</param>
        /// <param name="output">The Output_ of the calculation.</param>
        /// <param name="container">A reference to the ModelList instance that contains this model.</param>
        protected ModelBase(Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface.Input input, Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface.Output output, ModelList container)
        {
            this.parametersWereAdjusted = false;
            Initialized = false;
            if (container == null)
            {
                ModelsContainer = new ModelList(input, output);
            }
            else
            {
                ModelsContainer = container;
            }
            Input = input;
            Output = output;

            // Parameters is 1-based: slot 0 is never fitted or restored, slots 1 to 10 hold
            // p1..p10, and slot 11 (MaxNumberOfParameters) holds the step size P11, so the length
            // is MaxNumberOfParameters + 1.
            Parameters = new double[12];
            // Same size as Parameters so that Adjust, Initialize(list) and Rollback can copy slot
            // for slot.
            storedParameters = new double[12];

            NumberOfParameters = 0;
            // A model starts with no nonlinear parameters, except that a step or reverse-step
            // cycle adds one, which stands for the step size.
            if (input.GlobalParameters != null)
            {
                if (input.GlobalParameters.StepCycle != 0 || input.GlobalParameters.ReverseStepCycle != 0)
                    NumberOfParameters = 1;
            }
            LastMeritValue = 0.0;
            LastSchwartzInformationCriterionValue = 0.0;
            CompleteRegression = false;

            // This reads Input, so it must come after Input is assigned above; it returns 0 when X
            // or GlobalParameters is null.
            InitialEstimatedStepSize = EstimateStepSize();

            // prepare Ct Method delegates
            this.ctCalculationMethods = new System.Collections.Generic.Dictionary<long, CtCalculationMethod>();
            // The keys are the numeric values of CtCalculationMethods that CalculateCt casts to
            // long; a value with no entry here throws KeyNotFoundException there.
            this.ctCalculationMethods.Add(1, new CtCalculationMethod(CtMethodRelativeInterceptIncrease));
            this.ctCalculationMethods.Add(2, new CtCalculationMethod(CtMethodPartialGrowthThreshold));
            this.ctCalculationMethods.Add(3, new CtCalculationMethod(CtMethodRelativeExponentialIncrease));
            this.ctCalculationMethods.Add(4, new CtCalculationMethod(CtMethodPartialExponentialGrowth));
            this.ctCalculationMethods.Add(5, new CtCalculationMethod(CtMethodSecondDerivativeMaximum));
            this.ctCalculationMethods.Add(6, new CtCalculationMethod(CtMethodBaselineNoiseIncrease));
            this.ctCalculationMethods.Add(7, new CtCalculationMethod(CtMethodLogScaleGrowthThreshold));
            this.ctCalculationMethods.Add(8, new CtCalculationMethod(CtMethodCy0));
            this.ctCalculationMethods.Add(9, new CtCalculationMethod(CtMethodFractionalCycleNumber));
            this.ctCalculationMethods.Add(10, new CtCalculationMethod(CtMethodAdjustedFractionalCycleNumber));
            // Keys 1 to 10 must stay the single-method entries, because CtMedianOfAll calls
            // ctCalculationMethods[1..10] in a loop.
            this.ctCalculationMethods.Add(11, new CtCalculationMethod(CtMedianOfAll));
            this.ctCalculationMethods.Add(12, new CtCalculationMethod(CtRiiPgt));
            this.ctCalculationMethods.Add(13, new CtCalculationMethod(CtRiiSdm));
            this.ctCalculationMethods.Add(14, new CtCalculationMethod(CtPgtSdm));
            this.ctCalculationMethods.Add(15, new CtCalculationMethod(CtRiiPgtSdm));
            this.ctCalculationMethods.Add(16, new CtCalculationMethod(CtMethodTransitionMeasureRiiToPgt));
            this.ctCalculationMethods.Add(17, new CtCalculationMethod(CtMethodTransitionMeasurePgtToRii));
            this.ctCalculationMethods.Add(18, new CtCalculationMethod(CtMethodAdaptiveGrowthThreshold));
            this.ctCalculationMethods.Add(19, new CtCalculationMethod(CtMethodMixedInterceptGrowthThreshold));
            this.ctCalculationMethods.Add(20, new CtCalculationMethod(CtMethodTransitionMeasureIncreasingCt));
            this.ctCalculationMethods.Add(21, new CtCalculationMethod(CtMethodTransitionMeasureDecreasingCt));
        }

        #endregion Constructor

        #region Methods

        #region Virtual methods

        /// <summary>
        /// A function f(x) that depends on the model parameters.
        /// </summary>
        /// <param name="x">A cycle number value x.</param>
        /// <returns>The value f(x) of the model.</returns>
        public abstract double Value(double x);

        /// <summary>
        /// Step Corrected value at position x.
        /// </summary>
        /// <param name="x">The cycle number value x.</param>
        /// <returns>Step Corrected value at (x|parameters).</returns>
        /// <remarks>Only for step discontinuity models.</remarks>
        public abstract double StepCorrectedValue(double x);

        /// <summary>
        /// The derivatives df/dp_i of a function with respect to the model parameters.
        /// </summary>
        /// <param name="x">A cycle number value x.</param>
        /// <returns>An array with df/dp_i(x), i=1,...,Q.</returns>
        /// <remarks>
        /// The value Derivatives_[1] refers to the first parameter of the model which
        /// can be different from some element of Parameters_[].
        /// </remarks>
        public abstract double[] Derivatives(double x);

        /// <summary>
        /// The derivative df/dx at the given position x.
        /// </summary>
        /// <param name="x">A cycle number value x.</param>
        /// <returns>The first derivatives f'(x).</returns>
        /// <remarks>
        /// It differs from SimpleDerivativeX only in that some models incorporate components
        /// that are not intended to be differentiated versus x (for instance a baseline term). Though
        /// DerivativeX is currently used as a synonym of SimpleDerivativeX it has to be kept in mind
        /// that this situation may change with future additions to the model collection. However there is no technical
        /// reason - in fact it simplifies the calculation - to differentiate versus x instead of p1 and p2 for
        /// a model with a baseline term.
        /// </remarks>
        public abstract double DerivativeX(double x);

        /// <summary>
        /// The derivative df/dx of the first parameter portion at the given position x.
        /// </summary>
        /// <param name="x">A cycle number value x.</param>
        /// <returns>The first derivative f'(x) of the measurement signal function without the baseline.</returns>
        public abstract double SimpleDerivativeX(double x);

        /// <summary>
        /// The second derivative d^2f/dx^2 of a function f(x) with respect to the given position x.
        /// </summary>
        /// <param name="x">A cycle number value x.</param>
        /// <returns>The second derivative f''(x) at the given position.</returns>
        public abstract double SecondDerivativeX(double x);

        #endregion Virtual methods

        /// <summary>
        /// Calculates the maximal slope of the model within the data range
        /// </summary>
        /// <returns>The maximal slope of the model within the data range. Calculates the maximal slope of the model within the data range
        /// Positive return value for "ground zero available" (standard) case and negative value for "no ground zero" case.</returns>
        public virtual double MaximalSlope()
        {
            return SimpleDerivativeX(this.MaximalSlopeLocation());
        }

        /// <summary>
        /// Determines the location of the maximal slope of the model within the data range.
        /// <para>Implementation note: This routine is model independent and does only fit for sigmoidal models.</para>
        /// </summary>
        /// <returns>The location of the maximal slope based on parabolic search.</returns>
        public virtual double MaximalSlopeLocation()
        {
            // The start, step and scale for the parabolic search are weighted toward P7; for
            // example, with P5 = 20 and P7 = 24 the start is 23.
            double start = 0.25 * this.P5 + 0.75 * this.P7;
            double stepsize = 0.1 * this.P5 + 0.9 * this.P7;
            double scale = -0.1 * this.P5 + 1.1 * this.P7;
            double ctSDer = RootFinding.ParabolicSearch(
                start,
                stepsize,
                scale,
                15,
                SimpleDerivativeX,
                this.P5,
                this.P7);
            // The search result is clamped to the first and last cycle of the data, so a slope
            // peak outside the data is reported at the nearest end.
            Misc.Restrict(ref ctSDer, this.Input.X[0], this.Input.X[this.Input.NumberOfData - 1]);
            return ctSDer;
        }

        /// <summary>
        /// The maximal relative slope of the model within the data range.
        /// </summary>
        /// <returns>The maximal relative slope of the model within the data range.</returns>
        public virtual double MaximalRelativeSlope()
        {
            // This guards against dividing by a zero or tiny baseline; a negative P1 also gives 0
            // rather than a negative relative slope.
            if (this.P1 > 1.0e-6)
            {
                return this.MaximalSlope() / this.P1;
            }
            else
            {
                return 0.0;
            }
        }

        /// <summary>
        /// Determines the baseline normalized fluorescence increase (ground zero assumed) of the model.
        /// </summary>
        /// <returns>The baseline normalized absolute signal increase.</returns>
        public virtual double RelativeFluorescenceIncrease()
        {
            // one is the normalized start value of the idealized model
            return 1 + System.Math.Sign(this.P1) * this.P3;
        }

        /// <summary>
        /// Gets the standard error for a given Ct.
        /// </summary>
        /// <param name="x">The Ct value for which to get the value.</param>
        /// <returns>Standard error for given Ct.</returns>
        /// <remarks>Formulas adopted from the S-Curve method for real-time quantitative PCR data analysis
        /// and absolute quantification.</remarks>
        public virtual double StandardErrorX(double x)
        {
            // The result has the sign of the slope at x and becomes infinite where
            // SimpleDerivativeX(x) is 0.
            return 2.0 * this.Output.StandardErrorModelFit / this.SimpleDerivativeX(x);
        }

        /// <summary>
        /// Calculates the Schwartz information criterion of the regression.
        /// </summary>
        /// <remarks>
        /// Uses the value for the residual sum of square (weights = 1) or the
        /// -2*log likelihood (weights = 2) to exacute the calculation.
        /// </remarks>
        public virtual void CalculateSchwartzInformationCriterion()
        {
            // This gives NaN or -infinity when LastMeritValue is 0 or negative, for example before
            // CalculateMeritValue has run. Example: N = 40, merit = 4, Q = 5 gives 40*ln(0.1) +
            // 5*ln(40), about -73.7.
            this.LastSchwartzInformationCriterionValue = this.Input.NumberOfData * System.Math.Log(this.LastMeritValue / this.Input.NumberOfData)
                    + GetNumberOfParameters() * System.Math.Log(this.Input.NumberOfData);
        }

        /// <summary>
        /// Calculate the Ct value from the results of regression and CtMethod.
        /// </summary>
        public virtual void CalculateCt()
        {
            // CtCalculationMethods.None leaves Output.Ct1 and Output.Ct2 untouched.
            if (this.Input.CtMethod != CtCalculationMethods.None)
            {
                this.ctCalculationMethods[this.Input.CtMethod]();
            }
        }

        /// <summary>
        /// Calculates Ct value with method "Relative Intercept Increase".
        /// </summary>
        public virtual void CtMethodRelativeInterceptIncrease()
        {
            // The threshold functions below return the model minus the threshold, and
            // OptimumSearch looks for their zero over cycles 0 to 100, not just over the data
            // range.
            this.Output.Ct1 = RootFinding.OptimumSearch(this.CtRelativeInterceptIncreaseFunction, Constants.LowestValidCycleNumber, Constants.HighestValidCycleNumber);
        }

        /// <summary>
        /// Calculates Ct value with method "Partial Growth Threshold".
        /// </summary>
        public virtual void CtMethodPartialGrowthThreshold()
        {
            this.Output.Ct1 = RootFinding.OptimumSearch(this.CtPartialGrowthThresholdFunction, Constants.LowestValidCycleNumber, Constants.HighestValidCycleNumber);
        }

        /// <summary>
        /// Calculates Ct value with method "Relative Exponential Increase".
        /// </summary>
        public virtual void CtMethodRelativeExponentialIncrease()
        {
            this.Output.Ct1 = RootFinding.OptimumSearch(this.CtRelativeExponentialIncreaseFunction, Constants.LowestValidCycleNumber, Constants.HighestValidCycleNumber);
        }

        /// <summary>
        /// Calculates Ct value with method "Partial Exponential Growth".
        /// </summary>
        public virtual void CtMethodPartialExponentialGrowth()
        {
            this.Output.Ct1 = RootFinding.OptimumSearch(this.CtPartialExponentialGrowthFunction, Constants.LowestValidCycleNumber, Constants.HighestValidCycleNumber);
        }

        /// <summary>
        /// Calculates Ct value with method "Second Derivative Maximum".
        /// </summary>
        public virtual void CtMethodSecondDerivativeMaximum()
        {
            // ln(2 + sqrt 3) / P4 is the offset from P5 to the peak of the second derivative of a
            // single logistic term; the search is bracketed to plus or minus 2 cycles around that
            // point.
            double returnNear0 = this.P5 - System.Math.Log(2.0 + System.Math.Sqrt(3.0)) / this.P4;
            double stepsize = 0.1 * this.P5 + 0.9 * this.P7;
            double scale = 0.5 * this.P5 + 0.5 * this.P7;
            double derScale = -0.1 * this.P5 + 0.9 * this.P7;
            double ctSder = RootFinding.ParabolicSearch(
                stepsize,
                scale,
                derScale,
                15,
                this.SecondDerivativeX,
                returnNear0 - 2.0,
                returnNear0 + 2.0);
            // The result is clamped to the data range, as in MaximalSlopeLocation.
            Misc.Restrict(ref ctSder, this.Input.X[0], this.Input.X[this.Input.NumberOfData - 1]);

            this.Output.Ct1 = ctSder;
        }

        /// <summary>
        /// Calculates Ct value with method "Fit to Intercept with Fluorescence above Baseline Noise".
        /// </summary>
        public virtual void CtMethodBaselineNoiseIncrease()
        {
            this.Output.Ct1 = RootFinding.OptimumSearch(this.CtBaselineNoiseIncreaseFunction, Constants.LowestValidCycleNumber, Constants.HighestValidCycleNumber);
        }

        /// <summary>
        /// Calculates Ct value with method "Fit to Log-scale Growth Threshold".
        /// </summary>
        public virtual void CtMethodLogScaleGrowthThreshold()
        {
            this.Output.Ct1 = RootFinding.OptimumSearch(this.CtLogScaleGrowthThresholdFunction, Constants.LowestValidCycleNumber, Constants.HighestValidCycleNumber);
        }

        /// <summary>
        /// Calculates Ct value with method "Developing PCR Quantification Methods".
        /// </summary>
        public virtual void CtMethodCy0()
        {
            // Cy0 is where the tangent at the point of maximal slope crosses zero. For example,
            // sdm = 22, Value = 3 and DerivativeX = 0.5 give 22 - 3/0.5 = 16.
            double sdm = this.MaximalSlopeLocation();
            double modelAtSDM = this.Value(sdm);

            // calculate cy0
            this.Output.Ct1 = sdm - modelAtSDM / this.DerivativeX(sdm);
        }

        /// <summary>
        /// Calculates Ct value with method "Fractional Cycle Number".
        /// </summary>
        public virtual void CtMethodFractionalCycleNumber()
        {
            // This is a parabolic search over the relative derivative f'/f, bracketed by the data
            // range and seeded around P5.
            this.Output.Ct1 = RootFinding.ParabolicSearch(
                0.75 * this.P5,
                this.P5,
                1.1 * this.P5,
                1,
                this.CtFractionalCycleNumberFunction,
                this.Input.X[0],
                this.Input.X[this.Input.NumberOfData - 1]);
        }

        /// <summary>
        /// Calculates Ct value with method "Adjusted Fractional Cycle Number" (FDM).
        /// </summary>
        /// <remarks>
        /// It calls internally <see cref="CtMethodFractionalCycleNumber"/>
        /// </remarks>
        public virtual void CtMethodAdjustedFractionalCycleNumber()
        {
            this.CtMethodFractionalCycleNumber();
            // This subtracts log2 of the model value at the found cycle; for example, a value of 4
            // shifts Ct1 down by 2 cycles. A value of 0 or less gives infinity or NaN.
            this.Output.Ct1 -= System.Math.Log(this.Value(this.Output.Ct1)) / System.Math.Log(2.0);
        }

        /// <summary>
        /// Calculates Ct value with method "Takeoff".
        /// </summary>
        public virtual void CtMethodTransitionMeasureRiiToPgt()
        {
            this.Output.Ct1 = RootFinding.OptimumSearch(this.CtTransitionMeasureRiiToPgtFunction, Constants.LowestValidCycleNumber, Constants.HighestValidCycleNumber);
        }

        /// <summary>
        /// Calculates Ct value with method "Freefall".
        /// </summary>
        public virtual void CtMethodTransitionMeasurePgtToRii()
        {
            this.Output.Ct1 = RootFinding.OptimumSearch(this.CtTransitionMeasurePgtToRiiFunction, Constants.LowestValidCycleNumber, Constants.HighestValidCycleNumber);
        }

        /// <summary>
        /// Calculates Ct value with method "Transition Measure Increasing Ct" (experimental).
        /// </summary>
        public virtual void CtMethodTransitionMeasureIncreasingCt()
        {
            this.Output.Ct1 = RootFinding.OptimumSearch(this.CtTransitionMeasureIncreasingCtFunction, Constants.LowestValidCycleNumber, Constants.HighestValidCycleNumber);
        }

        /// <summary>
        /// Calculates Ct value with method "Transition Measure Decreasing Ct" (experimental).
        /// </summary>
        public virtual void CtMethodTransitionMeasureDecreasingCt()
        {
            this.Output.Ct1 = RootFinding.OptimumSearch(this.CtTransitionMeasureDecreasingCtFunction, Constants.LowestValidCycleNumber, Constants.HighestValidCycleNumber);
        }

        /// <summary>
        /// Calculates Ct value with method "Relative Fluorescence Level" (or "FLR" in previous implementations).
        /// </summary>
        public virtual void CtMethodAdaptiveGrowthThreshold()
        {
            this.Output.Ct1 = RootFinding.OptimumSearch(this.CtAdaptiveGrowthThresholdFunction, Constants.LowestValidCycleNumber, Constants.HighestValidCycleNumber);
        }

        /// <summary>
        /// Calculates Ct value with method "Mixed Intercept and Growth Thresholds".
        /// </summary>
        public virtual void CtMethodMixedInterceptGrowthThreshold()
        {
            this.Output.Ct1 = RootFinding.OptimumSearch(this.CtCtMixedInterceptGrowthThresholdFunction, Constants.LowestValidCycleNumber, Constants.HighestValidCycleNumber);
        }

        /// <summary>
        /// The model fluorescence increase function used for Ct calculation method Relative Intercept Increase.
        /// </summary>
        /// <param name="ct">The cycle number as input.</param>
        /// <returns>The model value for that cycle number minus the Ct threshold.</returns>
        /// <remarks>This function is an argument to the RootFinding.OptimumSearch function and will
        /// be evaluated within the Ct search algorithm.</remarks>
        protected virtual double CtRelativeInterceptIncreaseFunction(double ct)
        {
            // This is the double-sigmoid growth term P3/((1+e^-P4(x-P5))(1+e^-P6(x-P7))) without
            // the baseline. Misc.Exp is used here, while some sibling functions call
            // System.Math.Exp.
            return this.P3 / ((1.0 + Misc.Exp(-this.P4 * (ct - this.P5))) * (1.0 + Misc.Exp(-this.P6 * (ct - this.P7))))
                   - this.Input.CtThreshold;
        }

        /// <summary>
        /// Calculates the PGT model value at the Ct for a given threshold.
        /// </summary>
        /// <param name="ct">The cycle number as input.</param>
        /// <returns>The model value for that cycle number minus the Ct threshold.</returns>
        /// <remarks>This function is an argument to the RootFinding.OptimumSearch function and will
        /// be evaluated within the Ct search algorithm.</remarks>
        protected virtual double CtPartialGrowthThresholdFunction(double ct)
        {
            // This is the same growth term with P3 left out, so the threshold is a fraction of the
            // full growth (0 to 1) rather than an absolute increase.
            return 1.0 / ((1.0 + Misc.Exp(-this.P4 * (ct - this.P5))) * (1.0 + Misc.Exp(-this.P6 * (ct - this.P7))))
                   - this.Input.CtThreshold;
        }

        /// <summary>
        /// The model fluorescence at intercept exponential increase function used for Ct calculation by method Relative Exponential Increase.
        /// </summary>
        /// <param name="ct">The cycle number as input.</param>
        /// <returns>The model value of the Relative Exponential Increase model for that cycle number minus the Ct threshold.</returns>
        /// <remarks>This function is an argument to the RootFinding.OptimumSearch function and will
        /// be evaluated within the Ct search algorithm.</remarks>
        protected virtual double CtRelativeExponentialIncreaseFunction(double ct)
        {
            // The right sigmoid is replaced by the exponential e^{P6(x-P7)}, so the term keeps
            // growing past P7 instead of levelling off.
            return this.P3 * Misc.Exp(this.P6 * (ct - this.P7)) / (1.0 + System.Math.Exp(-this.P4 * (ct - this.P5))) - this.Input.CtThreshold;
        }

        /// <summary>
        /// Calculates the value of the PEG model at Ct for the given threshold.
        /// </summary>
        /// <param name="ct">The cycle number as input.</param>
        /// <returns>The model value for that cycle number minus the Ct threshold.</returns>
        /// <remarks>This function is an argument to the RootFinding.OptimumSearch function and will
        /// be evaluated within the Ct search algorithm.</remarks>
        protected virtual double CtPartialExponentialGrowthFunction(double ct)
        {
            return Misc.Exp(this.P6 * (ct - this.P7)) / (1.0 + Misc.Exp(-this.P4 * (ct - this.P5)))
                   - this.Input.CtThreshold;
        }

        /// <summary>
        /// The model fluorescence increase function used for Ct calculation method Fluorescence Above Noise (at intercept).
        /// </summary>
        /// <param name="ct">The cycle number as input.</param>
        /// <returns>The model value for that cycle number minus the Ct threshold.</returns>
        /// <remarks>This function is an argument to the RootFinding.OptimumSearch function and will
        /// be evaluated within the Ct search algorithm.</remarks>
        protected virtual double CtBaselineNoiseIncreaseFunction(double ct)
        {
            // The increase is expressed in units of the fit's standard error; a
            // StandardErrorModelFit of 0 gives infinity.
            return (this.P3 * System.Math.Abs(this.P1) / this.Output.StandardErrorModelFit / ((1.0 + Misc.Exp(-this.P4 * (ct - this.P5))) * (1.0 + Misc.Exp(-this.P6 * (ct - this.P7)))))
                   - this.Input.CtThreshold;
        }

        /// <summary>
        /// The model fluorescence increase for log-scale plots function used for Ct calculation method Log Scale Threshold.
        /// </summary>
        /// <param name="ct">The cycle number as input.</param>
        /// <returns>The model value for that cycle number minus the Ct threshold.</returns>
        /// <remarks>This function is an argument to the RootFinding.OptimumSearch function and will
        /// be evaluated within the Ct search algorithm.</remarks>
        protected virtual double CtLogScaleGrowthThresholdFunction(double ct)
        {
            // This is on a log scale normalised so that 0 means baseline and 1 means full plateau,
            // ln(1+growth)/ln(1+P3); it needs P3 > -1.
            return System.Math.Log(
                1 + this.P3 / (1.0 + System.Math.Exp(-this.P4 * (ct - this.P5))) / (1.0 + System.Math.Exp(-this.P6 * (ct - this.P7)))) / System.Math.Log(1 + this.P3)
                   - this.Input.CtThreshold;
        }

        /// <summary>
        /// The fractional cycle number model value at ct.
        /// </summary>
        /// <param name="ct">The cycle number as input.</param>
        /// <returns>The model value for that cycle number minus the Ct threshold.</returns>
        /// <remarks>This function is an argument to the RootFinding.OptimumSearch function and will
        /// be evaluated within the Ct search algorithm.</remarks>
        protected virtual double CtFractionalCycleNumberFunction(double ct)
        {
            // This is the relative slope f'(x)/f(x), which is undefined where Value(ct) is 0.
            return this.SimpleDerivativeX(ct) / this.Value(ct);
        }

        /// <summary>
        /// The takeoff model fluorescence increase function used for Ct calculation method Fluorescence Development.
        /// </summary>
        /// <param name="ct">The cycle number as input.</param>
        /// <returns>The model value for that cycle number minus the Ct threshold.</returns>
        /// <remarks>This function is an argument to the RootFinding.OptimumSearch function and will
        /// be evaluated within the Ct search algorithm.</remarks>
        protected virtual double CtTransitionMeasureRiiToPgtFunction(double ct)
        {
            double weight1 = this.Input.CtThreshold;
            double weight2 = this.Input.CtThreshold2;
            int numCycles = this.Input.NumberOfData;
            // The threshold moves linearly across the run, from CtThreshold at cycle 0 to
            // CtThreshold2*P3 at the last cycle. For example, with 40 cycles and ct = 10, it is
            // 0.75*w1 + 0.25*w2*P3.
            double thr = (1.0 - ct / numCycles) * weight1 + (ct / numCycles) * weight2 * this.P3;
            double mod = this.P3 / ((1.0 + System.Math.Exp(-this.P4 * (ct - this.P5))) * (1.0 + System.Math.Exp(-this.P6 * (ct - this.P7))));
            return mod - thr;
        }

        /// <summary>
        /// The freefall model fluorescence increase function used for Ct calculation method Fluorescence Diminuition.
        /// </summary>
        /// <param name="ct">The cycle number as input.</param>
        /// <returns>The model value for that cycle number minus the Ct threshold.</returns>
        /// <remarks>This function is an argument to the RootFinding.OptimumSearch function and will
        /// be evaluated within the Ct search algorithm.</remarks>
        protected virtual double CtTransitionMeasurePgtToRiiFunction(double ct)
        {
            double weight1 = this.Input.CtThreshold;
            double weight2 = this.Input.CtThreshold2;
            int numCycles = this.Input.NumberOfData;
            // This is the mirror of the Rii-to-Pgt blend: CtThreshold2*P3 at cycle 0 down to
            // CtThreshold at the last cycle.
            double thr = (ct / numCycles) * weight1 + (1.0 - ct / numCycles) * weight2 * this.P3;
            double mod = this.P3 / ((1.0 + System.Math.Exp(-this.P4 * (ct - this.P5))) * (1.0 + System.Math.Exp(-this.P6 * (ct - this.P7))));
            return mod - thr;
        }

        /// <summary>
        /// The experimental model fluorescence increase function used for Ct calculation method Fluorescence Development with increasing Ct threshold in later cycles.
        /// </summary>
        /// <param name="ct">The cycle number as input.</param>
        /// <returns>The model value for that cycle number minus the Ct threshold.</returns>
        /// <remarks>This function is an argument to the RootFinding.OptimumSearch function and will
        /// be evaluated within the Ct search algorithm.</remarks>
        protected virtual double CtTransitionMeasureIncreasingCtFunction(double ct)
        {
            double weight1 = this.Input.CtThreshold;
            double weight2 = this.Input.CtThreshold2;
            int numCycles = this.Input.NumberOfData;
            // Both weights grow with ct/numCycles, so the threshold is 0 at cycle 0 and rises to
            // w1 + w2*P3 at the last cycle.
            double thr = (ct / numCycles) * weight1 + (ct / numCycles) * weight2 * this.P3;
            double mod = this.P3 / ((1.0 + System.Math.Exp(-this.P4 * (ct - this.P5))) * (1.0 + System.Math.Exp(-this.P6 * (ct - this.P7))));
            return mod - thr;
        }

        /// <summary>
        /// The experimental model fluorescence increase function used for Ct calculation method Fluorescence Diminution.
        /// </summary>
        /// <param name="ct">The cycle number as input.</param>
        /// <returns>The model value for that cycle number minus the Ct threshold.</returns>
        /// <remarks>This function is an argument to the RootFinding.OptimumSearch function and will
        /// be evaluated within the Ct search algorithm.</remarks>
        protected virtual double CtTransitionMeasureDecreasingCtFunction(double ct)
        {
            double weight1 = this.Input.CtThreshold;
            double weight2 = this.Input.CtThreshold2;
            int numCycles = this.Input.NumberOfData;
            // Both weights shrink with ct/numCycles, so the threshold starts at w1 + w2*P3 and
            // falls to 0 at the last cycle.
            double thr = (1.0 - ct / numCycles) * weight1 + (1.0 - ct / numCycles) * weight2 * this.P3;
            double mod = this.P3 / ((1.0 + System.Math.Exp(-this.P4 * (ct - this.P5))) * (1.0 + System.Math.Exp(-this.P6 * (ct - this.P7))));
            return mod - thr;
        }

        /// <summary>
        /// The model fluorescence increase function used for Ct calculation method FLR (fixed level of relative fluorescence).
        /// </summary>
        /// <param name="ct">The cycle number as input.</param>
        /// <returns>The model value for that cycle number minus the Ct threshold.</returns>
        /// <remarks>This function is an argument to the RootFinding.OptimumSearch function and will
        /// be evaluated within the Ct search algorithm.</remarks>
        protected virtual double CtAdaptiveGrowthThresholdFunction(double ct)
        {
            // The fractional growth is compared against CtThreshold scaled by P3, so the effective
            // level depends on the fitted amplitude.
            return 1.0 / ((1.0 + System.Math.Exp(-this.P4 * (ct - this.P5))) * (1.0 + System.Math.Exp(-this.P6 * (ct - this.P7))))
                   - this.P3 * this.Input.CtThreshold;
        }

        /// <summary>
        /// The model fluorescence increase function used for Ct calculation method Mixed Intercept and Growth Thresholds.
        /// </summary>
        /// <param name="ct">The cycle number as input.</param>
        /// <returns>The model value for that cycle number minus the Ct threshold.</returns>
        /// <remarks>This function is an argument to the RootFinding.OptimumSearch function and will
        /// be evaluated within the Ct search algorithm.</remarks>
        protected virtual double CtCtMixedInterceptGrowthThresholdFunction(double ct)
        {
            // The absolute increase is compared against CtThreshold*(1 + tau*P3). With tau = 0
            // this is Relative Intercept Increase, and a large tau moves it toward growth relative
            // to P3.
            return this.P3 / ((1.0 + System.Math.Exp(-this.P4 * (ct - this.P5))) * (1.0 + System.Math.Exp(-this.P6 * (ct - this.P7)))) - this.Input.CtThreshold * (1.0 + this.Input.InterceptGrowthMixTau * this.P3);
        }

        /// <summary>
        /// A call of different Ct methods and a calculation of median values for the thresholds 0.1, 0.05, and $0.2 bot not 0.02. As a side effect, the last value of Ct/Ct2 is demonstrable but not well defined. This is a demo version. <see cref="CtCalculationMethods.MedianOfAll"/>
        /// </summary>
        protected void CtMedianOfAll()
        {
            // The caller's CtThreshold is overwritten for each sub-method and put back at the end;
            // an exception in between leaves it changed.
            double dummy = this.Input.CtThreshold;
            // There is one threshold per method key 1 to 10, in key order. A 0.0 entry matters
            // only to methods that read CtThreshold.
            double[] threshold = new double[] { 0.1, 0.05, 0.2, 0.1, 0.0, 10.0, 0.5, 0.0, 0.0, 0.0 };
            System.Collections.Generic.List<double> ct1 = new System.Collections.Generic.List<double>();
            System.Collections.Generic.List<double> ct2 = new System.Collections.Generic.List<double>();
            for (int i = 1; i <= 10; i++)
            {
                this.Input.CtThreshold = threshold[i - 1];
                this.ctCalculationMethods[i]();
                ct1.Add(this.Output.Ct1);
                ct2.Add(this.Output.Ct2);
            }

            ct1.Sort();
            ct2.Sort();
            // The median of ten sorted values is the mean of the 5th and 6th (indices 4 and 5). A
            // NaN from any method upsets the order that Sort produces.
            this.Output.Ct1 = (ct1[4] + ct1[5]) / 2.0;
            this.Output.Ct2 = (ct2[4] + ct2[5]) / 2.0;
            // This restores the caller's threshold so that later calls see the value that was set
            // before.
            this.Input.CtThreshold = dummy;
        }

        /// <summary>
        /// The mean Ct value of RII and PGT, each with appropriate threshold values. <see cref="CtCalculationMethods.RiiPgt"/>
        /// </summary>
        protected void CtRiiPgt()
        {
            double dummy = this.Input.CtThreshold;
            double weight1 = this.Input.CtThreshold;
            double weight2 = this.Input.CtThreshold2;

            this.Input.CtThreshold = weight1;
            this.CtMethodRelativeInterceptIncrease();
            double ct1 = this.Output.Ct1;
            double ct2 = this.Output.Ct2;

            this.Input.CtThreshold = weight2;
            this.CtMethodPartialGrowthThreshold();
            double ct3 = this.Output.Ct1;
            double ct4 = this.Output.Ct2;

            // NaN as the third argument tells MeanCt to average only the two results.
            this.Output.Ct1 = Misc.MeanCt(ct1, ct3, System.Double.NaN);
            this.Output.Ct2 = Misc.MeanCt(ct2, ct4, System.Double.NaN);

            this.Input.CtThreshold = dummy;
        }

        /// <summary>
        /// The mean Ct value of RII and SDM, each with adjusted threshold values.  <see cref="CtCalculationMethods.RiiSdm"/>
        /// </summary>
        protected void CtRiiSdm()
        {
            double dummy = this.Input.CtThreshold;

            // This uses the caller's CtThreshold as it stands; the SDM step does not read it.
            this.CtMethodRelativeInterceptIncrease();
            double ct1 = this.Output.Ct1;
            double ct2 = this.Output.Ct2;

            this.CtMethodSecondDerivativeMaximum();
            double ct5 = this.Output.Ct1;
            double ct6 = this.Output.Ct2;

            this.Output.Ct1 = Misc.MeanCt(ct1, ct5, System.Double.NaN);
            this.Output.Ct2 = Misc.MeanCt(ct2, ct6, System.Double.NaN);

            this.Input.CtThreshold = dummy;
        }

        /// <summary>
        /// The mean Ct value of PGT and SDM, each with adjusted threshold values.  <see cref="CtCalculationMethods.PgtSdm"/>
        /// </summary>
        protected void CtPgtSdm()
        {
            double dummy = this.Input.CtThreshold;

            this.CtMethodPartialGrowthThreshold();
            double ct2 = this.Output.Ct1;
            double ct3 = this.Output.Ct2;

            this.CtMethodSecondDerivativeMaximum();
            double ct5 = this.Output.Ct1;
            double ct6 = this.Output.Ct2;

            this.Output.Ct1 = Misc.MeanCt(ct2, ct5, System.Double.NaN);
            this.Output.Ct2 = Misc.MeanCt(ct3, ct6, System.Double.NaN);

            this.Input.CtThreshold = dummy;
        }

        /// <summary>
        /// The mean Ct value of RII, PGT, and SDM, each with adjusted threshold values.  <see cref="CtCalculationMethods.RiiPgtSdm"/>
        /// </summary>
        protected void CtRiiPgtSdm()
        {
            double dummy = this.Input.CtThreshold;
            double weight1 = this.Input.CtThreshold;
            double weight2 = this.Input.CtThreshold2;

            this.Input.CtThreshold = weight1;
            this.CtMethodRelativeInterceptIncrease();
            double ct1 = this.Output.Ct1;
            double ct2 = this.Output.Ct2;

            this.Input.CtThreshold = weight2;
            this.CtMethodPartialGrowthThreshold();
            double ct3 = this.Output.Ct1;
            double ct4 = this.Output.Ct2;

            // This runs with CtThreshold still set to CtThreshold2, which SDM does not read; the
            // caller's value is restored below.
            this.CtMethodSecondDerivativeMaximum();
            double ct5 = this.Output.Ct1;
            double ct6 = this.Output.Ct2;

            this.Output.Ct1 = Misc.MeanCt(ct1, ct3, ct5);
            this.Output.Ct2 = Misc.MeanCt(ct2, ct4, ct6);

            this.Input.CtThreshold = dummy;
        }

        /// <summary>
        /// Gets the number of nonlinear model parameters.
        /// </summary>
        /// <returns>The number of nonlinear model parameters.</returns>
        public virtual int GetNumberOfParameters()
        {
            return this.NumberOfParameters;
        }

        /// <summary>
        /// Gets the function value of the model with the model parameters at the given position.
        /// </summary>
        /// <param name="index">The index of the position x in <see cref="Input.X"/>.</param>
        /// <returns>The model value at the given position.</returns>
        public virtual double Value(int index)
        {
            return this.Value(this.Input.X[index]);
        }

        /// <summary>
        /// Gets the function value of the model with the model parameters at the given position.
        /// </summary>
        /// <param name="x">A position on the x axis.</param>
        /// <returns>The model value at the given position.</returns>
        /// <remarks>
        /// The model exists in three basic forms with respect to a distortion due to the onset of additional and possibly other side effects.
        /// 1. No side effect distortion.
        /// 2. The Step Standard
        /// 3. The Reverse Step Standard.
        /// This function accounts for any such influence.
        /// For the Step Standard, this means correction by -Parameters[10] for x after the step for Step Standard discontinuity.
        /// </remarks>
        public virtual double SideEffectCorrectedValue(double x)
        {
            return this.Value(x);
        }

        /// <summary>
        /// Gets the function value of the model with the model parameters at the given position, but
        /// without the linearly rising baseline included.
        /// </summary>
        /// <param name="x">A position on the x axis.</param>
        /// <returns>The model value substracted by baseline at the given position x.</returns>
        public virtual double BaselineSubstractedValue(double x)
        {
            return this.Value(x) - this.P1 * (1.0 + System.Math.Sign(this.P1) * this.P2 * x);
        }

        /// <summary>
        /// Gets the derivatives of the model with the model parameters at the given position.
        /// </summary>
        /// <param name="index">The index of the position x in <see cref="Input.X"/>.</param>
        /// <returns>An array with the first derivatives of the modelfunction w.r.t.
        /// the partial function parameters at the given position.</returns>
        public virtual double[] Derivatives(int index)
        {
            return this.Derivatives(this.Input.X[index]);
        }

        /// <summary>
        /// Calculates the step correction of a model with a step.
        /// </summary>
        /// <param name="x">A cycle number value x.</param>
        /// <returns>The value of the step correction function at the given position on the cycle number axis.</returns>
        internal double StepValue(double x)
        {
            // This returns 1 for x strictly between StepCycle + 0.5 and ReverseStepCycle + 0.5,
            // 0.5 exactly at either bound, and 0 outside. For example, step 10 and reverse 20 give
            // 1 on cycles 11 to 20.
            return 0.5 * (1 + System.Math.Sign((this.Input.GlobalParameters.ReverseStepCycle + 0.5 - x) * (x - this.Input.GlobalParameters.StepCycle - 0.5)));
        }

        /// <summary>
        /// Initializes the regression partial function parameters to reasonable values.
        /// </summary>
        /// <remarks>Not all classes implement their own meaningful Initialize methods
        /// since the nonlinear model parameters does not depend on
        /// the flavour of the model parameters (i.e. the mathematical form
        /// of the model). Anyways, classes should always implement their own method.</remarks>
        public virtual void Initialize()
        {
            this.LastMeritValue = 0.0;
            this.LastSchwartzInformationCriterionValue = 0.0;
            // All slots, including slot 0 and the step slot 11, are zeroed.
            for (int i = 0; i < this.Parameters.Length; i++)
            {
                this.Parameters[i] = 0.0;
            }

            this.Initialized = true;
        }

        /// <summary>
        /// Initializes the regression partial function parameters with the given array.
        /// </summary>
        /// <param name="parameterArray">The array that contains the parameter values used for initialization.
        /// This array not necessarily contains all the model parameters, rather only
        /// nonvanishing starting values have to be included.</param>
        /// <remarks>Not all classes implement their own meaningful Initialize methods
        /// since the nonlinear model parameters does not depend on
        /// the flavour (read: the mathematical form of the model) of the model parameters.
        /// Anyways, classes should always implement their own method.
        /// </remarks>
        public virtual void Initialize(System.Collections.Generic.IList<double> parameterArray)
        {
            // Slot 0 is skipped, so parameterArray must have at least Parameters.Length entries
            // indexed 1-based. Unlike Adjust, this does not set parametersWereAdjusted, so
            // Rollback will not restore these stored values.
            for (int i = 1; i < this.Parameters.Length; i++)
            {
                this.storedParameters[i] = this.Parameters[i];
                this.Parameters[i] = parameterArray[i];
            }
        }

        /// <summary>
        /// Adjusts the partial function parameters with the given array.
        /// </summary>
        /// <param name="difference">The array that contains the differences delta(p_j) for each model parameter p_j
        /// and that have to be added to the corresponding model parameter p_j, j = 1, ..., Q.</param>
        public virtual void Adjust(double[] difference)
        {
            // difference is 0-based: difference[0] goes to p1, through difference[10] to p11, so
            // it needs at least 11 entries.
            for (int i = 1; i < this.Parameters.Length; i++)
            {
                this.storedParameters[i] = this.Parameters[i];
                this.Parameters[i] = this.Parameters[i] + difference[i - 1];
            }

            this.parametersWereAdjusted = true;
        }

        /// <summary>
        /// Ensures that standard range restictions on the model parameters are fulfilled.
        /// <para>Implementation note: empty because only definitive models are used.</para>
        /// </summary>
        public virtual void Projection()
        {
        }

        /// <summary>
        /// Rollback the model after a parameter adjustment.
        /// </summary>
        public virtual void Rollback()
        {
            // Only one step is saved, so a second Rollback without a new Adjust in between
            // restores nothing.
            if (this.parametersWereAdjusted)
            {
                for (int i = 1; i < this.Parameters.Length; i++)
                {
                    this.Parameters[i] = this.storedParameters[i];
                }

                this.parametersWereAdjusted = false;
            }

            // Projection runs whether or not a rollback happened.
            this.Projection();
        }

        /// <summary>
        /// Takes the last fluorescence regression model in the vector and calculates the
        /// maximum likelihood value (weights = 2) or the sum of squared residuals
        /// (weights=1) and stores it in this.LastMeritValue.
        /// </summary>
        public virtual double CalculateMeritValue()
        {
            int i;
            double merit = 0.0;
            switch (this.Input.MeritMethod)
            {
                case MeritMethods.SumOfSquaredResiduals:
                    for (i = 0; i < this.Input.NumberOfData; i++)
                    {
                        // The weighted sum of squared residuals.
                        merit += this.Input.Weights[i]
                                 * Misc.Square(this.Input.Y[i] - this.Value(this.Input.X[i]));
                    }

                    break;
                case MeritMethods.MaximumLikelihood:
                    for (i = 0; i < this.Input.NumberOfData; i++)
                    {
                        // This is a Cauchy-type robust loss, w*s^2*ln(1 + (r/s)^2): close to w*r^2
                        // for small residuals and logarithmic for large ones. A
                        // StandardDeviationEstimate of 0 gives NaN.
                        merit += this.Input.Weights[i] * Misc.Square(this.Input.StandardDeviationEstimate)
                                 * System.Math.Log(1.0
                                 + Misc.Square(
                         (this.Input.Y[i] - this.Value(this.Input.X[i]))
                                 / this.Input.StandardDeviationEstimate));
                    }

                    break;
            }

            // Any other MeritMethod stores 0.
            this.LastMeritValue = merit;
            return merit;
        }

        /// <summary>
        /// Gets an initial estimation for the step size of the fluorescence data set
        /// based on the first point before and after the step.
        /// </summary>
        /// <returns>The estimated jump size.</returns>
        internal double EstimateStepSize()
        {
            if ((this.Input.X == null) || (this.Input.GlobalParameters == null))
            {
                return 0.0;
            }

            double forward = 0.0;
            double reverse = 0.0;

            // Length comes from X here, not NumberOfData, and X must be sorted in ascending order
            // for the index walks below.
            int nr = this.Input.X.Length;
            int i = 0;

            int j;
            // Steps at or beyond the last cycle are ignored.
            if (this.Input.GlobalParameters.StepCycle > 0
                && this.Input.GlobalParameters.StepCycle < this.Input.X[nr - 1])
            {
                j = 0;
                while (this.Input.X[j] < this.Input.GlobalParameters.StepCycle && j < nr - 1)
                {
                    j++;
                }

                // If the step cycle is not exactly on a data point, j moves back to the last point
                // before the step.
                if (this.Input.X[j] != this.Input.GlobalParameters.StepCycle)
                {
                    j--;
                }

                // This averages up to 3 symmetric pairs across the step, Y[j+i+1] - Y[j-i], for
                // the rise at the step, stopping at the array ends.
                while ((j - 1 - i >= 0) && (j + i + 1 <= nr - 1) && (i < 3))
                {
                    reverse = reverse + this.Input.Y[j + i + 1] - this.Input.Y[j - i];
                    i++;
                }

                if (i > 1)
                {
                    reverse = reverse / i;
                }
            }

            if (this.Input.GlobalParameters.ReverseStepCycle > 0
                && this.Input.GlobalParameters.ReverseStepCycle < this.Input.X[nr - 1])
            {
                j = 0;
                while (this.Input.X[j] < this.Input.GlobalParameters.ReverseStepCycle && j < nr - 1)
                {
                    j++;
                }

                if (this.Input.X[j] != this.Input.GlobalParameters.ReverseStepCycle)
                {
                    j--;
                }

                i = 0;
                while ((j - 1 - i >= 0) && (j + i + 1 <= nr - 1) && (i < 3))
                {
                    // The reverse step is measured as a drop, Y[j-i] - Y[j+i+1], so a step that
                    // goes back down gives a positive value.
                    forward = forward + this.Input.Y[j - i] - this.Input.Y[j + i + 1];
                    i++;
                }

                if (i > 1)
                {
                    forward = forward / i;
                }
            }

            double result;
            // Only when both steps are present are they averaged; the sign is flipped when the
            // reverse step comes first.
            if ((reverse != 0.0) && (forward != 0.0))
            {
                result = (reverse + forward) / 2.0;
                if (this.Input.GlobalParameters.StepCycle > this.Input.GlobalParameters.ReverseStepCycle)
                {
                    result = -result;
                }
            }
            else
            {
                result = reverse + forward;
            }

            return result;
        }

        /// <summary>
        /// This sets P5 as a weighted centre of gravity of cycle midpoints, weighted by the grav-th
        /// power of the increments between neighbouring cycles. If the weight sum is too small, it
        /// falls back to the middle index.
        /// </summary>
        protected void InitP5(int grav)
        {
            double sum1 = 0.0;
            double sum2 = 0.0;

            // The loop stops one short of the end because each increment uses Y[i+1].
            for (int i = 0; i < this.Input.NumberOfData - 1; i++)
            {
                CentralGravitySumIncrement(grav, i, ref sum1, ref sum2);
            }

            // The weight sum has to exceed sqrt(N)*(0.3*OutlierCriterion*mean(Y))^grav to count as
            // real growth. An odd grav lets decreases cancel increases.
            if (System.Math.Abs(sum2)
                >= System.Math.Sqrt(this.Input.NumberOfData)
                    * System.Math.Pow(this.Input.OutlierCriterion * this.Input.YMean() * 0.3, grav) && sum2 != 0.0)
            {
                this.P5 = sum1 / sum2;
            }
            else
            {
                // Integer division: for example, 40 points give 19, not 19.5.
                this.P5 = (this.Input.NumberOfData - 1) / 2;
            }
        }

        protected void CentralGravitySumIncrement(int grav, int i, ref double sum1, ref double sum2)
        {
            double y2 = this.Input.Y[i + 1] - this.Input.Y[i];
            // Intervals that touch a step or reverse step are left out, so the jump at a step does
            // not count as growth.
            if (this.Input.X[i] != this.Input.GlobalParameters.StepCycle
                && this.Input.X[i + 1] != this.Input.GlobalParameters.StepCycle + 1
                && this.Input.X[i] != this.Input.GlobalParameters.ReverseStepCycle
                && this.Input.X[i + 1] != this.Input.GlobalParameters.ReverseStepCycle + 1)
            {
                sum1 = sum1 + (this.Input.X[i] + this.Input.X[i + 1]) / 2.0 * System.Math.Pow(y2, grav) * (this.Input.Weights[i] + this.Input.Weights[i + 1]) / 2.0;
                sum2 = sum2 + System.Math.Pow(y2, grav) * (this.Input.Weights[i] + this.Input.Weights[i + 1]) / 2.0;
            }
        }

        /// <summary>
        /// P1 and P2 come from a line fitted to the early cycles before growth.
        /// </summary>
        protected void InitP1P2(out double[] x1, out double[] y1, out double[] w1)
        {
            int nr = this.Input.NumberOfData;

            x1 = new double[nr];
            y1 = new double[nr];
            w1 = new double[nr];

            // use data before C(S) for linear outside regression
            int xcount = 0;
            // At least 5 points (fewer if the data is shorter) and all cycles up to P5 - 5 are
            // used, so InitP5 must run first.
            do
            {
                x1[xcount] = this.Input.X[xcount];
                y1[xcount] = this.Input.Y[xcount];
                w1[xcount] = 1.0;
                xcount++;
            }
            while ((xcount < nr) && (this.Input.X[xcount] <= this.Parameters[5] - 5 || xcount < 5));
            Misc.ResizeArrays(ref x1, ref y1, ref w1, xcount);

            double p1;
            double p2;
            double d;
            LinearRegression.DoRegression(
                x1,
                y1,
                w1,
                this.Input.GlobalParameters.StepCycle,
                this.Input.GlobalParameters.ReverseStepCycle,
                this.InitialEstimatedStepSize,
                out p1,
                out p2,
                out d);

            // The fitted line is accepted only if the intercept is positive and the relative slope
            // lies between -0.005 and 0.025; otherwise a flat baseline at the step-aware average
            // is used.
            if (p2 > 1.0e-6 && d / p2 > -0.005 && d / p2 < 0.025)
            {
                this.P1 = p2;
                // P2 is stored relative to P1, matching the baseline form P1*(1 + P2*x).
                this.P2 = d / p2;
            }
            else
            {
                // Slot MaxNumberOfParameters is the step size P11.
                this.P1 = Misc.AverageWithStep(x1, y1, this.Input.GlobalParameters.StepCycle, this.Input.GlobalParameters.ReverseStepCycle, this.Parameters[MaxNumberOfParameters]);
                this.P2 = 0.0;
            }
        }

        /// <summary>
        /// P3 is fitted as the amplitude of the baseline-subtracted signal against -exp(-k*x) over
        /// the cycles from xlrlow to xlrhigh.
        /// </summary>
        protected void InitP3(double xlrlow, double xlrhigh, double[] x1, double[] y1, double[] w1, double logXScaleFactor = 0.22)
        {
            int nr = this.Input.NumberOfData;

            // The work arrays are enlarged back to full length so they can be refilled from the
            // end of the data.
            Misc.ResizeArrays(ref x1, ref y1, ref w1, nr);

            // try exp(-0.22*x) (semilogarithmic scale) as independent linear regression variable
            int xcount = 0;
            for (int rcf2 = nr - 1; rcf2 >= 0; rcf2--)
            {
                // use data between lower and upper lower-right region tangent limits
                // always include at least four data points
                if (((this.Input.X[rcf2] >= xlrlow) || xcount < 3) && this.Input.X[rcf2] <= xlrhigh)
                {
                    x1[xcount] = -Misc.Exp(-logXScaleFactor * this.Input.X[rcf2]);
                    y1[xcount] = this.Input.Y[rcf2] - this.P1 * (1.0 + this.P2 * this.Input.X[rcf2]);
                    w1[xcount] = 1.0;
                    xcount++;
                }
            }

            Misc.ResizeArrays(ref x1, ref y1, ref w1, xcount);

            double p1;
            double p2;
            double d;
            LinearRegression.DoRegression(
                x1,
                y1,
                w1,
                this.Input.GlobalParameters.StepCycle,
                this.Input.GlobalParameters.ReverseStepCycle,
                this.InitialEstimatedStepSize,
                out p1,
                out p2,
                out d);

            // Only the slope becomes P3; the intercept is discarded.
            this.Parameters[3] = p2;
        }

        internal double Xmin
        {
            get
            {
                // Xmin and Xmax use XSaved, not X, so the limits refer to the full saved cycle
                // range.
                return this.Input.XSaved[0];
            }
        }

        internal double Xmax
        {
            get
            {
                return this.Input.XSaved[this.Input.XSaved.Length - 1];
            }
        }

        protected bool ApplyRule1()
        {
            // Reduce starting level from zero in data range (due to 1st and 2nd order
            // line slope parameters). This is parametersError-free only for the standard
            // constraints.
            bool result;
            // The relative baseline slope, signed by P1, is kept within -0.01 to 0.04.
            double k2a = this.P2 * System.Math.Sign(this.P1);
            double k2 = k2a;
            Misc.Restrict(ref k2, ProjectionLimits.Rule1.P2Low, ProjectionLimits.Rule1.P2High);
            if (k2 == k2a)
            {
                result = false;
            }
            else
            {
                double k2b = k2 * System.Math.Sign(this.P1);
                double mtmp = (this.Xmin + this.Xmax) / 2.0;
                // P1 is rescaled at the mid-cycle mtmp for the new slope, and the lost slope is
                // moved into P3 at Xmax/2.
                this.P1 = this.P1 * (1.0 + this.P2 * mtmp) / (1.0 + k2b * mtmp);
                this.Parameters[3] = this.Parameters[3] + (this.P2 - k2b) * this.Xmax / 2.0;
                this.P2 = k2b;
                result = true;
            }

            return result;
        }

        protected bool ApplyRule2()
        {
            // avoid very small separation between tangent "intercepts"
            bool result = false;
            // p1 is pushed away from zero by at least 1e-8; p3 and p8 are given P1's sign and a
            // magnitude of at least 1e-6.
            result = Misc.Outstrict(ref this.Parameters[1], ProjectionLimits.Rule2.P1Low, ProjectionLimits.Rule2.P1High) ? true : result;
            result = Misc.RestrictWithSign(ref this.Parameters[3], this.P1, ProjectionLimits.Rule2.P3Low, double.NaN) ? true : result;
            result = Misc.RestrictWithSign(ref this.Parameters[8], this.P1, ProjectionLimits.Rule2.P8Low, double.NaN) ? true : result;
            return result;
        }

        protected bool ApplyRule3()
        {
            // avoid unlikely situation of location parameters downwards
            bool result = false;
            // This keeps P5 <= P7. The slopes are swapped with the locations so that each pair
            // stays together.
            if (this.Parameters[7] < this.Parameters[5])
            {
                Misc.Swap(ref this.Parameters[5], ref this.Parameters[7]);
                Misc.Swap(ref this.Parameters[4], ref this.Parameters[6]);
                result = true;
            }

            return result;
        }

        protected bool ApplyRule4()
        {
            double rcfmost;
            double rcfmost1;
            bool result = false;

            // The limits for p4, p6 and p9 come from a per-model table keyed by Id.
            rcfmost = ProjectionLimits.Rule4.GetLowerLimit("p4", this.Id);
            rcfmost1 = ProjectionLimits.Rule4.GetUpperLimit("p4", this.Id);
            bool rcf = Misc.Restrict(ref this.Parameters[4], rcfmost, rcfmost1);
            result = result ? true : rcf;
            rcfmost = ProjectionLimits.Rule4.GetLowerLimit("p6", this.Id);
            rcfmost1 = ProjectionLimits.Rule4.GetUpperLimit("p6", this.Id);
            rcf = Misc.Restrict(ref this.Parameters[6], rcfmost, rcfmost1);
            result = result ? true : rcf;
            rcfmost = ProjectionLimits.Rule4.GetLowerLimit("p9", this.Id);
            rcfmost1 = ProjectionLimits.Rule4.GetUpperLimit("p9", this.Id);
            rcf = Misc.Restrict(ref this.Parameters[9], rcfmost, rcfmost1);
            result = result ? true : rcf;
            return result;
        }

        protected bool ApplyRule5(bool withP7 = true, bool withP10 = false)
        {
            double mtmp = this.Xmin;
            double mmin = this.Xmax;
            int rcfb = 3;
            // This keeps P5 at least 3 cycles before the end and P7 at least 3 cycles after the
            // start, so the growth is inside the data.
            bool result = Misc.Restrict(ref this.Parameters[5], mtmp, mmin - rcfb);
            bool rcf;
            if (withP7)
            {
                rcf = Misc.Restrict(ref this.Parameters[7], mtmp + rcfb, mmin);
                result = result ? true : rcf;
            }

            if (withP10)
            {
                // P10 is kept within the last two thirds of the range, up to 3 cycles from the
                // end.
                rcf = Misc.Restrict(ref this.Parameters[10], ((2.0 * mtmp) + mmin) / 3.0, mmin - rcfb);
                result = result ? true : rcf;
            }

            return result;
        }

        protected bool ApplyRule6(double maxS = ProjectionLimits.Rule6.MaxS, double minS = ProjectionLimits.Rule6.MinS)
        {
            // prevent collision of sigmoid slopes
            bool result;
            // When P4 + P6 exceeds maxS, both slopes are rescaled so that their sum is exactly
            // maxS. For example, P4 = 1 and P6 = 1 with the defaults give P4 = 0.805 and P6 =
            // 0.805.
            if (this.Parameters[4] + this.Parameters[6] > maxS)
            {
                this.Parameters[4] = (maxS * this.Parameters[4] - minS * (maxS + this.Parameters[4] - this.Parameters[6])) / (this.Parameters[4] + this.Parameters[6] - (2.0 * minS));
                this.Parameters[6] = maxS - this.Parameters[4];
                result = true;
            }
            else
            {
                result = false;
            }

            return result;
        }

        protected bool ApplyRule7(double minGrowthAtZero = ProjectionLimits.Rule7.MinGrowthAtZero, double upperLimitP4 = ProjectionLimits.Rule7.P4High)
        {
            // prevent collision of sigmoid slopes and maintain growth range above
            // "noise level", but keep slopes at least downwards at low cycle numbers
            // to allow for fluorescence increase between first and second
            // cycle with better stability: Restrict minGrowthAtZero)
            bool result = true;
            // The test is the growth term at x = 0 (with P3 left out). If it is above
            // minGrowthAtZero, P4 and P5 are stretched by mncyc, with P4 capped at upperLimitP4.
            // The result is true whenever the test passes, even if nothing changes.
            if (1.0 / (1.0 + Misc.Exp(this.Parameters[4] * this.Parameters[5])) / (1.0 + Misc.Exp(this.Parameters[6] * this.Parameters[7])) > minGrowthAtZero)
            {
                // The log argument must be at least 1 for the square root; otherwise nothing
                // changes.
                if (System.Math.Log((1.0 / minGrowthAtZero) / (1.0 + Misc.Exp(this.Parameters[6] * this.Parameters[7])) - 1.0) >= 0.0)
                {
                    double mncyc = System.Math.Sqrt(System.Math.Log((1.0 / minGrowthAtZero) / (1.0 + Misc.Exp(this.Parameters[6] * this.Parameters[7])) - 1.0));
                    if (this.Parameters[4] * mncyc > upperLimitP4)
                    {
                        this.Parameters[5] = (this.Parameters[4] * this.Parameters[5] * Misc.Square(mncyc)) / upperLimitP4;
                        this.Parameters[4] = upperLimitP4;
                    }
                    else
                    {
                        this.Parameters[4] = this.Parameters[4] * mncyc;
                        this.Parameters[5] = this.Parameters[5] * mncyc;
                    }
                }
            }
            else
            {
                result = false;
            }

            return result;
        }

        protected bool ApplyRule8()
        {
            // The gap between P5 and P7 may be at most 2/(smaller slope), capped at 12. For
            // example, slopes of 0.5 and 0.8 give 4 cycles. The location on the flatter side moves
            // in.
            double c77 = System.Math.Min(2.0 / System.Math.Min(this.Parameters[4], this.Parameters[6]), 12.0);
            if (System.Math.Abs(this.Parameters[7] - this.Parameters[5]) > c77)
            {
                if (this.Parameters[6] > this.Parameters[4])
                {
                    this.Parameters[7] = this.Parameters[5] + c77;
                }
                else
                {
                    this.Parameters[5] = this.Parameters[7] - c77;
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Baseline.
        /// </summary>
        public double P1
        {
            get
            {
                return this.Parameters[1];
            }

            set
            {
                this.Parameters[1] = value;
            }
        }

        /// <summary>
        /// Absolute slope of baseline.
        /// </summary>
        public double P2
        {
            get
            {
                return this.Parameters[2];
            }

            set
            {
                this.Parameters[2] = value;
            }
        }

        /// <summary>
        /// Relative amplitude of signal.
        /// </summary>
        public double P3
        {
            get
            {
                return this.Parameters[3];
            }

            set
            {
                this.Parameters[3] = value;
            }
        }

        /// <summary>
        /// Left growth range boundary parameter.
        /// </summary>
        public double P4
        {
            get
            {
                return this.Parameters[4];
            }

            set
            {
                this.Parameters[4] = value;
            }
        }

        /// <summary>
        /// Right growth range boundary parameter.
        /// </summary>
        public double P6
        {
            get
            {
                return this.Parameters[6];
            }

            set
            {
                this.Parameters[6] = value;
            }
        }

        /// <summary>
        /// Plateau cycle number.
        /// </summary>
        public double P8
        {
            get
            {
                return this.Parameters[8];
            }

            set
            {
                this.Parameters[8] = value;
            }
        }

        /// <summary>
        /// Time delay decay constant.
        /// </summary>
        public double P9
        {
            get
            {
                return this.Parameters[9];
            }

            set
            {
                this.Parameters[9] = value;
            }
        }

        /// <summary>
        /// Time delay decay value.
        /// </summary>
        public double P10
        {
            get
            {
                return this.Parameters[10];
            }

            set
            {
                this.Parameters[10] = value;
            }
        }

        /// <summary>
        /// Step size (for step discontinuity).
        /// </summary>
        public double P11
        {
            get
            {
                return this.Parameters[MaxNumberOfParameters];
            }

            set
            {
                this.Parameters[MaxNumberOfParameters] = value;
            }
        }

        #endregion Methods
    }
}
