using Telvimex.LC120.RunEditor.Interface.ExperimentDefinition;
using System;
using System.Collections.Generic;
using System.Linq;
using Telvimex.LC120.Infrastructure.Interface.Configuration;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.RunEditor.Interface.RunEditorConfiguration;

namespace Telvimex.LC120.RunEditor.Charting
{
    /// <summary>
    /// Builds the expected temperature-over-time curve as plot points; time is accumulated in
    /// seconds from zero and every point is appended in time order.
    /// </summary>
    public class ThermalProfileChartCalculator
    {
        /// <summary>
        /// Seconds added to each fixed-mode channel integration time, and once after the channels
        /// of a single-acquisition step.
        /// </summary>
        private const double MeasurementOverhead = 0.3;

        // ShimMax + ShimMin + ShimSet
        private const double StepInitTime = 0.1;

        // time in which every measurement of steped iterations acquires data
        private const double DefaultIntegrationTimeForDynamicMode = 1.0; 

        /*
         * Due to the change of ShimMin and ShimMax to fixed values and ShimSet to byDefault (ModCheckType)
         * 10 second range and flash commands flooded the ALU. Start delay gives the ALU 6 seconds to execute 
         * the flash commands before starting the temperature ramp.
         */
        private const double StartDelay = 16;

        /*
         * Status is reached 10 seconds before the experiment
         * ends and the ALU will start ending process. This will put 10 second delay
         * before the actual ending (about 6 seconds in real).
         */
        private const double EndDelay = 16;

        /// <summary>
        /// Shared static result filled by the Add helpers; Calculate is not reentrant, and
        /// concurrent calls would mix their points.
        /// </summary>
        private static ThermalProfileChartCalculatorResult result;

