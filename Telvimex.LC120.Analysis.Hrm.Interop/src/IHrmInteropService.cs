namespace Telvimex.LC120.Analysis.Hrm.Interop
{
    using System;


    /// <summary>
    /// Every array argument must be non-empty, and output arrays must be preallocated by the
    /// caller, since implementations pass element 0 by reference.
    /// </summary>
    public interface IHrmInteropService
    {
        /// <summary>
        /// Calculates and/or Excludes negative samples based on fluorescence.
        /// </summary>
        /// <param name="temperatures">Associated temperature array cluster.</param>
        /// <param name="fluorescences">Fluorescence data array cluster to process.</param>
        /// <param name="positions">Sample position array of input samples.</param>
        /// <param name="groupings">Groupings array. It can hold 'Negative', 'Unknown' and 'Invalid' entries.</param>
        /// <param name="threshold">Signal threshold, which is calculated if given negative.</param>
        /// <param name="plateColumns">Number of processed plate columns.</param>
        /// <param name="plateRows">Number of processed plate rows.</param>
        /// <param name="excludeNegativesMode">Used threshold calculation algorithm.</param>
        /// <returns>The new or unchanged input threshold.</returns>
        double ExcludeNegativeSamples(
            double[] temperatures,
            double[][] fluorescences,
            int[] positions,
            int[] groupings,
            double threshold,
            int plateColumns,
            int plateRows,
            int excludeNegativesMode);


        /// <summary>
        /// Calculates normalization parameters (calibration ramp temperatures T1, T2, T3 and T4).
        /// The calculation is based on positions and sample types found in the plate layout.
        /// </summary>
        /// <param name="groupings">Groupings array. It can hold 'Negative', 'Unknown' and 'Invalid' entries.</param>
        /// <param name="temperatures">Temperature array cluster.</param>
        /// <param name="fluorescences">Fluorescence data array cluster to process.</param>
        /// <param name="T1">Temperature T1.</param>
        /// <param name="T2">Temperature T2.</param>
        /// <param name="T3">Temperature T3.</param>
        /// <param name="T4">Temperature T4.</param>
        /// <param name="distanceFactor">Distance factor.</param>
        /// <param name="intervalWidth">Interval width.</param>
        void CalculateNormalizationParameters(
            double[] temperatures,
            double[][] fluorescences,
            int[] positions,
            int[] groupings,
            out double T1,
            out double T2,
            out double T3,
            out double T4,
            double distanceFactor,
            double intervalWidth,
            int plateColumnCount,
            int plateRowCount);


        /// <summary>
        /// Calculates temperature distribution positions (a kind of temperature normalization).
        /// </summary>
        /// <param name="groupings">Groupings array. It can hold 'Negative', 'Unknown' and 'Invalid' entries.</param>
        /// <param name="temperatures">Temperature array cluster.</param>
        /// <param name="fluorescences">Fluorescence data array cluster to process.</param>
        /// <param name="normalizedFluorescences">Output normalized fluorescence data array cluster.</param>
        /// <param name="T1">Temperature T1.</param>
        /// <param name="T2">Temperature T2.</param>
        /// <param name="T3">Temperature T3.</param>
        /// <param name="T4">Temperature T4.</param>
        /// <param name="temperatureIntervalCalculationMode">Calculation mode related to calibration ramps.</param>
        void CalculateNormalizedData(
            double[] temperatures,
            double[][] fluorescences,
            int[] positions,
            int[] groupings,
            double[][] normalizedFluorescences,
            double T1,
            double T2,
            double T3,
            double T4,
            int temperatureIntervalCalculationMode);


        /// <summary>
        /// Calculates first derivatives of input fluorescence data arrays. 
        /// </summary>
        /// <param name="temperatures">Temperature array cluster.</param>
        /// <param name="fluorescences">Fluorescence data array cluster to process.</param>
        /// <param name="derivatives">Calculated derivatives output array cluster.</param>
        /// <param name="glidingAverageParam">Gliding average parameter, number of involved adjacent data points.</param>
        /// <param name="mode">Comnputation mode, normal or negativ.</param>
        void CalculateDerivativeArrays(
            double[] temperatures,
            double[][] fluorescences,
            double[][] derivatives,
            int glidingAverageParam,
            int mode);


        /// <summary>
        /// Calculates the temperature distribution.
        /// </summary>
        /// <param name="temperatures">Temperature array cluster.</param>
        /// <param name="calibratorDerivatives">Calibrator derivative array cluster to process.</param>
        /// <param name="temperatureShifts">Temperature shift values.</param>
        /// <returns>The sample quality, with all entries in [0..1]</returns>
        int[] CalculateTemperatureDistribution(
            double[] temperatures,
            double[][] calibratorDerivatives,
            double[] temperatureShifts
            );


        /// <summary>
        /// Calculates the temperature shifts.
        /// </summary>
        /// <param name="groupings">Groupings array. It can hold 'Negative', 'Unknown' and 'Invalid' entries.</param>
        /// <param name="temperatures">Temperature array cluster.</param>
        /// <param name="fluorescences">Fluorescence data array cluster to process.</param>
        /// <param name="temperatureShifts">Temperature shift values.</param>
        /// <param name="signalThreshold">Threshold signal level.</param>
        /// <param name="signalShiftCalculationMode">Either automatic or evaluated from user input.</param>
        /// <returns>The new or unchanged input threshold.</returns>
        double CalculateTemperatureShifts(
            double[] temperatures,
            double[][] fluorescences,
            int[] groupings,
            double[] temperatureShifts,
            double signalThreshold,
            int signalShiftCalculationMode);


        /// <summary>
        /// Calculates the temperature shifted display data.
        /// </summary>
        /// <param name="groupings">Groupings array. It can hold 'Negative', 'Unknown' and 'Invalid' entries.</param>
        /// <param name="temperatures">Temperature array cluster.</param>
        /// <param name="fluorescences">Fluorescence data array cluster to process.</param>
        /// <param name="temperatureShifts">Temperature shift values.</param>
        /// <param name="dX1">Temperature T1.</param>
        /// <param name="dX2">Temperature T2.</param>
        /// <param name="dX3">Temperature T3.</param>
        /// <param name="dX4">Temperature T4.</param>
        /// <param name="signalThreshold">Threshold signal level.</param>
        /// <param name="temperatureShiftedFluorescences">Temperature shifted fluorescence output array cluster.</param>
        void CalculateTemperatureShiftedDisplayData(
            double[] temperatures,
            double[][] fluorescences,
            int[] groupings,
            double[] temperatureShifts,
            double dX1,
            double dX2,
            double dX3,
            double dX4,
            double signalThreshold,
            double[][] temperatureShiftedFluorescences);


        /// <summary>
        /// Calculates the display difference data.
        /// </summary>
        /// <param name="groupings">Groupings array. It can hold 'Negative', 'Unknown' and 'Invalid' entries.</param>
        /// <param name="temperatures">Temperature array cluster.</param>
        /// <param name="fluorescences">Fluorescence data array cluster to process.</param>
        /// <param name="referenceSampleOn">Specific reference sample position.</param>
        /// <param name="fluorescenceDifferences">Fluorescence difference output data.</param>
        /// <param name="referenceSampleMode">Reference sample calculation mode.</param>
        void CalculateDisplayDifferenceData(
            double[] temperatures,
            double[][] fluorescences,
            int[] groupings,
            int[] referenceSampleOn,
            double[][] fluorescenceDifferences,
            int referenceSampleMode);


        /// <summary>
        /// Assigns a grouping to each sample based on the shift of their derivative temperature distribution point curve.
        /// Takes into account positions and virtually already assigned groupings, and will ignore already assigned groupings,
        /// except for 'Negative', 'Unknown' and 'Invalid'.
        /// </summary>
        /// <param name="groupings">Groupings array. It can hold 'Negative', 'Unknown' and 'Invalid' entries.</param>
        /// <param name="temperatures">Temperature array cluster.</param>
        /// <param name="fluorescences">Fluorescence data array cluster to process.</param>
        /// <param name="maxNumberOfGroups">Number of groups given as input - might be changed in function.</param>
        /// <param name="inputValues">Input values.</param>
        /// <param name="inputIDs">Input IDs.</param>
        /// <param name="outputValues">Output values.</param>
        /// <param name="outputIDs">Output IDs.</param>
        /// <param name="plateRowCount">Number of processed plate rows.</param>
        /// <param name="plateColumnCount">Number of processed plate columns.</param>
        /// <returns>The number of created groups.</returns>
        int CalculateGroupingData(
            double[] temperatures,
            double[][] fluorescences,
            int[] positions,
            int[] groupings,
            int maxNumberOfGroups,
            double[] inputValues,
            int[] inputIDs,
            double[][] outputValues,
            int[] outputIDs,
            int plateColumnCount,
            int plateRowCount
            );


        /// <summary>
        /// Gets the version of the HRM calculation module.
        /// </summary>
        string GetHRMVersion();


        #region RecalcRawDataForLinearTempScale

        /// <summary>
        /// Allows to convert the array of MeasPoints, being mapped on each measured well of the plate, and transpose it to an evenly mapped, accurate temperature space, that shall be used to circumvent use of traces that use different mappings of the assay fluorescences / temperatures.
        /// </summary>
        void RecalcRawDataForLinearTempScale(double[][] temperatures, double[][] fluorescences, double[] fittedTemperatures);

        #endregion


        #region GetAvailableGroupInputParameterList

        /// <summary>
        /// Gets the input params of grouping calculation module.
        /// </summary>
        void GetAvailableGroupInputParameterList(
            out int[] ids,
            out string[] names,
            out double[] defaultValues
            );

        #endregion


        #region GetAvailableGroupOutputValueList

        /// <summary>
        /// Gets the output values of grouping calculation module.
        /// </summary>
        void GetAvailableGroupOutputValueList(
            out int[] ids,
            out string[] names
            );

        #endregion

        /// <summary>
        /// Returns parameter ids, names and current values in matching order, one entry per index.
        /// </summary>
        void GetAvailableCalculationParameterList(
            out int[] ids,
            out string[] names,
            out double[] values
            );


        /// <summary>
        /// Allows to evaluated by a single call the predefined normalization parameter's sanity (which is used internally in all API calls anyways ...).
        /// </summary>
        /// <param name="T1">normalization anchor temperature 1</param>
        /// <param name="T2">normalization anchor temperature 2</param>
        /// <param name="T3">normalization anchor temperature 3</param>
        /// <param name="T4">normalization anchor temperature 4</param>
        /// <param name="valueChanged">allows to detect, whether the temperatures have been changed (together with return tuple value)</param>
        /// <returns>the final, checked normalization temperature tuple </returns>
        Tuple<double, double, double, double> CheckTemperatureRangeSanity(
            double[] temperatures,
            double T1, double T2, double T3, double T4,
            out bool valueChanged);
    }
}
