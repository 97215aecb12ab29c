/*
 * Fits a double sigmoid or a straight line to a series of y values and derives Ct, the position
 * where the fitted curve's second derivative peaks, along with baseline intercept, slope and
 * amplitude. ComputeCurvature drives the work. It validates the limits, trims the data after a
 * detected decline and gets coefficients from ModelFit. It then locates Ct with CtCalculation and
 * hands off to ExpertSystem. ExpertSystem's range, amplitude, data-range and R² checks add to the
 * shared _flags list and may overwrite ct with -3 or -1. The output properties read the fields
 * that ComputeCurvature leaves behind, so they are meaningful only after it has run.
 */
using System;
using System.Collections.Generic;

namespace Telvimex.DP.CalcPack.Algorithms.LibMath
{
    public partial class DoubleSigmoidCurvatureCore
    {
        #region Member Variables
        private const int _numberOfCoefficients = 5;

        private double _afiMinimum;
        private double _interceptMinimum;
        private double _interceptMaximum;
        private double _slopeMinimum;
        private double _slopeMaximum;
        /// <summary>
        /// Result position; -3 marks a failed analysis (bad inputs, math or regression failure,
        /// intercept or slope out of range) and -1 marks a curve with no usable Ct.
        /// </summary>
        private double ct;
        /// <summary>
        /// Flags accumulate through ComputeCurvature and ExpertSystem, and ExpertSystem reads them
        /// back to decide the final ct.
        /// </summary>
        private List<FlagModes> _flags;
        private double[] _coefficients;
        /// <summary>
        /// Replaced by a shorter copy when a decline is detected, so it may hold fewer points than
        /// were supplied.
        /// </summary>
        private double[] _yData;
        private double[] _xData;
        private double[] _normalizedCurve;
        /// <summary>
        /// Can shrink during decline correction, and later steps (Ct search range, normalized curve
        /// length) use the shrunk value.
        /// </summary>
        private int _numberOfPoints;
        private double _elbowMinimum;
        private double _elbowMaximum;
        private double _rSquared;
        /// <summary>
        /// Values below 4 get a Ct search, while 4 forces ct to -1 without searching.
        /// </summary>
        private int _selectedModel;
        private double _weightCut;
        private int _maxIterations;
        private double _tolerance;
        /// <summary>
        /// A value of 1 selects unweighted regression and R²; any other value is passed with
        /// _baselineStart to the weighted routines.
        /// </summary>
        private int _weightingMethod;
        private int _baselineStart;
        private double _minimumRSquared;
        /// <summary>
        /// When true, positions come from _xData instead of the 1-based point index, and
        /// NormalizedCurve returns null.
        /// </summary>
        private bool _useXData;

        /// <summary>
        /// ExpertSystem maps InterceptOutOfRange and SlopeOutOfRange to ct = -3, and AFIminFailure,
        /// DataRangeFailure, CurveFitFailure and ExtremumNotFound to ct = -1; ElbowTooLow/High are
        /// only added when ct stays positive.
        /// </summary>
        public enum FlagModes
        {
            InputsOutOfRange,
            RegressionFailure,
            LineModel,
            MathError,
            ExtremumNotFound,
            InterceptOutOfRange,
            SlopeOutOfRange,
            ElbowTooLow,
            ElbowTooHigh,
            AFIminFailure,
            DataRangeFailure,
            CurveFitFailure,
            DeclineCorrected,
        };
        #endregion

        #region Outputs
        public double[] Curve
        {
            get
            {
                // Returns the stored array itself, so a caller that edits it changes this object's
                // result.
                return _normalizedCurve;
            }
        }

        public double Ct
        {
            get { return ct; }
        }

        public double BLIntercept
        {
            get
            {
                // When a Ct beyond 5 exists, the baseline is taken from the raw data as the median
                // of the first five y values rather than from the fitted intercept.
                if (ct > 5)
                {
                    double[] median = new double[5];
                    Array.Copy(_yData, median, 5);
                    return Statistics.Median(median);
                }
                else
                    return _coefficients[0];
            }
        }