        public static ThermalProfileChartCalculatorResult Calculate(ExperimentDef experimentDefinition, RunEditorConstraintConfiguration config)
        {
            // Config is dereferenced without a check, so a null config throws
            // NullReferenceException below.
            if (experimentDefinition == null) { throw new ArgumentNullException("experimentDefinition"); }

            // A new result on each call, so points from an earlier run are never carried over.
            result = new ThermalProfileChartCalculatorResult
                                        {
                                            ChartData = new List<ChartData>(),
                                            ChartDataSingle = new List<List<ChartData>>(),
                                            ChartDataGradient = new List<ChartData>(),
                                            ChartDataGradientSingle = new List<List<ChartData>>()
                                        };

            double startTemperature = config.ExperimentStartingTemperature;
            double endTemperature = config.ExperimentEndTemperature;
            // Used only for the final cool-down ramp to the end temperature.
            double coolDownRampRate = (double)config.StepMaxRampRateDown;

            TimingCalculator timingCalculator = new TimingCalculator(experimentDefinition, config);
            double temperatureDifference = 0d;
            TimeSpan timeDifference;

            // initialize channels' collection if needed
            if (experimentDefinition.DetectionFormat.Channels == null ||
                experimentDefinition.DetectionFormat.Channels.Length == 0)
            {
                // With no channels one empty per-channel list is still added, so consumers always
                // get at least one entry.
                result.ChartDataSingle.Add(new List<ChartData>());
                result.ChartDataGradientSingle.Add(new List<ChartData>());
            }
            else
            {
                foreach (Channel channel in experimentDefinition.DetectionFormat.Channels)
                {
                    result.ChartDataSingle.Add(new List<ChartData>());
                    result.ChartDataGradientSingle.Add(new List<ChartData>());
                }
            }

            double currentTemperature = 0;
            var currentS = TimeSpan.Zero;

            // Works on a clone so the integration time changes below do not alter the experiment
            // definition.
            var chanCopy = (ChannelDefinition) experimentDefinition.DetectionFormat.Clone();
            Channel[] channels = chanCopy.Channels;

            // if channels have not been specified, we use empty collection in the calculation algorithm
            if (channels == null)
            {
                // An empty array lets the channel loops below run zero times instead of failing on
                // null.
                channels = new Channel[0];   
            }
            else
            {
                foreach (Channel channel in channels)
                {
                    if (experimentDefinition.DetectionFormat.MeasuringModeEnum == ChannelDefinition.MeasuringMod.MeasurementFixed)
                    {
                        // Fixed mode keeps the configured time and adds overhead, for example 2.0
                        // s becomes 2.3 s.
                        channel.IntegrationTime += MeasurementOverhead;
                    }
                    else
                    {
                        // Dynamic mode overrides every channel to 1.0 + 3 × 0.1 = 1.3 s.
                        channel.IntegrationTime = DefaultIntegrationTimeForDynamicMode + 3*StepInitTime;
                    }
                }
            }

            //jeżeli masz choć jeden program w eksperymencie
            if (experimentDefinition.Programs.Length>0)
            {
                // The start and end points are added only when at least one program exists; with
                // none, both series stay empty.
                Add(currentS, startTemperature);
                AddGradient(currentS, startTemperature);
            }

            if (experimentDefinition.Programs.Length > 0)
            {
                // Holds the start temperature flat for 16 s before the first step.
                currentS = currentS.Add(TimeSpan.FromSeconds(StartDelay));

                Add(currentS, startTemperature);
                AddGradient(currentS, startTemperature);
            }

            int prgIndex = 0;
            //jeżeli występuje coś po starcie to jest to tzw program 
            currentTemperature = startTemperature;
            foreach (Program currentProgram in experimentDefinition.Programs)
            {
                for (int currentCycle = 1; currentCycle <= currentProgram.NumberOfCycles; currentCycle++)
                {
                    int stepIndex = 0;
                    //w każdym programie (cycle) występuje tyle kroków ile dodałeś/edytowałes w aplikacji
                    // ruch na wykresie odpowiada temperaturom zdefiniowanym w parametrach każdego kroku
                    foreach (Step step in currentProgram.Steps)
                    {
                        //wzrost czasu symbolizuje wysyłanie komend na platformę
                        //zwykle jest to niewidoczne na poziomie wykresu (samplerate wykresu) - mimo to jest ale w zerowym "czasie kalstrofy"
                        //bliskiej zeru - jest tylko takim przebiegiem programowym zależnym od sprzętu

                        currentTemperature = timingCalculator.GetTemperature(prgIndex, stepIndex, currentCycle - 1);
                        // Each step is charged 0.1 s for commands before its ramp, including
                        // melting steps.
                        currentS = currentS.Add(TimeSpan.FromSeconds(StepInitTime));

                        //wszystkie typy poza meltingiem można ustawiać od strony softu (platformy)
                        if (step.AcquisitionModeIndex == (int)AcquisitionMode.None || step.AcquisitionModeIndex == (int)AcquisitionMode.Single)
                        {
                            //meltingowe różnica temepratur jest zawsze na minusie
                            temperatureDifference = timingCalculator.GetTemperatureDifference(prgIndex, stepIndex, currentCycle - 1);

                            // Safe StepStartTemperature
                            double stepStartTemperature = currentTemperature;

                            //ramping time bezwględny - oraz jego eksponens na wykresie w relacji do czasu
                            double time = GetRampTime(stepStartTemperature - temperatureDifference, stepStartTemperature, (double)step.RampRate, (double)experimentDefinition.Volume);
                            // The ramp is computed from the previous target to this step's
                            // temperature; the point is plotted at the end of the ramp.
                            currentS = currentS.Add(TimeSpan.FromSeconds(time));

                            // The main series always uses the step temperature, while the gradient
                            // series shows the last gradient column when it is positive.
                            Add(currentS, stepStartTemperature);

                            //podążanie wykresu (po jego elementach) limitowanie podążania w stopniach marszu ramu (nie utrata precyzji)
                            if (step.StepMode == StepMode.Gradient && step.GradientTempLastColumn > 0)
                            {
                                AddGradient(currentS, (double)step.GradientTempLastColumn); // End position of gradient
                            }
                            else
                            {
                                AddGradient(currentS, stepStartTemperature);
                            }

                            //czas jaki zabiera stoppingowi bycie stopem - 
                            //czas jaki definiujesz swoim stepem: steps -> duration)
                            timeDifference = TimeSpan.FromSeconds((double)step.Duration);

                            //czas jest związany z temperatura - czyli na bazie wszystkich wartosci cast aplikacji i platformy
                            //wyłaniany była ostatnia kolumna w gradiencie - do ktorej zakres kolumny sie ogranicza 
                            //poprzez propozycje systemu temperatura ustawiana na poczatku...
                            currentS = currentS.Add(timeDifference);

                            // End of the hold plateau; step.Duration is in seconds.
                            Add(currentS, stepStartTemperature);

                            if (step.StepMode == StepMode.Gradient && step.GradientTempLastColumn > 0)
                            {
                               AddGradient(currentS, (double)step.GradientTempLastColumn); // End position of gradient
                            }
                            else
                            {
                                AddGradient(currentS, stepStartTemperature);
                            }
                            
                            // Acquisition single step time separation split
                            if (step.AcquisitionModeIndex == (int)AcquisitionMode.Single)
                            {
                                int channelCount = 0;
                                foreach (Channel detectionChannel in channels)
                                {
                                    // Per-channel series get a marker at the start of each
                                    // channel's measurement window.
                                    AddSingle(currentS, stepStartTemperature, channelCount);

                                    if (step.StepMode == StepMode.Gradient && step.GradientTempLastColumn > 0)
                                    {
                                        AddGradientSingle(currentS, (double)step.GradientTempLastColumn, channelCount);
                                    }
                                    else
                                    {
                                        AddGradientSingle(currentS, stepStartTemperature, channelCount);
                                    }

                                    // Uses the integration time as adjusted above, so each channel
                                    // adds its own window to the timeline.
                                    timeDifference = TimeSpan.FromSeconds(detectionChannel.IntegrationTime);
                                    currentS = currentS.Add(timeDifference);

                                    Add(currentS, stepStartTemperature);

                                    if (step.StepMode == StepMode.Gradient && step.GradientTempLastColumn > 0)
                                    {
                                        AddGradient(currentS, (double)step.GradientTempLastColumn);
                                    }
                                    else
                                    {
                                        AddGradient(currentS, stepStartTemperature);
                                    }

                                    channelCount++;

                                }

                                // Overhead is added once after all channels, and only when
                                // channels exist.
                                if (channels.Length > 0)
                                {
                                    /*
                                     * Multi things happening here. Only the first measurement (line 2) 
                                     * will need the measurement overhead. The others (line 1 & 3) will 
                                     * occur before the measurement and will take the time anyway.
                                     * 
                                     * Drop down to measurement start:
                                     * 
                                     * -\     <- Line 2                       /-- Line 3                    /-
                                     *   \                                   /                             /      
                                     *   |\   <- Line 1 (drop & overhead)   |  <start of measurement>     /       <end of measurement>     
                                     *   |  \                                |                            /<-- gradients connect here
                                     *   |   |                               |\                          |   
                                     *   |    \_____________________________|  \________________________| 
                                     * 
                                     * 
                                     * Vs next measurement:
                                     * 
                                     * 
                                     * 
                                     * -\          <- Line 3                   /                            /
                                     *   \                                   /                             /      
                                     *   \   <- Line 1 (temp change)        | <start of measurement>     /       <end of measurement>     
                                     *    \                                 |  \                         /<-- gradients connect here
                                     *     \________________________________|   \_______________________| 
                                     * 
                                     *            
                                     */

                                    timeDifference = TimeSpan.FromSeconds(MeasurementOverhead);
                                    currentS = currentS.Add(timeDifference);

                                    // just to end the series
                                    Add(currentS, stepStartTemperature);
                                       
                                    if (step.StepMode == StepMode.Gradient && step.GradientTempLastColumn > 0)
                                    {
                                        AddGradient(currentS, (double)step.GradientTempLastColumn);
                                    }
                                    else
                                    {
                                        AddGradient(currentS, stepStartTemperature);
                                    }
                                }

                                    
                            }
                        }

                        // A melting step adds its acquisition time but no ramp or hold points of
                        // its own; the curve jumps back to the step temperature at its end.
                        if (step.AcquisitionModeIndex == (int)AcquisitionMode.Continuous)
                        {
                            int channelsCount = channels.Length; 
                            temperatureDifference = timingCalculator.GetTemperatureDifference(prgIndex, stepIndex, currentCycle - 1);

                            // Safe StepStartTemperature
                            double stepStartTemperature = currentTemperature;

                            // The acquisition count is based on the size of the temperature change
                            // only, whatever its direction.
                            int numberOfMeltingAcquisitions = timingCalculator.CalculateNROfMeltingAcquisitions(step, Math.Abs(temperatureDifference));
                            var mChannnel = new List<double>();
                            for (int j = 0; j < channelsCount; j++)
                            {
                                mChannnel.Add(channels[j].IntegrationTime);
                            }
                            double measureTime = mChannnel.Sum();

                            if (numberOfMeltingAcquisitions != 0)
                            {
                                // A total of zero, as happens with no channels, would make the
                                // melt ramp rate infinite, so the 1.3 s default is used.
                                if (measureTime == 0)
                                {
                                    // set default value in case of wrong configuration
                                    measureTime = DefaultIntegrationTimeForDynamicMode + 3 * StepInitTime;
                                }

                                double stepTemperature = stepStartTemperature - temperatureDifference;

                                // The melt ramp rate comes from the interval and the total measure
                                // time; see GetRampTimeMelting.
                                double time = GetRampTimeMelting(stepTemperature, stepStartTemperature, (double)experimentDefinition.Volume, (double)step.AcquisitionInterval, measureTime);
                                /* This calculation isn't taking into account ramp rate depending on direction (up/down). For these,
                                    * "downwards" calculations are always performed. The difference should be negligible. */

                                double oneStepTemperature = temperatureDifference / time;
                                // these are the same limits as in the GetRampTime algorithm
                                if (oneStepTemperature < -2.2)
                                {
                                    oneStepTemperature = -2.2;
                                }
                                else if (oneStepTemperature > 4.4)
                                {
                                    oneStepTemperature = 4.4;
                                }

                                double addTime = 0d;

                                // Each acquisition advances by every channel's integration time in
                                // turn; the per-channel points take the temperature reached after
                                // that slice.
                                for (int currentStep = 0; currentStep < numberOfMeltingAcquisitions; currentStep++)
                                {
                                    //one mesuremnt (but possibility for new)

                                    // one measurement all channels 
                                    //Zmiana dla wykresu - usunięcie pików z pomiaru
                                    if (channelsCount > 0)
                                    {
                                        for (int i = 0; i < channelsCount; i++)
                                        {
                                            addTime = mChannnel[i];
                                            stepTemperature = stepTemperature + (oneStepTemperature * addTime);

                                            AddSingle(currentS, stepTemperature, i);

                                            AddGradientSingle(currentS, stepTemperature, i);

                                            currentS = currentS.Add(TimeSpan.FromSeconds(addTime));
                                        }
                                    }
                                    else
                                    {
                                        // Without channels, time and temperature still advance but
                                        // nothing is plotted.
                                        addTime = measureTime;
                                        currentS = currentS.Add(TimeSpan.FromSeconds(addTime));
                                        stepTemperature = stepTemperature + (oneStepTemperature * addTime);
                                    }
                                }

                            }

                            Add(currentS, stepStartTemperature);
                            AddGradient(currentS, stepStartTemperature);
                        }

                        stepIndex++;
                    }
                }
                prgIndex++;
            }

            {
                if (experimentDefinition.Programs.Length > 0)
                {
                    // Cool-down uses the configured maximum down rate from the last step
                    // temperature to the end temperature.
                    double time = GetRampTime(currentTemperature, endTemperature, coolDownRampRate, (double)experimentDefinition.Volume);
                    currentS = currentS.Add(TimeSpan.FromSeconds(time));
                    Add(currentS, endTemperature);
                    AddGradient(currentS, endTemperature);

                    // The end temperature is held for 16 s after the cool-down.
                    currentS = currentS.Add(TimeSpan.FromSeconds(EndDelay));
                    Add(currentS, endTemperature);
                    AddGradient(currentS, endTemperature);

                }
                return result;
            }

        }

