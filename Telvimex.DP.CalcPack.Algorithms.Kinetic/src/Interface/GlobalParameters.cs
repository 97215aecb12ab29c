/*
 * Holds the configuration shared by the kinetic calculation: step cycles, crosstalk factors and
 * their projection limits, spectra, titer methods with their coefficient matrix, cropping bounds
 * and the iteration limit. The constructor sizes the arrays with five or six entries and sets
 * defaults, and Validate is to run once the caller has filled in the values. Validate throws a
 * Message with ErrorCode.InputParameterInvalid at the first bad value and also derives state: the
 * per-channel CrosstalkRegressionRequired flags, AutoFluorescenceSubtractionEnabled, and a
 * MaxNumberOfIterations of 0 replaced by 30.
 */
using System;
using System.Collections.Generic;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.ErrorHandling;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface
{
    public class GlobalParameters
    {
        #region enums

        /// <summary>
        /// Each dual channel value is its single channel counterpart plus 10, and TiterCalculator
        /// treats each such pair alike.
        /// </summary>
        public enum TiterMethod
        {
            None = 0,
            SingleChannelOneParameter = 1,          /*!< Calculate one parameter function */
            SingleChannelTwoParameter = 2,          /*!< Calculate two parameter descending function */
            SingleChannelPolynomial = 3,            /*!< Calculate polynomial function */
            SingleChannelRcm2 = 4,                  /*!< Calculate two parameter RCM function */
            SingleChannelDirect = 5,                /*!< Calculates using exponent instead of cycle number */
            SingleChannelBump = 6,                  /*!< Bump function calculation */
            SingleChannelSnake = 7,                 /*!< Snake function calculation */

            DualChannelOneParameter = 11,           /*!< Calculate dual channel one parameter function */
            DualChannelTwoParameter = 12,           /*!< Calculate dual channel two parameter descending */
            DualChannelPolynomial = 13,             /*!< Calculate dual channel polynomial function */
            DualChannelRcm2 = 14,                   /*!< Calculate dual channel two parameter RCM function */
            DualChannelDirect = 15,                 /*!< Calculates using exponent instead of cycle number */
            DualChannelBump = 16,                   /*!< Bump function calculation */
            DualChannelSnake = 17,                  /*!< Snake function calculation */
        }
        #endregion

        #region properties

        /// <summary>
        /// Cycles that ModelController.JumpCorrection skips when searching for a step; both default
        /// to 0.
        /// </summary>
        public int StepCycle { get; set; }
        public int ReverseStepCycle { get; set; }
        /// <summary>
        /// Validate accepts only values from 0 to 1; the default is 1.0.
        /// </summary>
        public double MaxValidSignalProjectionNumber { get; set; }

        public double[] BlankSignalSpectrum { get; set; }
        public double[] DyeSignalSpectrum { get; set; }

        public int CrosstalkMethod { get; set; }
        /// <summary>
        /// Two rows of five factors; Validate requires each row 0 factor plus the next column's row
        /// 1 factor to stay below 1.
        /// </summary>
        public double[][] CrosstalkFactors { get; set; }
        public double[][] CrosstalkFactorsNormalized { get; set; }
        /// <summary>
        /// Four rows of six values, one column per channel; Validate treats rows 0 and 2 and rows 1
        /// and 3 as lower and upper pairs.
        /// </summary>
        public double[][] CrosstalkFactorsProjectionLimits { get; set; }
        /// <summary>
        /// Derived by Validate, which overwrites each of the six entries.
        /// </summary>
        public bool[] CrosstalkRegressionRequired { get; set; }

        public int[] QualitativeResultMethod { get; set; }
        public TiterMethod[] QuantificationMethod { get; set; }
        public double[][] QuantificationParameters { get; set; }
        public int[] InternalControlChannels { get; set; }

        public List<OutputCurveConfiguration> DesiredOutputCurves { get; set; }

        public double InputCroppingBoundaryLow { get; set; }
        public double InputCroppingBoundaryHigh { get; set; }

        /// <summary>
        /// A value of -1 turns off regression in ModelController and crosstalk regression in
        /// Validate, and Validate replaces 0 with 30.
        /// </summary>
        public int MaxNumberOfIterations { get; set; }

        /// <summary>
        /// Set to true by Validate when a channel has both spectra non-zero; Validate never sets it
        /// back to false.
        /// </summary>
        public bool AutoFluorescenceSubtractionEnabled { get; set; }

#endregion

#region constructors

        /// <summary>
        /// Constructor allocates arrays and initialize properies
        /// </summary>
        public GlobalParameters()
        {
            // Starts with one default output curve configuration rather than an empty list.
            this.DesiredOutputCurves = new List<OutputCurveConfiguration>();
            this.DesiredOutputCurves.Add(new OutputCurveConfiguration());
            this.CrosstalkMethod = 0;
            this.StepCycle = 0;
            this.ReverseStepCycle = 0;

            this.MaxValidSignalProjectionNumber = 1.0;
            this.CrosstalkFactors = new double[2][];
            this.CrosstalkFactors[0] = new double[5];
            this.CrosstalkFactors[1] = new double[5];

            // Left null by the constructor, unlike the other crosstalk arrays.
            this.CrosstalkFactorsNormalized = null;

            this.CrosstalkFactorsProjectionLimits = new double[4][];
            this.CrosstalkFactorsProjectionLimits[0] = new double[6];
            this.CrosstalkFactorsProjectionLimits[1] = new double[6];
            this.CrosstalkFactorsProjectionLimits[2] = new double[6];
            this.CrosstalkFactorsProjectionLimits[3] = new double[6];

            this.BlankSignalSpectrum = new double[6];
            this.DyeSignalSpectrum = new double[6];

            this.QualitativeResultMethod = new int[6];
            this.QuantificationMethod = new TiterMethod[6];
            this.InternalControlChannels = new int[6];

            this.QuantificationParameters = new double[6][];
            for (int i = 0; i < this.QuantificationParameters.Length; i++)
            {
                this.QuantificationParameters[i] = new double[6];
            }

            this.InputCroppingBoundaryLow = 0.0;
            // Positive infinity leaves no finite upper bound.
            this.InputCroppingBoundaryHigh = double.PositiveInfinity;

            // Default iteration limit, the same 30 that Validate substitutes for 0.
            this.MaxNumberOfIterations = 30;

            this.CrosstalkRegressionRequired = new bool[6];

            this.AutoFluorescenceSubtractionEnabled = false;
        }

#endregion

#region methods

        /// <summary>
        /// Validates input parameters
        /// </summary>
        /// <param name="numberOfChannels">Available number of assay specific channels (like FAM, JOE etc.)</param>
        public void Validate(int numberOfChannels)
        {
            // Compares each column i from 0 to 3 with its right neighbour: for example a row 0
            // factor of 0.3 at i = 1 and a row 1 factor of 0.7 at i = 2 sum to 1.0 and throw.
            for (int i = 0; i < CrosstalkFactors[0].Length - 1; i++)
            {
                if (CrosstalkFactors[1][i + 1] + CrosstalkFactors[0][i] >= 1)
                {
                    throw (new Message(ErrorCode.InputParameterInvalid, OutputMessages.InvalidParameterNceMatrix));
                }
            }

            // The two factors without a partner in the loop, row 1 of the first column and row 0
            // of the last, must each stay below 1 on their own.
            if (CrosstalkFactors[1][0] >= 1 || CrosstalkFactors[0][4] >= 1)
            {
                throw (new Message(ErrorCode.InputParameterInvalid, OutputMessages.InvalidParameterNceMatrix));
            }

            if (MaxNumberOfIterations < -1 && MaxNumberOfIterations > 100)
            {
                throw (new Message(ErrorCode.InputParameterInvalid, OutputMessages.InvalidParameterMaxNumberOfIterations));
            }

            for (int i = 0; i < CrosstalkFactorsProjectionLimits[0].Length; i++)
            {
                // Rows 2 and 3 must be below 0.5 in magnitude, and rows 0 and 1 may not exceed
                // rows 2 and 3; equal values are accepted.
                if ((Math.Abs(CrosstalkFactorsProjectionLimits[2][i]) >= 0.5) ||
                     (CrosstalkFactorsProjectionLimits[0][i] > CrosstalkFactorsProjectionLimits[2][i]) ||
                     (Math.Abs(CrosstalkFactorsProjectionLimits[3][i]) >= 0.5) ||
                     (CrosstalkFactorsProjectionLimits[1][i] > CrosstalkFactorsProjectionLimits[3][i]))
                {
                    throw (new Message(ErrorCode.InputParameterInvalid, OutputMessages.InvalidParameterNceProjections));
                }

                // Bottom NCE Projection = 0.50 and Top = 0.50 for all channels -> no regression required for all channels
                // or 
                // Bottom NCE Projection = 0.50 and Top = 0.50 for one neighbourhood channels -> no regression required for this channel
                CrosstalkRegressionRequired[i] = true;

                if (i == 0)
                {
                    // Channel 0 has only a right neighbour, so only that neighbour's rows 0 and 2
                    // decide; equal values there clear the flag.
                    if ((CrosstalkFactorsProjectionLimits[0][i + 1] == CrosstalkFactorsProjectionLimits[2][i + 1]) ||
                         MaxNumberOfIterations == -1)
                    {
                        CrosstalkRegressionRequired[i] = false;
                    }
                }
                else if (i == 5)
                {
                    // The last channel, index 5, depends only on its left neighbour's rows 1 and
                    // 3.
                    if ((CrosstalkFactorsProjectionLimits[1][i - 1] == CrosstalkFactorsProjectionLimits[3][i - 1]) ||
                         MaxNumberOfIterations == -1)
                    {
                        CrosstalkRegressionRequired[i] = false;
                    }
                }
                else
                {
                    // Middle channels clear the flag only when both neighbours have equal limits,
                    // so one equal pair alone keeps regression on; a MaxNumberOfIterations of -1
                    // clears the flag in every branch.
                    if ((CrosstalkFactorsProjectionLimits[0][i + 1] == CrosstalkFactorsProjectionLimits[2][i + 1] &&
                          CrosstalkFactorsProjectionLimits[1][i - 1] == CrosstalkFactorsProjectionLimits[3][i - 1]) ||
                         MaxNumberOfIterations == -1)
                    {
                        CrosstalkRegressionRequired[i] = false;
                    }
                }
            }

            // Runs after the -1 checks above, so 0 means the default limit rather than disabling
            // anything.
            if (MaxNumberOfIterations == 0)
            {
                MaxNumberOfIterations = 30;
            }

            for (int i = 0; i < QuantificationMethod.Length; i++)
            {
                // Each internal control channel must lie from 0 to numberOfChannels inclusive; the
                // loop count comes from QuantificationMethod, so InternalControlChannels needs at
                // least that many entries.
                if ((InternalControlChannels[i] < 0) || (InternalControlChannels[i] > numberOfChannels))
                {
                    throw (new Message(ErrorCode.InputParameterInvalid, OutputMessages.InvalidParameterQsChannelNumber));
                }
            }

            if (MaxValidSignalProjectionNumber < 0 || MaxValidSignalProjectionNumber > 1)
            {
                throw (new Message(ErrorCode.InputParameterInvalid, OutputMessages.InvalidParameterSpnCriterion));
            }

            for (int i = 0; i < BlankSignalSpectrum.Length; i++)
            {
                // Returns at the first channel with both spectra non-zero, the last check in this
                // method; a zero in either spectrum for every channel leaves the flag as it was.
                if (BlankSignalSpectrum[i] != 0 && DyeSignalSpectrum[i] != 0)
                {
                    AutoFluorescenceSubtractionEnabled = true;
                    return;
                }
            }
        }

#endregion
    }
}