        public double BLSlope
        {
            get { return _coefficients[1]; }
        }

        public double AFIRaw
        {
            get { return _coefficients[2]; }
        }

        public double AFINorm
        {
            get
            {
                // Divides the amplitude by the absolute intercept, with a floor of 1 so small
                // baselines are not inflated: intercept 0.4 gives factor 1 and the raw amplitude,
                // and intercept -200 gives amplitude / 200.
                double normalizationFactor = Math.Abs(_coefficients[0]);

                if (normalizationFactor < 1)
                    normalizationFactor = 1;

                return _coefficients[2] / normalizationFactor;
            }
        }

        public List<FlagModes> Flags
        {
            get { return _flags; }
        }

        public double[] Coefficients()
        {
            // Returns the internal array by reference, not a copy.
            return _coefficients;
        }

        public double RSquared
        {
            get { return _rSquared; }
        }
        #endregion

        #region Methods
        public void ComputeCurvature(double HighestPointThreshold)
        {
            #region Check Inputs

            //Input checks
            if (!InputsInRange(_numberOfPoints, _afiMinimum, _interceptMinimum, _interceptMaximum, _slopeMinimum, _slopeMaximum, _elbowMinimum, _elbowMaximum))
            {
                this._flags.Add(FlagModes.InputsOutOfRange);
                this.ct = -3;
                this._coefficients[0] = double.NaN;
                this._coefficients[1] = double.NaN;
                this._coefficients[2] = double.NaN;
                return;
            }
            #endregion

            #region Decline Correction

            // A returned index of -1 means no decline; otherwise the data is cut just after that
            // index.
            int declineIndex = CurveUtilities.DeclineDetect(_yData, HighestPointThreshold);
            if (declineIndex > -1)
            {
                // Keeps at least eight points (index 7 plus one) after truncation, so the later
                // five-point medians and the six-from-end window in DataRangeCheck still fit.
                if (declineIndex < 7)
                    declineIndex = 7;

                // The original is copied first because _yData is reassigned before the truncated
                // copy is made from it.
                double[] originalData = new double[_numberOfPoints];
                Array.Copy(_yData, originalData, _numberOfPoints);
                _numberOfPoints = declineIndex + 1;
                _yData = new double[_numberOfPoints];
                Array.Copy(originalData, _yData, _numberOfPoints);
                if (_useXData)
                    Array.Resize(ref _xData, _numberOfPoints);
                this._flags.Add(FlagModes.DeclineCorrected);
            }
            #endregion

            #region Fit Model

            _coefficients = ModelFit();

            #endregion

            #region Calculate Ct

            if (_coefficients != null)
            {
                if (_selectedModel < 4)
                {
                    try
                    {
                        // The Ct search starts one position past the baseline start, e.g.
                        // _baselineStart 2 searches from 3 up to _numberOfPoints.
                        int c = 1 + this._baselineStart;
                        ct = CtCalculation(_coefficients, c, _numberOfPoints);
                    }
                    catch
                    {
                        this.ct = -3; //MathError
                        _flags.Add(FlagModes.MathError);
                        // Returning here leaves _normalizedCurve unset for this run.
                        return;
                    }

                    if (ct == -1)
                        this._flags.Add(FlagModes.ExtremumNotFound);
                }
                else if (_selectedModel == 4)
                    this.ct = -1;

                // Runs only with coefficients present, since every check inside reads
                // _coefficients.
                ExpertSystem();
            }
            else if (this._flags.Contains(FlagModes.RegressionFailure))
                this.ct = -3;

            #endregion

            #region Normalized Curve

            // Failed analyses expose the raw (possibly truncated) y data instead of a model curve.
            if (ct == -3)
            {
                _normalizedCurve = new double[_numberOfPoints];
                Array.Copy(_yData, _normalizedCurve, _numberOfPoints);
            }
            else
                this._normalizedCurve = NormalizedCurve(_coefficients, _numberOfPoints);

            #endregion
        }