        /// <summary>
        /// wyliczenie czsu jaki zabierze przejście od punktu startowego w stopniach do punktu końcowego w stopniach
        /// </summary>
        private static double GetRampTime(double startTemperature, double endTemperature, double rampRate, double volume)
        {
            // Returns seconds. Heating adds a modeled overshoot plus settling time; cooling adds
            // an undershoot that grows with volume. Equal temperatures give 0.
            double time;
            if (endTemperature > startTemperature) //to jest podnoszenie temperatury
            {
                // Overshoot grows with ramp rate and shrinks linearly below a 15° change; for
                // example rate 4.4 over 7.5° gives 7 × 0.5 = 3.5°.
                double overshoot = 7.0 * rampRate / 4.4;
                if (endTemperature - startTemperature < 15.0)
                {
                    overshoot *= (endTemperature - startTemperature) / 15.0;
                }

                //interesowanie tym jest koniecznoęć liczenia nachylenia rampy podnoszącej temperaturę
                //odwołanie się do specyfiki platformy i jej natury zmiany wytwarzanego ciepła 
                double sOvershoot = (endTemperature + overshoot - startTemperature) / rampRate;

                //każda pozycja (step) łączący się z poprzednim stepem ma swoją objętość (volume)
                //to fizyczna przeszkoda dla uzyskania właściwego wyrabiania ciepła na steślu Peltiera:
                //jesli mikromililitr wody podjada 1 s na zagrzanie to zanim zwiększysz temperaturę o 1 C musisz poczekać
                //volume / 15.0 -> to przelicznik pomiędzy mikrolitrami a sekundami
                sOvershoot += volume / 15.0 // + time for wait until sample temperature will reach bath temperature (stabilize)
                             + StepInitTime; // time for commands to arrive

                // Worked example for 4.4 °/s over 7.5° at volume 30: (7.5 + 3.5)/4.4 + 2 + 0.1 +
                // 3.5/2.2 ≈ 2.5 + 2.1 + 1.59 = 6.19 s.
                time = sOvershoot + overshoot / 2.2;
            }
            else if (endTemperature < startTemperature) //to jest opuszczenie temperatury
            {
                // For example volume 18 at rate 2.2 gives (1 + 3.6) × 1 = 4.6°, before scaling for
                // changes under 15°.
                double undershoot = ((volume / 18.0) + 3.6) * rampRate / 2.2;
                if (startTemperature - endTemperature < 15.0)
                {
                    undershoot *= (startTemperature - endTemperature) / 15.0;
                }

                double sUndershoot = (startTemperature - (endTemperature - undershoot)) / rampRate;
                time = sUndershoot + undershoot / 2.2;
            }
            else
            {
                time = 0;
            }

            return time;
        }

