/*
 * Wraps one chosen curve model behind the ModelBase interface so the Marquardt regression can fit
 * any model through a single object, and keeps track of which fitted model scores best. SetModel
 * picks a model from ModelsContainer into ActualModel, after which the overridden members forward
 * evaluation, adjustment and rollback to it. DoRegression runs SetModel, the Marquardt fit and
 * CompareAndSaveIfBestModel in that order, and the best model, its scores and its index end up in
 * Output. JumpCorrection uses that stored optimal model to find and remove a step in the measured
 * Y values, and ProjectionLimits holds fixed bounds grouped by rule number, with the Rule4 bounds
 * looked up per model id.
 */
using System.Collections.Generic;
using System.Linq;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.ErrorHandling;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation.Models
{

    /// <summary>
    /// This class serves as an interface to all real models and to the regression tool.
    /// </summary>
    public class ModelController : ModelBase
    {
        /// <summary>
        /// Fitting engine created once in the constructor and reused by every DoRegression call.
        /// </summary>
        private Marquardt marquardt;

        #region properties

        /// <summary>
        /// Model that the forwarding members delegate to; it is null after construction, so
        /// SetModel or SetOptimalModel must run before any of them is called.
        /// </summary>
        public ModelBase ActualModel { get; private set; }
        /// <summary>
        /// Id of the model last saved as best by CompareAndSaveIfBestModel; SetOptimalModel passes
        /// it to SetModel as the container index.
        /// </summary>
        internal int OptimalModelClassIndex { get; private set; }

        #endregion

        #region members

        /// <summary>
        /// Looks for one sudden step in the data by scanning residuals against Output.OptimalModel,
        /// so a fit must have set OptimalModel first. Returns true and changes Input.Y in place
        /// when the largest step found exceeds the threshold, otherwise leaves the data as it is
        /// and returns false.
        /// </summary>
        public bool JumpCorrection()
        {
            // max holds the signed m of the strongest candidate so far and max_cycle its index;
            // they stay 0 and -1 when no index qualifies.
            double max = 0.0;
            int max_cycle = -1;
            // Runs from 2 up to Length - 5 so that i - 1 and i + 2 are valid indices; each index
            // is tested as the last point before a step.
            for (int i = 2; i < Input.X.Length - 4; i++)
            {
                // Indices whose cycle equals either configured step cycle are not tested.
                if (Input.X[i] == Input.GlobalParameters.StepCycle || Input.X[i] == Input.GlobalParameters.ReverseStepCycle)
                {
                    continue;
                }
                // Residuals of the two points up to i are taken as data minus model and those of
                // the next two as model minus data, so a step between i and i + 1 that the fit
                // passes through gives four values of the same sign.
                List<double> equation = new List<double>() { Input.Y[i - 1] - Output.OptimalModel.Value(i - 1), Input.Y[i] - Output.OptimalModel.Value(i), Output.OptimalModel.Value(i + 1) - Input.Y[i + 1], Output.OptimalModel.Value(i + 2) - Input.Y[i + 2] };
                // Positions relative to X[i], each shifted 0.5 toward the gap between i and i + 1;
                // for consecutive cycles they are -0.5, 0.5, 0.5 and 1.5.
                List<double> cycleNumber = new List<double>() { Input.X[i - 1] - Input.X[i] + 0.5, Input.X[i] - Input.X[i] + 0.5, Input.X[i + 1] - Input.X[i] - 0.5, Input.X[i + 2] - Input.X[i] - 0.5 };
                // zuletzt angepasst: von allen Signalen nur die gleichen Vorzeichen haben Einfluss
                bool diffSign = false;
                // Math.Sign returns 0 for an exact zero, so a zero residual next to a non-zero one
                // also counts as a sign change and rejects the index.
                for (int j = 0; j < equation.Count - 1; j++)
                {
                    if (System.Math.Sign(equation[j]) != System.Math.Sign(equation[j + 1]))
                    {
                        diffSign = true;
                        break;
                    }
                }
                if (diffSign) continue;

                double m, n,ritter;
                // Fits the four residuals against the positions; only m is used to rank the index,
                // while n and ritter are not used.
                LinearRegression.DoRegression(cycleNumber.ToArray(), equation.ToArray(), out n, out m, out ritter);
                // Keeps the index with the largest absolute m; on ties the earlier index stays
                // because the comparison is strict.
                if (System.Math.Abs(max) < System.Math.Abs(m))
                {
                    max = m;
                    max_cycle = i;
                }
            }

            // The threshold is JumpCriterion / 2 times the absolute P1 times the absolute
            // RelativeFluorescenceIncrease(); for example 0.2 / 2 * 100 * 1.5 = 15, so a max of 10
            // returns false. With no qualifying index max is 0, which passes this test whenever
            // JumpCriterion is not negative.
            if (System.Math.Abs(max) <= Input.JumpCriterion/2.0 * System.Math.Abs(Output.OptimalModel.P1) * (System.Math.Abs(Output.OptimalModel.RelativeFluorescenceIncrease())))
            {
                return false;
            }

            // Subtracts 2 * max from every Y value up to and including max_cycle, the same amount
            // stored in JumpHeight below.
            for (int j = 0; j <= max_cycle; j++)
            {
                Input.Y[j] = Input.Y[j] - 2 * max;
            }

            // Jump height generation
            this.Output.JumpHeight = 2*max;
            // JumpCycle records the X value, not the array index, of the last point before the
            // step.
            this.Output.JumpCycle = this.Input.X[max_cycle];

            return true;
        }


        #endregion

        #region constructors

        /// <summary>
        /// Constructor to create model class and fill input class
        /// </summary>
        /// <param name="input"></param>
        public ModelController(Interface.Input input)
            : base(input, new Interface.Output(input), null)
        {
            // Id 0 marks the controller itself; CompareAndSaveIfBestModel never saves a model
            // whose Id is 0.
            Id = 0;
            // Input is prepared here, before any model is selected or fitted.
            Input.Initialize();

            marquardt = new Marquardt();
            ActualModel = null;
        }
        #endregion

        #region methods

        /// <summary>
        /// Fixed upper bound of 11 regardless of the active model; GetNumberOfParameters gives the
        /// active model's own count.
        /// </summary>
        public virtual int GetMaximalNumberOfParameters()
        {
            return 11;
        }

        public override int GetNumberOfParameters()
        {
            return ActualModel.GetNumberOfParameters();
        }

        public virtual void SetOptimalModel()
        {
            SetModel(OptimalModelClassIndex);
        }

        /// <summary>
        /// Takes the model at index id of ModelsContainer and copies its Parameters and Id onto the
        /// controller, so the controller reports itself as that model.
        /// </summary>
        public virtual void SetModel(int id)
        {
            ActualModel = ModelsContainer[id];
            Parameters = ModelsContainer[id].Parameters;
            Id = ActualModel.Id;
        }

        /// <summary>
        /// regression crossing
        /// </summary>
        /// <param name="modelId"></param>
        public virtual void DoRegression(int modelId)
        {
            // Order matters: the model must be selected before the fit, and the comparison reads
            // the criterion and merit values from ActualModel after the fit.
            SetModel(modelId);
            marquardt.DoRegression(this);
            CompareAndSaveIfBestModel();
        }

        public virtual void CompareAndSaveIfBestModel()
        {
            // Saves the active model when its last Schwarz criterion is lower than the stored one,
            // or when the stored value is exactly 0.0, which counts as nothing saved yet. For
            // example a stored 120.5 is replaced by a model value of 118.2 but not by 125.0.
            if (ActualModel != null && ActualModel.Id != 0 && (Output.SchwarzInformationCriterion > ActualModel.LastSchwartzInformationCriterionValue || Output.SchwarzInformationCriterion == 0.0))
            {
                Output.OptimalModel = ActualModel;
                Output.SchwarzInformationCriterion = ActualModel.LastSchwartzInformationCriterionValue;
                Output.MeritValue = ActualModel.LastMeritValue;
                Output.NumberOfIterations = ActualModel.Iterations;
                // Uses the MeritValue just assigned; with merit 8, 40 data points and 8 parameters
                // this gives sqrt(8 / 32) = 0.5.
                Output.StandardErrorModelFit = System.Math.Sqrt((Output.MeritValue / (Input.NumberOfData - Output.OptimalNumberOfParameters)));

                OptimalModelClassIndex = ActualModel.Id;

                // A model that completed its regression clears any earlier zero-determinant
                // message from the output list.
                if (ActualModel.CompleteRegression)
                {
                    Output.MessageList.Remove(ErrorCode.ZeroMatrixDeterminant);
                }
            }
        }

        /// <see cref="ModelBase.Adjust"/>
        public override void Adjust(double[] difference)
        {
            // This and the members below pass straight through to ActualModel, which lets
            // Marquardt work on whichever model SetModel chose by way of the controller.
            ActualModel.Adjust(difference);
        }

        /// <see cref="ModelBase.Rollback"/>
        public override void Rollback()
        {
            ActualModel.Rollback();
        }

        /// <see cref="ModelBase.Initialize"/>
        public override void Initialize()
        {
            ActualModel.Initialize();
        }

        /// <see cref="ModelBase.CalculateSchwartzInformationCriterion"/>
        public override void CalculateSchwartzInformationCriterion()
        {
            ActualModel.CalculateSchwartzInformationCriterion();
        }

        /// <see cref="ModelBase.CalculateMeritValue"/>
        public override double CalculateMeritValue()
        {
            return ActualModel.CalculateMeritValue();
        }

        /// <see cref="ModelBase.Projection"/>
        public override void Projection()
        {
            ActualModel.Projection();
        }

        /// <see cref="ModelBase.Value"/>
        public override double Value(double x)
        {
            return ActualModel.Value(x);
        }

        public override double StepCorrectedValue(double x)
        {
            return ActualModel.StepCorrectedValue(x);
        }

        /// <see cref="ModelBase.Derivatives"/>
        public override double[] Derivatives(double x)
        {
            return ActualModel.Derivatives(x);
        }

        public override double SimpleDerivativeX(double x)
        {
            return ActualModel.SimpleDerivativeX(x);
        }

        public override double DerivativeX(double x)
        {
            return ActualModel.DerivativeX(x);
        }

        /// <see cref="ModelBase.StandardErrorX"/>
        public override double StandardErrorX(double x)
        {
            return ActualModel.StandardErrorX(x);
        }

        public override double SecondDerivativeX(double x)
        {
            return ActualModel.SecondDerivativeX(x);
        }

        public virtual bool RegressionRequired()
        {
            // Regression runs only when MaxNumberOfIterations is 0 or more and the input does not
            // ask to skip it, so -1 turns fitting off; the limit is read through ActualModel, so a
            // model must be set.
            return ActualModel.Input.GlobalParameters.MaxNumberOfIterations >= 0 && !Input.SkipRegression;
        }

        #endregion
    }

    internal static class ProjectionLimits
    {
        // Projection limits based on Rule 4 of the curve and target analysis
        internal static class Rule4
        {
            /// <summary>
            /// Keyed by parameter name; each entry has two rows, lower limits at index 0 and upper
            /// limits at index 1, with one column per model id from 1 to 6 and NaN where no limit
            /// is given for that model.
            /// </summary>
            private static Dictionary<string, double[][]> limits;

            static Rule4()
            {
                limits = new Dictionary<string, double[][]>();

                // These values are taken from the spreadsheet
                // first index = parameter [rows], second index = model id [cols]

                // P4
                //              M1		M2	    M3	   M4	  M5	 M6
                // Bottom:     0.22    0.1	    0.41   0.22	0.1	   0.1
                // Top:        1.39    1.39    1.39   1.39   1.39   1.39

                limits.Add("p4", new double[][] {
                    new double[] { 0.22d, 0.1d, 0.41d, 0.22d, 0.1d, 0.1d },
                    new double[] { 1.39d, 1.39d, 1.39d, 1.39d, 1.39d, 1.39d } 
                });

                // P6
                //                  M1  M2	M3	 M4	 M5	 M6
                // Bottom:     -    0.1 0.22 -    0.1 0.1
                // Top:        -    1.39 1.39 -    1.39 1.39

                limits.Add("p6", new double[][] {
                    new double[] { double.NaN, 0.1d, 0.22d, double.NaN, 0.1d, 0.1d },
                    new double[] { double.NaN, 1.39d, 1.39d, double.NaN, 1.39d, 1.39d } 
                });

                // P9
                //                  M1  M2	M3	 M4	 M5	 M6
                // Bottom:          -   -   -    0.1  0.1 0.1
                // Top:             -   -   -    0.7  1.1 1.39

                limits.Add("p9", new double[][] {
                    new double[] { double.NaN, double.NaN, double.NaN, 0.1d, 0.1d, 0.1d },
                    new double[] { double.NaN, double.NaN, double.NaN, 0.7d, 1.1d, 1.39d } 
                });
            }

            /// <summary>
            /// Procedure which constitutes Rule 4 of the curve and target analysis, namely whether
            /// a damping factor remains withing bounds to obtain accurate results
            /// </summary>
            /// <param name="parameterName">Either "p4", "p6", or "p9"</param>
            /// <param name="modelID">ModelID</param>
            /// <returns>The lower limit</returns>
            internal static double GetLowerLimit(string parameterName, int modelID)
            {
                // Model ids are 1-based, so id 4 reads column 3 and GetLowerLimit("p9", 4) returns
                // 0.1. A key other than p4, p6 or p9, or an id outside 1 to 6, throws from the
                // dictionary or the array.
                return limits[parameterName][0][modelID - 1];
            }

            /// <summary>
            /// Procedure which constitutes Rule 4 of the curve and target analysis, namely whether
            /// a damping factor remains withing bounds to obtain accurate results
            /// </summary>
            /// <param name="parameterName">Either "p4", "p6", or "p9"</param>
            /// <param name="modelID">ModelID</param>
            /// <returns>The upper limit</returns>
            internal static double GetUpperLimit(string parameterName, int modelID)
            {
                // Same lookup on the upper row; GetUpperLimit("p9", 5) returns 1.1, and
                // GetUpperLimit("p6", 1) returns NaN.
                return limits[parameterName][1][modelID - 1];
            }
        }

        /// <summary>
        /// Plain constant bounds named by rule number; unlike Rule4 they are the same for every
        /// model.
        /// </summary>
        internal static class Rule1
        {
            internal const double P2Low = -0.01;
            internal const double P2High = 0.04;
        }

        internal static class Rule2
        {
            internal const double P1Low = 1e-8;
            internal const double P1High = 1e-8;
            internal const double P3Low = 1e-6;
            internal const double P8Low = 1e-6;
        }

        internal static class Rule6
        {
            internal const double MinS = 0.1;
            internal const double MaxS = 1.61;
        }

        internal static class Rule7
        {
            internal const double MinGrowthAtZero = 0.05;
            internal const double P4High = 1.1;
        }
    }
}