        private bool InputsInRange(int numberOfPoints, double afiMinimum, double interceptMinimum, double interceptMaximum, double slopeMinimum, double slopeMaximum, double elbowMinimum, double elbowMaximum)
        {
            // Every range must be strictly non-empty: equal minimum and maximum bounds are
            // rejected, as are fewer than 7 points or a negative AFI minimum.
            if (numberOfPoints >= 7)
                if (interceptMaximum > interceptMinimum)
                    if (slopeMaximum > slopeMinimum)
                        if (elbowMaximum > elbowMinimum)
                            return afiMinimum >= 0;

            return false;
        }

        private static bool NeedsScaling(double a)
        {
            // Strictly between 0.01 and 1; values like 0.5 trigger rescaling, while 0.01, 1 or
            // larger baselines leave the data as is.
            return a < 1 && a > 0.01;
        }

        /// <summary>
        /// Builds a seven-element starting guess from the data and fitType, runs
        /// Levenberg-Marquardt on possibly rescaled data, then maps the first three coefficients
        /// back to the original scale.
        /// </summary>
        private bool FitDoubleSigmoid(double[] data, out double[] coefficients, out double residual, int fitType)
        {
            double[] workData = new double[data.Length];
            Array.Copy(data, workData, data.Length);

            double[] firstPoints = new double[5];
            Array.Copy(workData, firstPoints, 5);
            // The absolute median of the first five points sets the scale; e.g. first points 0.5,
            // 0.4, 0.6, 0.45, 0.55 give scale 0.5, so the data is multiplied by 2 before fitting.
            double scale = Math.Abs(Statistics.Median(firstPoints));

            if (NeedsScaling(scale))
                workData = Vector.Multiply(workData, 1 / scale);

            double[] sortedData = new double[workData.Length];
            Array.Copy(workData, sortedData, workData.Length);
            Array.Sort(sortedData);

            double mean = Statistics.Mean(workData);

            //Initial guesses
            double[] median = new double[7];
            // Third-smallest value as the starting baseline, which stays off the single lowest
            // outliers.
            median[0] = sortedData[2];
            median[1] = 0.01;
            median[4] = double.NaN;

            for (int index = 0; index < workData.Length; index++)
            {
                if (workData[index] >= mean)
                {
                    // The first position whose value reaches the mean starts both transition
                    // positions, slots 4 and 6.
                    median[4] = _useXData ? _xData[index] : index + 1;
                    break;
                }
            }

            // Fallback when no point compares >= mean (e.g. a NaN mean): two-thirds of the series
            // length.
            if (double.IsNaN(median[4]))
                median[4] = 0.6666666666666666 * workData.Length;

            median[6] = median[4];

            switch (fitType)
            {
                case 1:
                    // Amplitude guess is the fourth-largest minus the third-smallest value, which
                    // leaves out a few extremes at each end; fit type 1 adds 2 to it.
                    median[2] = sortedData[workData.Length - 4] - sortedData[2] + 2;
                    median[3] = 0.1;
                    median[5] = 0.7;
                    break;

                case 2:
                    median[2] = sortedData[workData.Length - 4] - sortedData[2];
                    median[3] = 1;
                    median[5] = 0.4;
                    break;

                case 3:
                    median[2] = sortedData[workData.Length - 4] - sortedData[2];
                    median[3] = 0.35;
                    median[5] = 0.25;
                    break;

                case 4:
                    // Fit type 4 starts from the full min-to-max range with zero slope and
                    // log-valued rate guesses.
                    median[0] = sortedData[0];
                    median[1] = 0;
                    median[2] = sortedData[workData.Length - 1] - sortedData[0];
                    median[3] = Math.Log(1.8);
                    median[5] = Math.Log(1.2);
                    break;

                default:
                    // Only fit types 1 to 4 are accepted.
                    throw new ArgumentOutOfRangeException();
            }

            bool success = false;
            double[] x = null;
            double fitResidual = 0;

            try
            {
                if (_useXData)
                {
                    CurveData.XYData xyData = default(CurveData.XYData);
                    xyData.X = _xData;
                    xyData.Y = workData;

                    DoubleSigmoidFunction ds = new DoubleSigmoidFunction();
                    success = LevenbergMarquardt.NonlinearRegress(new LevenbergMarquardt.FunctionalDelegate(ds.DoubleSigmoidWithX),
                        median, new VectorPair(xyData.X, xyData.Y), _maxIterations, _tolerance, out x, out fitResidual);
                }
                else if (_weightingMethod == 1)
                {
                    DoubleSigmoidFunction ds = new DoubleSigmoidFunction();
                    success = LevenbergMarquardt.NonlinearRegress(new LevenbergMarquardt.FunctionalDelegate(ds.DoubleSigmoid),
                        median, workData, _maxIterations, _tolerance, out x, out fitResidual);
                }
                else
                {
                    var fitSelection = new WeightedDoubleSigmoidFunction(_weightingMethod, _baselineStart);
                    success = LevenbergMarquardt.NonlinearRegress(new LevenbergMarquardt.WeightedFunctionalDelegate(fitSelection.DoubleSigmoid),
                        median, workData, _maxIterations, _tolerance, out x, out fitResidual);
                }
            }
            catch
            {
                // Any exception from the regression is reported as a failed fit, not thrown to the
                // caller.
                success = false;
            }

            if (NeedsScaling(scale) && x != null)
            {
                // Only the intercept, slope and amplitude scale with y; the position and rate
                // slots are left unchanged.
                x[0] *= scale;
                x[1] *= scale;
                x[2] *= scale;
            }

            coefficients = x;
            // The regression's residual value is squared before being returned.
            residual = fitResidual * fitResidual;
            return success;
        }