        private static double GetRampTimeMelting(double startTemperature, double endTemperature, double volume, double acquisitionInterval, double measureTime)
        {
            // One degree per acquisition cycle; for example an interval of 0.5 and 2 s of
            // measurement gives 1 °/s. Zero for either value gives an infinite rate.
            double maxMeltRampRate = (1.0 / (acquisitionInterval * measureTime));
            return GetRampTime(startTemperature, endTemperature, maxMeltRampRate, volume);
        }

        private static void Add(TimeSpan time, double temp) //to co wysłałem model programu do sterownika
        {
            result.ChartData.Add(new ChartData { X = time.TotalSeconds, Y = temp });
        }

        private static void AddGradient(TimeSpan time, double temp) //opuszczenie przykrywy (odwołanie do czujnika na przykrywie)
        {
            result.ChartDataGradient.Add(new ChartData { X = time.TotalSeconds, Y = temp });
        }

        private static void AddGradientSingle(TimeSpan time, double temp, int channelOrder) //analogicznie z kanałami detekcji probówek
        {
            // channelOrder must be below the number of lists created at the start of Calculate, or
            // this throws.
            result.ChartDataGradientSingle[channelOrder].Add(new ChartData { X = time.TotalSeconds, Y = temp });
        }

        private static void AddSingle(TimeSpan time, double temp, int channelOrder) //analogicznie z kanałami detekcji probówek oddzielny pomair same próbki
        {
            result.ChartDataSingle[channelOrder].Add(new ChartData { X = time.TotalSeconds, Y = temp });
        }
    }
}
