/*
 * Estimates temperatures and temperature changes across an experiment's programs, steps and
 * cycles, for charting its runtime. When an experiment definition is supplied, CreateTempMatrix
 * fills one steps-by-cycles array per program. Each entry holds a step's target temperature, or
 * its first-column gradient temperature. For temperature-gradient steps, the value moves by
 * TemperatureChange each cycle after the delay until it reaches the landing temperature.
 * GetTemperature and GetTemperatureDifference read that matrix. Separately,
 * CalculateTempDifference appends each temperature it is given to a running list whose last entry
 * is ActualTemperature, so callers must call it in run order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Telvimex.LC120.Infrastructure.Interface.Configuration;
using Telvimex.LC120.RunEditor.Interface.ExperimentDefinition;
using ExpD = Telvimex.LC120.RunEditor.Interface.ExperimentDefinition;

namespace Telvimex.LC120.RunEditor.Charting
{
    /// <summary>
    /// Calculator for the runtime of an experiment.
    /// </summary>
    public class TimingCalculator
    {
        #region Fields

        /// <summary>
        /// Null after the parameterless constructor until ExperimentDefinition is set;
        /// CalculateRampRate(Step) reads its DetectionFormat, so that overload needs it set.
        /// </summary>
        private ExperimentDef experimentDefinition;
        /// <summary>
        /// Multiplies every channel integration time in both ramp-rate calculations; it stays 1
        /// unless a configuration supplies another value.
        /// </summary>
        private double intergrationTimeCorrectionFactor;
        /// <summary>
        /// This default of 30 seeds temperatureList in the parameterless constructor; the
        /// configuration constructor replaces both with the configured starting temperature.
        /// </summary>
        private double startTemp = 30;
        /// <summary>
        /// No cap unless a configuration sets one.
        /// </summary>
        private double stepMaxRampRateUp = double.MaxValue;
        /// <summary>
        /// Running history of the temperatures passed to CalculateTempDifferenceAndUpdateTempList,
        /// seeded with the start temperature so that the first difference is measured from it; it
        /// only grows and is not reset when ExperimentDefinition changes.
        /// </summary>
        private List<double> temperatureList;
        /// <summary>
        /// One steps-by-cycles array per program, in the order of experimentDefinition.Programs,
        /// rebuilt from scratch by CreateTempMatrix.
        /// </summary>
        private List<double[,]> temperatureMatrix;

        #endregion Fields

        #region Construction

        /// <summary>
        /// Instantiates a new instance of the <see cref="TimingCalculator"/> class.
        /// </summary>
        public TimingCalculator()
        {
            temperatureMatrix = new List<double[,]>();
            intergrationTimeCorrectionFactor = 1;
            temperatureList = new List<double>();
            // The seed entry keeps the list non-empty, which ActualTemperature and
            // CalculateTempDifferenceAndUpdateTempList rely on when they read the last element.
            temperatureList.Add(startTemp);
        }

        /// <summary>
        /// Instantiates a new instance of the  <see cref="TimingCalculator"/> class with the specified experiment definition.
        /// </summary>
        /// <param name="experimentDefinition">The experiment definition.</param>
        public TimingCalculator(ExperimentDef experimentDefinition) : this()
        {
            this.experimentDefinition = experimentDefinition;

            // Requires a non-null definition, since CreateTempMatrix enumerates its Programs right
            // away.
            CreateTempMatrix();
        }

        /// <summary>
        /// Instantiates a new instance of the  <see cref="TimingCalculator"/> class with the specified experiment definition and constraint configuration.
        /// </summary>
        /// <param name="experimentDefinition">The experiment definition.</param>
        /// <param name="config">The config.</param>
        public TimingCalculator(ExperimentDef experimentDefinition, RunEditorConstraintConfiguration config) : this(experimentDefinition)
        {
            // The chained constructor has already built the matrix, but that build never reads
            // startTemp because gradient steps start at their target in cycle 0. Replacing
            // startTemp here therefore still takes effect in GetPreviousStepTemperature, which
            // reads it on each call.
            startTemp = config.ExperimentStartingTemperature;
            // Overwrites the seed entry instead of adding one, so the list still starts with a
            // single element.
            temperatureList[0] = startTemp;
            // Upper bound applied to the result of both CalculateRampRate overloads.
            stepMaxRampRateUp = (double)config.StepMaxRampRateUp;
            intergrationTimeCorrectionFactor = (double)config.IntegrationTimeCorrectionFactor;
        }

        #endregion Construction

        #region Properties

        /// <summary>
        /// Gets the actual temperature.
        /// </summary>
        /// <value>The actual temperature.</value>
        public double ActualTemperature
        {
            get
            {
                // The last temperature recorded by CalculateTempDifference, or the start
                // temperature if it has not yet been called.
                return temperatureList[temperatureList.Count - 1];
            }
        }

        /// <summary>
        /// Gets / sets the ExperimentDefinition.
        /// </summary>
        public ExperimentDef ExperimentDefinition
        {
            get
            {
                return experimentDefinition;
            }

            set
            {
                experimentDefinition = value;
                // Rebuilds the matrix for the new definition, which therefore must not be null;
                // temperatureList and StepNR are left unchanged.
                CreateTempMatrix();
            }
        }

        /// <summary>
        /// Gets or sets the step NR.
        /// </summary>
        /// <value>The step NR.</value>
        public int StepNR { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Calculates the number of melting acquisitions for the specified step.
        /// </summary>
        /// <param name="step">The step.</param>
        /// <param name="tempDifference">The temp difference.</param>
        /// <returns></returns>
        public int CalculateNROfMeltingAcquisitions(Step step, double tempDifference)
        {
            if (step == null)
            {
                throw new ArgumentNullException("step");
            }

            int result = 0;
            // Convert.ToInt32 rounds to the nearest integer, sending halves to the even neighbour,
            // and throws OverflowException outside the Int32 range; e.g. tempDifference 10 with
            // AcquisitionInterval 2.5 gives 25, and 2.5 with 1 gives 2.
            result = Convert.ToInt32(tempDifference * (double)step.AcquisitionInterval);
            return result;
        }

        /// <summary>
        /// Calculates the ramp rate up of the specified step.
        /// </summary>
        /// <param name="step">The step.</param>
        /// <returns></returns>
        public double CalculateRampRate(Step step)
        {
            if (step == null)
            {
                throw new ArgumentNullException("step");
            }

            if (step.AcquisitionMode != Infrastructure.Interface.Constants.AcquisitionMode.Continuous)
            {
                throw new ArgumentException("Calculation of a ramp rate value for acquisition mode 'continuous' (melting) only.");
            }

            double result = 0;
            // With no channels defined, a single channel of integration time 1 is assumed, so the
            // sum is never zero here.
            if (experimentDefinition.DetectionFormat.Channels != null && experimentDefinition.DetectionFormat.Channels.Length > 0)
            {
                foreach (var channel in experimentDefinition.DetectionFormat.Channels)
                {
                    result += channel.IntegrationTime * intergrationTimeCorrectionFactor;
                }
            }
            else
            {
                result += 1 * intergrationTimeCorrectionFactor;
            }
            // Rate = 1 / (sum of corrected integration times) / AcquisitionInterval; e.g. channels
            // of 0.2 and 0.3 with factor 1 and interval 5 give 1 / 0.5 / 5 = 0.4. An interval of 0
            // with a positive sum gives +Infinity, which the cap then replaces with
            // stepMaxRampRateUp.
            result = 1 / result / (double)step.AcquisitionInterval;
            result = Math.Min(result, stepMaxRampRateUp);
            return result;
        }

        /// <summary>
        /// Calculates the ramp rate.
        /// </summary>
        /// <param name="step">The step.</param>
        /// <param name="channels">The channels.</param>
        /// <returns></returns>
        public double CalculateRampRate(Step step, IEnumerable<ExpD.Channel> channels)
        {
            if (step == null)
            {
                throw new ArgumentNullException("step");
            }

            if (step.AcquisitionMode != Infrastructure.Interface.Constants.AcquisitionMode.Continuous)
            {
                throw new ArgumentException("Calculation of a ramp rate value for acquisition mode 'continuous' (melting) only.");
            }

            double result = 0;
            // Uses the given channels rather than the definition's and has no default for an empty
            // sequence; a zero sum makes the division give infinity, which the cap replaces with
            // stepMaxRampRateUp.
            foreach (var channel in channels)
            {
                result += channel.IntegrationTime * intergrationTimeCorrectionFactor;
            }
            result = 1 / result / (double)step.AcquisitionInterval;
            result = Math.Min(result,stepMaxRampRateUp );
            return result;
        }

        /// <summary>
        /// Calculates the temperature difference.
        /// </summary>
        /// <param name="step">The step.</param>
        /// <returns></returns>
        public double CalculateTempDifference(Step step)
        {
            if (step == null)
            {
                throw new ArgumentNullException("step");
            }

            // Uses the target temperature only, ignoring any landing temperature, and records it
            // as the new actual temperature.
            return CalculateTempDifferenceAndUpdateTempList((double)step.TargetTemperature);
        }

        /// <summary>
        /// Calculates the temperature difference of the specified step.
        /// </summary>
        /// <param name="step">The step.</param>
        /// <param name="cycleNR">The cycle NR.</param>
        /// <returns></returns>
        public double CalculateTempDifference(Step step, int cycleNR)
        {
            if (step == null)
            {
                throw new ArgumentNullException("step");
            }

            double result;

            // Calculus without landing temperature 
            // necessary for OFFSET step and consecutive steps. target temp equals the actual temp.
            if (step.AcquisitionMode == Infrastructure.Interface.Constants.AcquisitionMode.Continuous
                || step.LandingTemperature == 0
                || step.LandingTemperature == step.TargetTemperature
                || cycleNR - step.Delay <= 0)
            {
                result = CalculateTempDifferenceAndUpdateTempList((double)step.TargetTemperature);
            }
            else
            {
                // After the delay, the temperature has moved (cycleNR - Delay) * TemperatureChange
                // from the target toward the landing temperature and stops there; e.g. target 60,
                // landing 50, change 2, delay 3: cycle 5 gives step_max 4 < delta 10, so 60 - 4 =
                // 56, while cycle 10 gives 14 >= 10, so 50.
                double step_max = (cycleNR - (double)step.Delay) * (double)step.TemperatureChange;
                double delta = (double)Math.Abs(step.LandingTemperature - step.TargetTemperature);
                if (delta > step_max)
                {
                    int sign = Math.Sign(step.LandingTemperature - step.TargetTemperature);
                    double temperature = (double)step.TargetTemperature + sign * step_max;
                    result = CalculateTempDifferenceAndUpdateTempList(temperature);
                }
                else
                {
                    result = CalculateTempDifferenceAndUpdateTempList((double)step.LandingTemperature);
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the temperature.
        /// </summary>
        /// <param name="progNR">The prog NR.</param>
        /// <param name="stepNR">The step NR.</param>
        /// <param name="cycleNR">The cycle NR.</param>
        /// <returns></returns>
        public double GetTemperature(int progNR, int stepNR, int cycleNR)
        {
            try
            {
                // An out-of-range step or cycle index makes the array throw
                // IndexOutOfRangeException, which yields 0; an out-of-range progNR throws
                // ArgumentOutOfRangeException from the list, which this catch does not handle.
                return temperatureMatrix[progNR][stepNR, cycleNR];
            }
            catch (IndexOutOfRangeException)
            {
                return 0;
            }
        }

        /// <summary>
        /// Gets the temperature difference.
        /// </summary>
        /// <param name="progNR">The prog NR.</param>
        /// <param name="stepNR">The step NR.</param>
        /// <param name="cycleNR">The cycle NR.</param>
        /// <returns></returns>
        public double GetTemperatureDifference(int progNR, int stepNR, int cycleNR)
        {
            // Signed, unlike CalculateTempDifference: positive when heating from the step before
            // in run order, e.g. 60 then 95 gives 35 and 95 then 60 gives -35; out-of-range
            // indices throw.
            double diff = temperatureMatrix[progNR][stepNR, cycleNR];
            diff -= GetPreviousStepTemperature(progNR, stepNR, cycleNR);
            return diff;
        }

        /// <summary>
        /// Returns the magnitude of the change from the last recorded temperature, e.g. last 95 and
        /// new 60 give 35, and appends the new temperature, so every call advances the state.
        /// </summary>
        private double CalculateTempDifferenceAndUpdateTempList(double temperature)
        {
            var result = temperature - temperatureList[temperatureList.Count - 1];
            temperatureList.Add(temperature);
            return Math.Abs(result);
        }

        /// <summary>
        /// Creates the temp matrix.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1814:PreferJaggedArraysOverMultidimensional", MessageId = "Body", Justification = "Usage of jagged array wouldn't improve anything.")]
        private void CreateTempMatrix()
        {
            // Clearing first keeps each program's array at the index equal to its Pnr count, which
            // GetPreviousCycleTemperature relies on.
            temperatureMatrix.Clear();

            double[,] t;
            int s = 0;
            double StepTemp = 0;
            double temp = 0;
            List<int> StepDelay = new List<int>();
            int dir = 1;
            int Pnr = 0;

            foreach (Program prog in experimentDefinition.Programs)
            {
                t = new double[prog.Steps.Length, prog.NumberOfCycles];
                // Added before it is filled so GetPreviousCycleTemperature can read earlier cycles
                // of this same array by program index.
                temperatureMatrix.Add(t);
                StepDelay.Clear();
                foreach (Step st in prog.Steps)
                {
                    // Countdown per step: a gradient step holds its start temperature for Delay +
                    // 1 cycles, cycles 0 through Delay, before it starts moving; the list is
                    // rebuilt for each program.
                    StepDelay.Add((int)st.Delay + 1);
                
                }
                // Filled cycle by cycle, so every step's value for cycle c - 1 exists before cycle
                // c reads it.
                for (int c = 0; c < prog.NumberOfCycles; c++)
                {
                    s = 0;
                    foreach (Step step in prog.Steps)
                    {
                        // Target temperature
                        if (step.StepMode != ExpD.StepMode.TemperatureGradient)
                        {
                            // Plate-gradient steps are charted at their first-column temperature
                            // and other non-gradient steps at their target; either way the value
                            // repeats in every cycle.
                            if (step.StepMode == ExpD.StepMode.PlateGradient)
                                temp = (double)step.GradientTempFirstColumn;
                            else
                                temp = (double)step.TargetTemperature;
                            t[s, c] = temp;
                        }
                        else
                        {
                            // dir is -1 when moving down to the landing temperature and 1
                            // otherwise, including when target equals landing.
                            dir = step.TargetTemperature > step.LandingTemperature ? -1 : 1;
                            // get start temperature
                            if (c == 0)
                                StepTemp = (double)step.TargetTemperature;
                            else
                                StepTemp = GetPreviousCycleTemperature(Pnr, s, c);


                            // calculate temperature                  
                            if (StepDelay[s] > 0)
                            {
                                // Still within the delay cycles, so the start temperature is held.
                                temp = StepTemp;
                            }
                            else //  temperature gradient landing temp
                            {
                                if (step.TargetTemperature != step.LandingTemperature)
                                {
                                    if (StepTemp != (double)step.LandingTemperature)
                                    {
                                        // Moves one TemperatureChange per cycle; e.g. target 60,
                                        // landing 64, change 1, delay 1 gives 60, 60, 61, 62, 63,
                                        // 64, 64 over cycles 0 to 6.
                                        temp = StepTemp + (double)step.TemperatureChange * dir;
                                    }
                                    else  // Landing temperature stays same
                                    {
                                        temp = StepTemp;
                                    }
                                }
                                else  // no change
                                {
                                    temp = StepTemp;
                                }
                            }

                            // compare temp and LandingTemp
                            if (dir == 1)
                            {
                                // Clamps an overshoot to the landing temperature; e.g. with a
                                // change of 3 from 60 toward 64 the values are 63 and then 66,
                                // which is written as 64.
                                if (temp > (double)step.LandingTemperature)
                                {
                                    temp = (double)step.LandingTemperature;
                                }
                            }
                            else
                            {
                                if (temp < (double)step.LandingTemperature)
                                {
                                    temp = (double)step.LandingTemperature;
                                }
                            }

                            // set delay value
                            if (StepDelay[s] > 0)
                            {
                                // Decremented once per cycle for this step and only while
                                // positive, so it stops at 0 and later cycles keep moving.
                                StepDelay[s]--;
                            }
                        }
                        // s advances with the foreach, so it is the step's row index in t.
                        t[s, c] = temp;
                        
                        // Set Steps for simulation
                        s++;
                    }
                }
                // count program
                Pnr++;
            }
        }

        /// <summary>
        /// CreateTempMatrix calls this only with c &gt; 0, where it returns the same step's value
        /// from the previous cycle. The earlier branches handle cycle 0 by falling back to the
        /// previous segment's last cycle, the previous program's last entry, or startTemp.
        /// </summary>
        private double GetPreviousCycleTemperature(int progNr, int segmentNr, int cycleNr)
        {
            double[,] t = temperatureMatrix[progNr];
            if (progNr == 0 && segmentNr == 0 && cycleNr == 0)
            {
                return startTemp;
            }
            if (segmentNr == 0 && cycleNr == 0)
            {
                t = temperatureMatrix[progNr - 1];
                return t[t.GetLength(0) - 1, t.GetLength(1) - 1];
            }
            if (cycleNr == 0)
            {
                return t[segmentNr - 1, t.GetLength(1) - 1];
            }
            return t[segmentNr, cycleNr - 1];
        }

        /// <summary>
        /// Previous temperature in run order, where a program runs all its steps in one cycle
        /// before the next cycle starts. It is the step before in the same cycle, else the last
        /// step of the previous cycle, else the last entry of the previous program, else startTemp.
        /// E.g. with three steps, step 0 of cycle 4 uses t[2, 3].
        /// </summary>
        private double GetPreviousStepTemperature(int progNr, int stepNr, int cycleNr)
        {
            double[,] t = temperatureMatrix[progNr];
            if (progNr == 0 && stepNr == 0 && cycleNr == 0)
            {
                return startTemp;
            }
            if (stepNr == 0 && cycleNr == 0)
            {
                t = temperatureMatrix[progNr - 1];
                return t[t.GetLength(0) - 1, t.GetLength(1) - 1];
            }
            if (stepNr == 0)
            {
                return t[t.GetLength(0) - 1, cycleNr - 1];
            }
            return t[stepNr - 1, cycleNr];
        }

        #endregion Methods
    }
}