        /// <summary>
        /// Same rescaling as FitDoubleSigmoid, so the two candidates' residuals are both measured
        /// on the scaled data.
        /// </summary>
        private bool FitLine(double[] data, out double[] coefficients, out double residual)
        {
            double[] workData = new double[data.Length];
            Array.Copy(data, workData, data.Length);

            double[] firstPoints = new double[5];
            Array.Copy(workData, firstPoints, 5);
            double scale = Math.Abs(Statistics.Median(firstPoints));

            if (NeedsScaling(scale))
                workData = Vector.Multiply(workData, 1 / scale);

            PolynomialFit lineModel = new PolynomialFit(1, workData.Length);

            double[] xValues;
            if (_useXData)
                xValues = _xData;
            else
            {
                xValues = new double[workData.Length];
                for (int i = 0; i < workData.Length; i++)
                    xValues[i] = i + 1;
            }

            try
            {
                lineModel.Optimize(xValues, workData);
            }
            catch
            {
                coefficients = null;
                residual = double.PositiveInfinity;
                return false;
            }

            // Seven slots to match the double sigmoid layout; only intercept and slope are filled,
            // and the rest stay zero.
            coefficients = new double[7];
            coefficients[0] = lineModel.Coefficients[0];
            coefficients[1] = lineModel.Coefficients[1];

            residual = 0;
            for (int i = 0; i < workData.Length; i++)
            {
                // The residual is summed on the scaled data before the coefficients are scaled
                // back.
                double dif = coefficients[0] + xValues[i] * coefficients[1] - workData[i];

                residual += dif * dif;
            }

            if (NeedsScaling(scale))
            {
                coefficients[0] *= scale;
                coefficients[1] *= scale;
            }

            return true;
        }

        /// <summary>
        /// Picks the model with the lowest AIC, returning -1 on any length mismatch or calculation
        /// error.
        /// </summary>
        public int ModelComparison(int numberOfModels, double[] errorVector, int[] degreesOfFreedomVector, int[] lengthVector, int biasIndex, double biasValue)
        {
            if (errorVector.Length != numberOfModels) return -1;
            if (degreesOfFreedomVector.Length != numberOfModels) return -1;
            if (lengthVector.Length != numberOfModels) return -1;

            double[] AICVector = new double[numberOfModels];
            for (int i = 0; i < numberOfModels; i++)
            {
                try
                {
                    AICVector[i] = Statistics.AIC(errorVector[i], degreesOfFreedomVector[i], lengthVector[i]);
                }
                catch
                {
                    return -1;
                }
            }

            if (biasIndex >= 0 && biasIndex < numberOfModels)
                AICVector[biasIndex] += biasValue;

            try
            {
                return Utility.MinIndex(AICVector);
            }
            catch
            {
                return -1;
            }
        }

