/*
 * Holds one x/y data curve together with the settings that steer its analysis, keeps copies of the
 * curve at three levels, and reports settings that are out of range or inconsistent with each
 * other. Initialize must run first: it stores the untouched original curve, zeroes the weights,
 * derives the convergence criterion, the standard-deviation estimate and the drift-check flag, and
 * creates the message list that Validate appends to. After that, RemovePointAt and CropInput
 * shrink the working X and Y arrays. SaveCurve and LoadSavedCurves copy the working curve to and
 * from a snapshot, and ResetCurves goes back to the original and takes a fresh snapshot.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.ErrorHandling;

#endregion

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface
{
    /// <summary>
    /// Class containing input values.
    /// </summary>
    public class Input
    {
        #region Class Members

        /// <summary>
        /// Input vector x.
        /// </summary>
        private double[] x;

        /// <summary>
        /// Input vector y.
        /// </summary>
        private double[] y;

        /// <summary>
        /// User-defined weights.
        /// </summary>
        private double[] weights;

        /// <summary>
        /// Indicates that the input parameters have been read, transformed, 
        /// and stored in class Input where the method Analyze can use them and
        /// indicates that the work vectors have been initialized, too.
        /// </summary>
        private bool initialized;

        /// <summary>
        /// Collection of validation failure messages.
        /// </summary>
        private List<Message> validationFailureMessages;

        /// <summary>
        /// Length of X when Initialize ran; later removals and crops leave it unchanged.
        /// </summary>
        private int _originalNumberOfData;
        /// <summary>
        /// Copy of Y made by Initialize; only ResetCurves reads it back into the working arrays.
        /// </summary>
        private double[] _yOriginal;
        private double[] _xOriginal;
        /// <summary>
        /// Snapshot of the working curve written by SaveCurve; it is null between the clearing
        /// steps in Initialize or ResetCurves and the SaveCurve call that follows them.
        /// </summary>
        private double[] _ySaved;
        private double[] _xSaved;
        private int _ctMethod;
        private double _ctThreshold;
        private double _ct2Threshold;
        private double _interceptGrowthMixTau;
        private ICollection<int> _modelSet;
        private double _outlierCriterion;
        private int _maximumOutliersCount;
        private int _weightingMethod;
        private double _jumpCriterion;
        private bool _cut;

        private int _meritMethod;
        private double _validityCriterion;
        private double _baseLineInterceptCVmax;
        private double _relativeValidity;
        private double _fValueNeg;
        private double _fValuePos;
        private double _ctLow;
        private double _ctPos;
        private double _ctNeg;
        private double _relativeFluorescenceIncreaseNeg;
        private double _relativeFluorescenceIncreasePos;
        private double _maximumRelativeSlopeNeg;
        private double _maximumRelativeSlopePos;
        private double _endpointRelativeIncreaseNeg;
        private double _endpointRelativeIncreasePos;
        private double _endpointIncreaseFactor;
        private double _marquardtConvergenceCriterion;
        private double _ymean;
        private double _standardDeviationEstimate;
        /// <summary>
        /// Not set by callers in practice: Initialize sets it from the sign of ValidityCriterion.
        /// </summary>
        private bool _driftCheck;
        private GlobalParameters _globalParameters;
        private bool _skipRegression;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Input"/> class.
        /// </summary>
        public Input()
        {
            // Defaults chosen so that a new instance passes the ordering checks in Validate: CtLow
            // 10 <= CtPos 50 <= CtNeg 50, and each Pos value is at least its Neg value.
            this.CtMethod = 2;
            this.CtThreshold = 0.1;
            // NaN means the mixing factor is not supplied. Validate reports it when CtMethod is 19
            // or when any desired output curve uses BaselineGrowthMixed normalization.
            this.InterceptGrowthMixTau = double.NaN;
            // Default model set holds the single model 1, which lies inside the 1..6 range that
            // Validate enforces for each entry.
            this.ModelSet = new List<int>(new int[] { 1 });
            this.OutlierCriterion = 0.03;
            this.MaxOutliersCount = 3;
            this.JumpCriterion = 3.0;
            this.WeightingMethod = 0;
            this.MeritMethod = 0;
            this.ValidityCriterion = 0.05;
            this.RelativeValidity = 0.05;
            this.BaseLineInterceptCVmax = 0.0;
            this.FvalueNeg = 200;
            this.FvaluePos = 200;
            this.CtLow = 10.0;
            this.CtPos = 50;
            this.CtNeg = 50;
            this.RelativeFuorescenceIncreaseNeg = 1.2;
            this.RelativeFluorescenceIncreasePos = 1.2;
            this.MaximumRelativeSlopeNeg = 0.02;
            this.MaximumRelativeSlopePos = 0.02;
            this.EndpointRelativeIncreaseNeg = 0.0;
            this.EndpointRelativeIncreasePos = 0.0;
            this.SkipRegression = false;

            // CtThreshold2, Cut and EndpointIncreaseFactor are not set here, so they keep the type
            // defaults 0, false and 0.
            this.GlobalParameters = new GlobalParameters();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the input vector X.
        /// </summary>
        /// <value>The input vector X.</value>
        public double[] X
        {
            get { return this.x; }
            set { this.x = value; }
        }

        /// <summary>
        /// Gets or sets the input vector Y.
        /// </summary>
        /// <value>The input vector Y.</value>
        public double[] Y
        {
            get { return this.y; }
            set { this.y = value; }
        }

        /// <summary>
        /// Gets or sets the weights.
        /// </summary>
        /// <value>The weights.</value>
        public double[] Weights
        {
            get { return this.weights; }
            set { this.weights = value; }
        }

        /// <summary>
        /// Gets the number of input data.
        /// </summary>
        /// <value>The number of data.</value>
        public int NumberOfData { get { return this.X.Length; } }

        /// <summary>
        /// Set only by Initialize in this class; serves as a record of the data count before any
        /// point was dropped.
        /// </summary>
        public int OriginalNumberOfData
        {
            get { return this._originalNumberOfData; }
            set { this._originalNumberOfData = value; }
        }

        public double[] YOriginal
        {
            get { return this._yOriginal; }
            set { this._yOriginal = value; }
        }

        /// <summary>
        /// Pristine copy of X taken by Initialize; ResetCurves clones it, so editing the working
        /// arrays never changes it.
        /// </summary>
        public double[] XOriginal
        {
            get { return this._xOriginal; }
            set { this._xOriginal = value; }
        }

        public double[] YSaved
        {
            get { return this._ySaved; }
            set { this._ySaved = value; }
        }

        /// <summary>
        /// Snapshot used by LoadSavedCurves; SaveCurve stores a clone, so later edits to X do not
        /// alter it.
        /// </summary>
        public double[] XSaved
        {
            get { return this._xSaved; }
            set { this._xSaved = value; }
        }

        /// <summary>
        /// Selects which threshold settings Validate checks. The accepted range is 0..21, and
        /// methods 0, 5, 8, 9, 10 and 11 need no threshold.
        /// </summary>
        public int CtMethod
        {
            get { return this._ctMethod; }
            set { this._ctMethod = value; }
        }

        public double CtThreshold
        {
            get { return this._ctThreshold; }
            set { this._ctThreshold = value; }
        }

        public double CtThreshold2
        {
            get { return this._ct2Threshold; }
            set { this._ct2Threshold = value; }
        }

        /// <summary>
        /// Only range-checked (0..1) for CtMethod 19; otherwise Validate only requires that it is
        /// not NaN when a BaselineGrowthMixed output curve is configured.
        /// </summary>
        public double InterceptGrowthMixTau
        {
            get { return this._interceptGrowthMixTau; }
            set { this._interceptGrowthMixTau = value; }
        }

        public ICollection<int> ModelSet
        {
            get { return this._modelSet; }
            set { this._modelSet = value; }
        }

        public double OutlierCriterion
        {
            get { return this._outlierCriterion; }
            set { this._outlierCriterion = value; }
        }

        public int MaxOutliersCount
        {
            get { return this._maximumOutliersCount; }
            set { this._maximumOutliersCount = value; }
        }

        public int WeightingMethod
        {
            get { return this._weightingMethod; }
            set { this._weightingMethod = value; }
        }
        
        public double JumpCriterion
        {
            get { return this._jumpCriterion; }
            set { this._jumpCriterion = value; }
        }

        public bool Cut
        {
            get { return this._cut; }
            set { this._cut = value; }
        }

        public int MeritMethod
        {
            get { return this._meritMethod; }
            set { this._meritMethod = value; }
        }
        
        public double ValidityCriterion 
        {
            get { return this._validityCriterion; }
            set { this._validityCriterion = value; }
        }
        
        public double BaseLineInterceptCVmax 
        {
            get { return this._baseLineInterceptCVmax; }
            set { this._baseLineInterceptCVmax = value; }
        }
        
        public double RelativeValidity 
        {
            get { return this._relativeValidity; }
            set { this._relativeValidity = value; }
        }
        
        public double FvalueNeg 
        {
            get { return this._fValueNeg; }
            set { this._fValueNeg = value; }
        }
        
        public double FvaluePos 
        {
            get { return this._fValuePos; }
            set { this._fValuePos = value; }
        }
        
        public double CtLow 
        {
            get { return this._ctLow; }
            set { this._ctLow = value; }
        }
        
        public double CtPos 
        {
            get { return this._ctPos; }
            set { this._ctPos = value; }
        }
        
        public double CtNeg 
        {
            get { return this._ctNeg; }
            set { this._ctNeg = value; }
        }
        
        public double RelativeFuorescenceIncreaseNeg 
        {
            get { return this._relativeFluorescenceIncreaseNeg; }
            set { this._relativeFluorescenceIncreaseNeg = value; }
        }
        
        public double RelativeFluorescenceIncreasePos 
        {
            get { return this._relativeFluorescenceIncreasePos; }
            set { this._relativeFluorescenceIncreasePos = value; }
        }
        
        public double MaximumRelativeSlopeNeg 
        {
            get { return this._maximumRelativeSlopeNeg; }
            set { this._maximumRelativeSlopeNeg = value; }
        }
        
        public double MaximumRelativeSlopePos 
        {
            get { return this._maximumRelativeSlopePos; }
            set { this._maximumRelativeSlopePos = value; }
        }
        
        public double EndpointRelativeIncreaseNeg 
        {
            get { return this._endpointRelativeIncreaseNeg; }
            set { this._endpointRelativeIncreaseNeg = value; }
        }
        
        public double EndpointRelativeIncreasePos 
        {
            get { return this._endpointRelativeIncreasePos; }
            set { this._endpointRelativeIncreasePos = value; }
        }
        
        public double EndpointIncreaseFactor 
        {
            get { return this._endpointIncreaseFactor; }
            set { this._endpointIncreaseFactor = value; }
        }
        
        public double MarquardtConvergenceCriterion 
        {
            get { return this._marquardtConvergenceCriterion; }
            set { this._marquardtConvergenceCriterion = value; }
        }
        
        /// <summary>
        /// Cached result of the last YMean call; it is not updated when Y changes.
        /// </summary>
        public double Ymean 
        {
            get { return this._ymean; }
            set { this._ymean = value; }
        }
        
        /// <summary>
        /// Filled by Initialize as the outlier criterion times the value Misc.AverageWithStep
        /// returns for the initial curve.
        /// </summary>
        public double StandardDeviationEstimate
        {
            get { return this._standardDeviationEstimate; }
            set { this._standardDeviationEstimate = value; }
        }

        public bool DriftCheck
        {
            get { return this._driftCheck; }
            set { this._driftCheck = value; }
        }

        public GlobalParameters GlobalParameters
        {
            get { return this._globalParameters; }
            set { this._globalParameters = value; }
        }
        public bool SkipRegression
        {
            get { return this._skipRegression; }
            set { this._skipRegression = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public void Initialize()
        {
            // The guard makes Initialize run once. A second call keeps the first snapshot and does
            // not flip the sign of ValidityCriterion again.
            if (!this.initialized)
            {
                // Originals are taken before any point can be removed, so ResetCurves can always
                // restore the full curve.
                this.OriginalNumberOfData = this.X.Length;
                this.XOriginal = (double[])this.X.Clone();
                this.YOriginal = (double[])this.Y.Clone();

                this.XSaved = null;
                this.YSaved = null;

                // Weights get one zero entry per point. RemovePointAt shifts them with X and Y, so
                // they must be at least as long as X.
                this.Weights = new double[this.NumberOfData];

                // Take the marquardt convergence criterion from the configured outlier criterion    
                this.MarquardtConvergenceCriterion = this.OutlierCriterion;

                // Uses MarquardtConvergenceCriterion set just above. With the default outlier
                // criterion 0.03 and an average of 200, the estimate is 6.
                this.StandardDeviationEstimate = this.MarquardtConvergenceCriterion * Misc.AverageWithStep(this.X, this.Y, 0, 0, 0.0);

                // If the validity criterion has a negative value, this is the drift check
                if (this.ValidityCriterion < 0.0)
                {
                    // A negative ValidityCriterion encodes drift checking. For example, -0.05
                    // becomes 0.05 with DriftCheck true, so the later 0..9.999 range check sees
                    // the positive value.
                    this.DriftCheck = true;
                    this.ValidityCriterion *= -1.0;
                }
                else
                {
                    this.DriftCheck = false;
                }

                // Clear any pending messages
                this.validationFailureMessages = new List<Message>();

                // Saved data equals initial data
                this.SaveCurve();

                // Indicates that the input parameters have been read and stored in class 
                // Input where the method Analyze can use them.
                this.initialized = true;
            }
        }

        /// <summary>
        /// Replaces the snapshot with clones of the current X and Y. CropInput and ResetCurves call
        /// it after they change the curve.
        /// </summary>
        public void SaveCurve()
        {
            this.XSaved = (double[])this.X.Clone();
            this.YSaved = (double[])this.Y.Clone();
        }

        /// <summary>
        /// Restores the working curve from clones of the snapshot, so the snapshot stays usable for
        /// later restores. It needs a prior SaveCurve (Initialize makes one) because XSaved and
        /// YSaved are dereferenced here. Weights are not touched.
        /// </summary>
        public void LoadSavedCurves()
        {
            this.X = (double[])this.XSaved.Clone();
            this.Y = (double[])this.YSaved.Clone();
        }

        /// <summary>
        /// Resets data back to original curves.
        /// </summary>
        public void ResetCurves()
        {
            // Clones are taken so that later removals and crops cannot corrupt the originals.
            this.X = (double[])this.XOriginal.Clone();
            this.Y = (double[])this.YOriginal.Clone();

            this.XSaved = null;
            this.YSaved = null;

            // Snapshot and weights are rebuilt from the restored curve, so they again match the
            // full original length.
            this.SaveCurve();
            this.Weights = new double[this.NumberOfData];
        }


        /// <summary>
        /// Removes a point.
        /// </summary>
        /// <param name="index">The index.</param>
        public void RemovePointAt(int index)
        {
            // Defaults to the current length, so an out-of-range index makes the Array.Resize
            // calls no-ops and leaves the data unchanged.
            int newLength = this.NumberOfData;

            if (index >= 0 && index < this.NumberOfData && this.NumberOfData > 0)
            {
                // Shifts every later point one slot left. For example, X {1,2,3,4} with index 1
                // becomes {1,3,4,4} before the resize trims it to {1,3,4}.
                for (int i = index + 1; i < this.NumberOfData; i++)
                {
                    this.X[i - 1] = this.X[i];
                    this.Y[i - 1] = this.Y[i];
                    this.Weights[i - 1] = this.Weights[i];
                }

                newLength = this.NumberOfData - 1;
            }

            // Resizes the backing fields through ref, because properties cannot be passed by
            // reference.
            Array.Resize(ref this.x, newLength);
            Array.Resize(ref this.y, newLength);
            Array.Resize(ref this.weights, newLength);
        }

        /// <summary>
        /// Keeps only points whose x lies inside the inclusive range [low, high]. For example, X
        /// {1,2,3,4} with low 2 and high 3 keeps x 2 and 3 with their y values. The originals are
        /// untouched, so ResetCurves can undo the crop.
        /// </summary>
        public void CropInput(double low, double high)
        {
            // An empty or inverted range would drop every point, so the curve is left as it is and
            // only the snapshot is refreshed.
            if(low >= high)
            {
                // The high must be higher than low.
                // There is no point to have a epmty curve.  
                // Therefore saving the curve and doing nothing.
                this.SaveCurve();
            }
            else
            {
                List<double> newXValues = new List<double>();
                List<double> newYValues = new List<double>();

                for (int i = 0; i < this.X.Length; i++)
                {
                    if (this.X[i] >= low && this.X[i] <= high)
                    {
                        newXValues.Add(this.X[i]);
                        newYValues.Add(this.Y[i]);
                    }
                }

                this.X = newXValues.ToArray();
                this.Y = newYValues.ToArray();

                this.SaveCurve();
            }
        }

        /// <summary>
        /// Validates the input variables.
        /// </summary>
        /// <returns></returns>
        public IList<Message> Validate()
        {
            // The check is on the originals because the working arrays are always shortened
            // together.
            if (this.XOriginal.Length != this.YOriginal.Length)
            {
                this.validationFailureMessages.Add(new Message(ErrorCode.InputVectorsXYnotSameLength, 
                                                            "Input vectors x and y have different length"));
            }

            // The lengths of the working arrays are range-checked as doubles, so a curve with more
            // than 100 points is reported.
            this.ParameterRangeCheck("Input array", this.X.Length, 0.0, 100.0);
            this.ParameterRangeCheck("Input array", this.Y.Length, 0.0, 100.0);
            this.ParameterRangeCheck("ReverseStepCycle", GlobalParameters.ReverseStepCycle, -100.0, 100.0); 
            this.ParameterRangeCheck("StepCycle", GlobalParameters.StepCycle, -100.0, 100.0); 
            this.ParameterRangeCheck("CT Method", this.CtMethod, 0.0, 21.0);
            
            // CT methods that need no threshold check. Methods 1-4, 6 and 7 check CtThreshold
            // only; 13, 14 and 18 check nothing; 19 checks CtThreshold and the mixing factor; and
            // the other methods of 12 or more also check CtThreshold2.
            List<int> methodsWithoutThreshold = new List<int>(new int[] { 0, 5, 8, 9, 10, 11 });
            if (!methodsWithoutThreshold.Contains(this.CtMethod))
            {
                if (this.CtMethod < 12)
                {
                    this.ParameterRangeCheck("CT Threshold", this.CtThreshold, -99.999, 99.999);
                }
                else
                {
                    if (this.CtMethod != 13 &&
                        this.CtMethod != 14 &&
                        this.CtMethod != 18 &&
                        this.CtMethod != 19)
                    {
                        this.ParameterRangeCheck("CT Threshold", this.CtThreshold, -99.999, 99.999);
                        this.ParameterRangeCheck("CT Threshold 2", this.CtThreshold2, -9999.999, 9999.999);
                    }
                    else if (this.CtMethod == 19)
                    {
                        this.ParameterRangeCheck("CT Threshold", this.CtThreshold, -99.999, 99.999);
                        this.ParameterRangeCheck("Intercept-Growth Mixing Factor (MIG Tau)", this.InterceptGrowthMixTau, 0.0, 1.0);
                    }
                }
            }
            
            // Each model index is checked separately, so a set such as {1, 7} yields one message
            // for 7.
            foreach (int modelIndex in this.ModelSet)
            {
                this.ParameterRangeCheck("Model Set value ", modelIndex, 1.0, 6.0);
            }

            this.ParameterRangeCheck("Outlier Criterion", this.OutlierCriterion, 0.001, 0.999);
            this.ParameterRangeCheck("Max Outliers", this.MaxOutliersCount, 0, 5);
            // Checked by hand instead of through ParameterRangeCheck so that the message states
            // the valid range as whole numbers.
            if (this.WeightingMethod < 0 ||
                this.WeightingMethod > 11)
            {
                string messageText = "Weighting method (" + this.WeightingMethod + ") is out of range. Vaild [0..11].";
                this.validationFailureMessages.Add(new Message(ErrorCode.InputParameterOutOfRange, messageText));
            }
            this.ParameterRangeCheck("Merit Function", this.MeritMethod, 0.0, 1.0);
            this.ParameterRangeCheck("Validity Criterion", this.ValidityCriterion, 0.0, 9.999);
            this.ParameterRangeCheck("Relative Validity", this.RelativeValidity, 0.0, 0.999);
            this.ParameterRangeCheck("F Neg", this.FvalueNeg, 0.0, 1000000);
            this.ParameterRangeCheck("F Pos", this.FvaluePos, 0.0, 1000000);
            this.ParameterRangeCheck("CT Low", this.CtLow, 0.0, 100.0);
            this.ParameterRangeCheck("CT Pos", this.CtPos, 0.0, 100.0);
            this.ParameterRangeCheck("CT Neg", this.CtNeg, 0.0, 100.0);
            this.ParameterRangeCheck("RFI Neg", this.RelativeFuorescenceIncreaseNeg, 0.0, 999.99);
            this.ParameterRangeCheck("RFI Pos", this.RelativeFluorescenceIncreasePos, 0.0, 999.99);
            this.ParameterRangeCheck("MRS Neg", this.MaximumRelativeSlopeNeg, 0.0, 10);
            this.ParameterRangeCheck("MRS Pos", this.MaximumRelativeSlopePos, 0.0, 10);

            // Cross-parameter ordering rules: CT Low <= CT Pos <= CT Neg, and each Pos limit must
            // be at least its Neg counterpart. Each rule that fails adds its own message.
            if (this.CtLow > this.CtPos)
            {
                this.validationFailureMessages.Add(new Message(ErrorCode.InputParameterInvalid, "CT Low > CT Pos"));
            }
            if (this.CtPos > this.CtNeg)
            {
                this.validationFailureMessages.Add(new Message(ErrorCode.InputParameterInvalid, "CT Pos > CT Neg"));
            }
            if (this.RelativeFluorescenceIncreasePos < this.RelativeFuorescenceIncreaseNeg)
            {
                this.validationFailureMessages.Add(new Message(ErrorCode.InputParameterInvalid, "RFI Pos < RFI Neg"));
            }
            if (this.FvaluePos < this.FvalueNeg)
            {
                this.validationFailureMessages.Add(new Message(ErrorCode.InputParameterInvalid, "F Pos < F Neg"));
            }
            if (this.MaximumRelativeSlopePos < this.MaximumRelativeSlopeNeg)
            {
                this.validationFailureMessages.Add(new Message(ErrorCode.InputParameterInvalid, "MRS Pos < MRS Neg"));
            }
            if (this.EndpointRelativeIncreasePos < this.EndpointRelativeIncreaseNeg)
            {
                this.validationFailureMessages.Add(new Message(ErrorCode.InputParameterInvalid, "ERI Pos < ERI Neg"));
            }

            // Reads the output curve list from GlobalParameters, which InputSet.Initialize may
            // have replaced after Initialize ran.
            List<OutputCurveConfiguration> curveConfigurations = GlobalParameters.DesiredOutputCurves;
            for (int i = 0; i < curveConfigurations.Count; ++i)
            {
                if (curveConfigurations[i].NormalizationTypeSelection == OutputCurveConfiguration.NormalizationType.BaselineGrowthMixed)
                {
                    if (double.IsNaN(this.InterceptGrowthMixTau))
                    {
                        this.validationFailureMessages.Add(new Message(ErrorCode.InputParameterInvalid, "Missing Intercept-Growth Mixing Factor (MIG Tau)"));
                    }
                }
            }

            // Returns the list itself, so messages from earlier Validate calls and later additions
            // show up in the same collection.
            return this.validationFailureMessages;
        }
        
        /// <summary>
        /// Returns the arithmetic mean of variable Y over all computed cycles.
        /// </summary>
        /// <returns></returns>
        public double YMean()
        {
            // Sums Y but divides by NumberOfData, which is the length of X, so X and Y are
            // expected to have the same length. For example, Y {1,2,3} gives 2; an empty curve
            // gives 0/0, which is NaN.
            double sum = 0;
            for (int i = 0; i < this.Y.Length; i++)
            {
                sum += this.Y[i];
            }

            this.Ymean = sum / this.NumberOfData;

            return this.Ymean;
        }

        /// <summary>
        /// Checks a parameter for valid range.
        /// </summary>
        /// <param name="paramName">Name of the param.</param>
        /// <param name="value">The value.</param>
        /// <param name="min">The min.</param>
        /// <param name="max">The max.</param>
        private void ParameterRangeCheck(string paramName, double value, double min, double max)
        {
            // NaN is tested explicitly because every comparison with NaN is false. Without it, a
            // NaN value such as the default mixing factor would pass any range check.
            if (double.IsNaN(value) || value < min || value > max)
            {
                // The bounds are inclusive. For example, Outlier Criterion 1.0 against [0.001,
                // 0.999] produces "Outlier Criterion(1) is out of range [0.001, 0.999]".
                string messageText = paramName + "(" + value + ") is out of range [" + min + ", " + max + "]";
                this.validationFailureMessages.Add(new Message(ErrorCode.InputParameterOutOfRange, messageText));
            }
        }

        #endregion
    }
}