        public static double CtCalculation(double[] coefficients, int xmin, int length)
        {
            double ct;

            // Searches between xmin and length on the double sigmoid second-derivative function to
            // place Ct.
            ct = FindMaximum.SuccessiveApproximate(new FindMaximum.RootFindingDelegate(DoubleSigmoidFunction.DoubleSigmoidSecondDerivativeCalculation), xmin, length, 1, 0.0001, coefficients);

            // A result outside [xmin, length], beyond a 1e-7 allowance for rounding at the ends,
            // is reported as -1.
            if (ct < xmin - 0.0000001 || ct > length + 0.0000001) ct = -1;

            return ct;
        }

        /// <summary>
        /// Computes R² between the data and the fitted curve, and flags CurveFitFailure when it
        /// falls below _minimumRSquared.
        /// </summary>
        public void StatisticalChecks()
        {
            double[] fitted;

            //Calculate the function with the x values
            if (_useXData)
            {
                fitted = new double[_xData.Length];
                DoubleSigmoidFunction da = new DoubleSigmoidFunction();
                for (int counter = 0; counter < _xData.Length; counter++)
                    fitted[counter] = da.DoubleSigmoid(_xData[counter], this._coefficients);
            }
            else
                fitted = new DoubleSigmoidFunction().DoubleSigmoid(this._coefficients, _yData.Length);

            if (this._weightingMethod == 1)
            {
                #region Unweighted Correlation

                double yMean = Statistics.Mean(_yData);
                double fitMean = Statistics.Mean(fitted);

                double ssyy = Statistics.SumOfSquares(_yData) - _yData.Length * yMean * yMean;
                double ssff = Statistics.SumOfSquares(fitted) - _yData.Length * fitMean * fitMean;
                double ssyf = Statistics.SumOfProducts(_yData, fitted) - _yData.Length * yMean * fitMean;

                this._rSquared = Statistics.RSquare(_yData, fitted);

                double standardError = Math.Sqrt((ssff - ssyf * ssyf / ssyy) / (_yData.Length - 2));
                #endregion
            }
            else
            {
                #region Weighted Correlation

                double[] weights = new double[_yData.Length];
                // Weights depend on the weighting method, the baseline start and the y data,
                // matching the weighted regression.
                LevenbergMarquardt.CalculateWeights(_weightingMethod, _baselineStart, _yData, ref weights);

                double[] xValues = new double[_yData.Length];
                for (int counter = 0; counter < xValues.Length; counter++)
                    xValues[counter] = counter + 1;

                DoubleSigmoidFunction weightedFunction = new DoubleSigmoidFunction();
                // The weighted path evaluates the model at positions 1..n.
                this._rSquared = Statistics.WeightedRSquared(weights, xValues, _yData, new Statistics.FunctionalDelegate(weightedFunction.DoubleSigmoid), this._coefficients, null);
                Statistics.WeightedSumOfSquaresOfError(weights, xValues, _yData, new Statistics.FunctionalDelegate(weightedFunction.DoubleSigmoid), this._coefficients, null);
                #endregion
            }

            if (this._rSquared < this._minimumRSquared)
                this._flags.Add(FlagModes.CurveFitFailure);
        }

        /// <summary>
        /// Flags DataRangeFailure when the end of the curve sits below its start, checked first on
        /// the raw data and then on the fitted curve.
        /// </summary>
        public void DataRangeCheck()
        {
            double[] lastPoints = new double[5];
            double firstValue = 0;
            double lastValue = 0;

            // Takes the five points that end one before the final point.
            Array.Copy(_yData, _yData.Length - 6, lastPoints, 0, 5);

            firstValue = CurveUtilities.Intercept(_yData, _baselineStart);
            lastValue = Statistics.Median(lastPoints);

            if (lastValue < firstValue)
            {
                this._flags.Add(FlagModes.DataRangeFailure);
                // A raw-data failure skips the fitted-curve comparison, so the flag is added at
                // most once here.
                return;
            }

            double[] firstPoints = new double[5];
            DoubleSigmoidFunction da = new DoubleSigmoidFunction();

            for (int i = 0; i < 5; i++)
            {
                if (_useXData)
                {
                    firstPoints[i] = da.DoubleSigmoid(_xData[i], this._coefficients);
                    lastPoints[i] = da.DoubleSigmoid(_xData[_yData.Length - 5 + i], this._coefficients);
                }
                else
                {
                    // Fitted start values are taken just past the baseline start, matching the Ct
                    // search origin.
                    firstPoints[i] = da.DoubleSigmoid(i + 1 + _baselineStart, this._coefficients);
                    lastPoints[i] = da.DoubleSigmoid(_yData.Length - 5 + i, this._coefficients);
                }
            }

            firstValue = Statistics.Median(firstPoints);
            lastValue = Statistics.Median(lastPoints);

            if (lastValue < firstValue)
                this._flags.Add(FlagModes.DataRangeFailure);
        }

        public void ExpertSystem()
        {
            // The fitted amplitude is the value compared with the AFI minimum.
            double AFImin = _coefficients[2];

            // The intercept is not range-checked for already failed analyses, whose BLIntercept
            // would come from NaN or failed coefficients.
            if (this.ct != -3)
            {
                if (BLIntercept < _interceptMinimum || BLIntercept > _interceptMaximum)
                    this._flags.Add(FlagModes.InterceptOutOfRange);
            }

            if (BLSlope < _slopeMinimum || BLSlope > _slopeMaximum)
                this._flags.Add(FlagModes.SlopeOutOfRange);

            // The amplitude and data-range checks apply only to sigmoid fits with an acceptable
            // baseline.
            if (!this._flags.Contains(FlagModes.LineModel) &&
                !this._flags.Contains(FlagModes.InterceptOutOfRange) &&
                !this._flags.Contains(FlagModes.SlopeOutOfRange))
            {
                if (AFImin < _afiMinimum)
                    this._flags.Add(FlagModes.AFIminFailure);

                DataRangeCheck();
            }

            // R² is checked in every case, so CurveFitFailure can also appear alongside baseline
            // failures.
            StatisticalChecks();

            // Baseline failures take precedence and force -3; quality failures only downgrade to
            // -1.
            if (this._flags.Contains(FlagModes.InterceptOutOfRange) || this._flags.Contains(FlagModes.SlopeOutOfRange))
                this.ct = -3;
            else if (this._flags.Contains(FlagModes.AFIminFailure) ||
                     this._flags.Contains(FlagModes.DataRangeFailure) ||
                     this._flags.Contains(FlagModes.CurveFitFailure) ||
                     this._flags.Contains(FlagModes.ExtremumNotFound))
                this.ct = -1;

            // Elbow limits apply only to a surviving positive Ct.
            if (this.ct > 0)
            {
                if (this.ct < _elbowMinimum)
                    this._flags.Add(FlagModes.ElbowTooLow);
                else if (this.ct > _elbowMaximum)
                    this._flags.Add(FlagModes.ElbowTooHigh);
            }
        }

        public double[] NormalizedCurve(double[] coefficients, int length)
        {
            // With explicit X data no normalized curve is produced.
            if (_useXData)
                return null;

            double[] tmpCurve = new double[length];
            var da = new DoubleSigmoidFunction();
            for (int counter = 0; counter < length; counter++)
                tmpCurve[counter] = da.DoubleSigmoidSubtractionWithDivision(counter + 1, coefficients);

            return tmpCurve;
        }
        #endregion Methods
    }
}
