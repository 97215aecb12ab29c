namespace Telvimex.LC120.Analysis.Hrm.Interop
{
    using System;
    using System.Globalization;
    using System.Reflection;
    using System.Runtime.InteropServices;


    /// <summary>
    /// Each public call marshals managed jagged arrays into unmanaged blocks, calls the native
    /// entry point, copies outputs back, frees the blocks, and only then turns a nonzero result
    /// into an exception.
    /// </summary>
    public class HrmInteropService : IHrmInteropService
    {
        /// <summary>
        /// Shared by all instances and incremented without locking, so concurrent calls from
        /// several threads can receive the same id.
        /// </summary>
        private static int uid = 0;


        #region external definitions

        /// <summary>
        /// Every entry point passes arrays as "ref element 0", so the native side gets a pointer to
        /// the first element; callers must never pass empty arrays, or indexing element 0 throws
        /// before the call.
        /// </summary>
        [DllImport("hrm.dll", CallingConvention = CallingConvention.StdCall)]
        // @Entrypoint  : ExcludeNegativeSamples
        private static extern int ExcludeNegativeSamples(
            // IN
            int iNsamples,
            int iNpoints,
            ref double arrTemperatures,
            ref IntPtr arrSignals,
            ref int arrPositions,
            ref int arrGrouping,
            // IN/OUT
            ref double rdSignalThreshold,
            // IN
            int iNbrColumns,
            int iNbrRows,
            int iMode,
            // IN
            int UID
            );


        [DllImport("hrm.dll", CallingConvention = CallingConvention.StdCall)]
        // @Entrypoint	: CalculateNormalizationParameters
        private static extern int CalculateNormalizationParameters(
            // IN
            int iNsamples,
            int iNpoints,
            ref double arrTemperatures,
            ref IntPtr arrSignals,
            ref int arrPositions,
            ref int arrGrouping,
            // OUT
            ref double rX1,
            ref double rX2,
            ref double rX3,
            ref double rX4,
            // IN
            double x2_x3DistanceFactor,
            double dIntervalwidth,
            int iNbrColumns,
            int iNbrRows,
            // IN
            int UID
            );


        [DllImport("hrm.dll", CallingConvention = CallingConvention.StdCall)]
        // @Entrypoint	: CalculateNormalizedData
        // @Purpose		: To provide fluorescence array with boundary temperatures.
        private static extern int CalculateNormalizedData(
            // IN
            int iNsamples,
            int iNpoints,
            ref double arrTemperatures,
            ref IntPtr arrSignals,
            ref int arrGrouping,
            // IN/OUT
            ref IntPtr arrNormSignalResults,
            // IN
            double rX1,
            double rX2,
            double rX3,
            double rX4,
            int iModeTempInterval,
            // IN
            int UID);


        [DllImport("hrm.dll", CallingConvention = CallingConvention.StdCall)]
        // @Entrypoint	: CalculateDerivativeArrays
        private static extern int CalculateDerivativeArrays(
            // IN
            int iNdyeSamples,
            int iNpoints,
            ref double arrTemperatures,
            ref IntPtr arrDyeSignals,
            int iGlidingAverageParam,
            int iMode,
            // OUT
            ref IntPtr arrDerivatives,
            // IN
            int UID);


        [DllImport("hrm.dll", CallingConvention = CallingConvention.StdCall)]
        // @Entrypoint	: CalculateTemperatureDistribution
        private static extern int CalculateTemperatureDistribution(
            // IN
            int iNdyeSamples,
            int iNpoints,
            ref double arrTemperatures,
            ref IntPtr arrDyeDerivatives,
            // IN/OUT
            ref double arrTempShifts,
            ref int arrQuality,
            //IN
            int UID);


        [DllImport("hrm.dll", CallingConvention = CallingConvention.StdCall)]
        // @Entrypoint  : CalculateTemperatureShifts
        // @Purpose     : Calculates the temperature shift for all given dyes
        private static extern int CalculateTemperatureShifts(
            // IN
            int iNsamples,
            int iNpoints,
            ref double arrTemperatures,
            ref IntPtr arrSignals,
            ref int arrGrouping,
            // IN/OUT
            ref double arrTempShifts,
            // IN/OUT
            ref double rSignalThreshold,
            int iModeSignalShift,
            // IN
            int UID);


        [DllImport("hrm.dll", CallingConvention = CallingConvention.StdCall)]
        // @Entrypoint  : CalculateTemperatureShiftedDisplayData
        // @Purpose     : Applies the Temperature Shift to given fluorescence data.
        private static extern int CalculateTemperatureShiftedDisplayData(
            // IN
            int iNsamples,
            int iNpoints,
            ref double arrTemperatures,
            ref IntPtr arrSignals,
            ref int arrGrouping,
            ref double arrTempShifts,
            double dX1,
            double dX2,
            double dX3,
            double dX4,
            double pdSignalThreshold,
            ref IntPtr arrShiftedSignalResults,
            // IN
            int UID
        );


        [DllImport("hrm.dll", CallingConvention = CallingConvention.StdCall)]
        // @Entrypoint  : CalculateDisplayDifferenceData
        private static extern int CalculateDisplayDifferenceData(
            // IN
            int iNsamples,
            int iNpoints,
            ref double arrTemperatures,
            ref IntPtr arrSignals,
            ref int arrGrouping,
            ref int rReferenceSample,
            ref IntPtr arrDiffSignalResults,
            int iModeReference,
            // IN
            int UID
        );


        [DllImport("hrm.dll", CallingConvention = CallingConvention.StdCall)]
        // @Entrypoint	: CalculateGroupingData
        private static extern int CalculateGroupingData(
            // IN
            int iNsamples,
            int iNpoints,
            ref double arrTemperatures,
            ref IntPtr arrSignals,
            // IN/OUT
            ref int arrPositions,
            ref int arrGrouping,
            // IN/OUT
            ref int rNbrOfFoundGroups,
            ref double arrInputParams,
            ref int arrInputParamsIDs,
            ref IntPtr arrOutputValues,
            ref int arrOutputValuesIDs,
            int iNbrColumns,
            int iNbrRows,
            // IN
            int UID
        );


        /// <summary>
        /// The module name buffer is allocated by the caller; the native side writes into it, and
        /// the reader assumes at most 100 bytes.
        /// </summary>
        [DllImport("hrm.dll", CallingConvention = CallingConvention.StdCall)]
        // @Entrypoint	: GetHRMErrorInfo
        private static extern int GetHRMErrorInfo(
            int UID,
            IntPtr moduleNamePointer,
            out int rLineNbr,
            out uint rTimestamp,
            out int rCounts);


        [DllImport("hrm.dll", CallingConvention = CallingConvention.StdCall)]
        // @Entrypoint	: GetHRMVersion
        private static extern int GetHRMVersion(
            ref int rLowVersion,
            ref int rHighVersion,
            int UID);


        #region RecalcRawDataForLinearTempScale

        /// <summary>
        /// Unlike the other entry points, temperatures here are one unmanaged block per sample
        /// rather than a single shared array.
        /// </summary>
        [DllImport("hrm.dll", CallingConvention = CallingConvention.StdCall)]
        // @Entrypoint	: RecalcRawDataForLinearTempScale
        // @Purpose		: Allow conversion from non-even mapping of measured parameters (temperature and fluorescence) to an evenly mapped temperature entity, and the fluorescences thereby re-mapped / re-calculated into the temperature space.
        private static extern int RecalcRawDataForLinearTempScale(
            // IN
            int iNsamples,
            int iNpoints,
            ref IntPtr arrTemperatures,
            // IN/OUT
            ref IntPtr arrSignals,
            // IN/OUT
            ref double arrTempResult,
            // IN
            int UID);

        #endregion

        #region GetAvailableGroupInputParameterList

        /// <summary>
        /// The counting entry points take no uid, unlike the list entry points that follow them.
        /// </summary>
        [DllImport("hrm.dll", CallingConvention = CallingConvention.StdCall)]
        // @Entrypoint	: GetAvailableNbrOfGroupInputParams
        private static extern int GetAvailableNbrOfGroupInputParams(
            ref int count);


        [DllImport("hrm.dll", CallingConvention = CallingConvention.StdCall)]
        // @Entrypoint	: GetAvailableGroupInputParameterList
        private static extern int GetAvailableGroupInputParameterList(
            ref IntPtr arrDescription,
            ref int arrIDs,
            ref double arrDefaultValues,
            int UID);

        #endregion

        #region GetAvailableGroupOutputValueList

        [DllImport("hrm.dll", CallingConvention = CallingConvention.StdCall)]
        // @Entrypoint	: GetAvailableNbrOfGroupOutputValues
        private static extern int GetAvailableNbrOfGroupOutputValues(
            ref int count);


        [DllImport("hrm.dll", CallingConvention = CallingConvention.StdCall)]
        // @Entrypoint	: GetAvailableGroupOutputValueList
        private static extern int GetAvailableGroupOutputValueList(
            ref IntPtr arrDescription,
            ref int arrIDs,
            int UID);

        #endregion

        [DllImport("hrm.dll", CallingConvention = CallingConvention.StdCall)]
        // @Entrypoint	: GetAvailableNbrOfCalculationParams
        private static extern int GetAvailableNbrOfCalculationParams(
            ref int count);


        [DllImport("hrm.dll", CallingConvention = CallingConvention.StdCall)]
        // @Entrypoint	: GetAvailableCalculationParameterList
        private static extern int GetAvailableCalculationParameterList(
            ref IntPtr arrDescription,
            ref int arrIDs,
            ref double arrValues,
            int UID);


        [DllImport("hrm.dll", CallingConvention = CallingConvention.StdCall)]
        // @Entrypoint  : TempRangeSanityCheck
        // @Purpose     : Allows to evaluated the predefined normalization parameters of an array of sample temperatures
        private static extern int TempRangeSanityCheck(
            // IN
            int iNsamples,
            ref double arrTemperatures,
            // IN/OUT
            ref double rX1,
            ref double rX2,
            ref double rX3,
            ref double rX4,
            // OUT
            ref int riValueChanged,
            // IN
            int UID);

        #endregion


        #region public functions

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
        public double ExcludeNegativeSamples(
            double[] temperatures,
            double[][] fluorescences,
            int[] positions,
            int[] groupings,
            double threshold,
            int plateColumns,
            int plateRows,
            int excludeNegativesMode
            )
        {
            // A fresh id per call lets GetHRMErrorInfo return the error details that belong to
            // this call.
            int uid = GetUID();

            // Each trace is copied into its own unmanaged block; these blocks must be freed on
            // every path, which is why freeing comes before the error check.
            IntPtr[] fluorescencePointers = AllocatePointerArray(fluorescences);

            double signalThreshold = threshold;

            // The sample count is taken from the trace count and the point count from the
            // temperature array, so every trace must be at least temperatures.Length long.
            int externalResultCode = ExcludeNegativeSamples(
                fluorescences.Length,
                temperatures.Length,
                ref temperatures[0],
                ref fluorescencePointers[0],
                ref positions[0],
                ref groupings[0],
                ref signalThreshold,
                plateColumns,
                plateRows,
                excludeNegativesMode,
                uid);

            // Inputs only, so nothing is copied back; the native side may still have rewritten
            // groupings in place, since that array is passed by reference.
            DeallocatePointerArray(fluorescencePointers);

            HandleExternalDllError(
                MethodBase.GetCurrentMethod().Name,
                externalResultCode,
                uid);

            // Returns the threshold written by the native side, so a negative input comes back as
            // the calculated value.
            return signalThreshold;
        }


        /// <summary>
        /// Calculates normalization parameters (calibration ramp temperatures T1, T2, T3 and T4).
        /// The calculation is based on positions and sample types found in the plate layout.
        /// </summary>
        /// <param name="temperatures">Associated temperature array cluster.</param>
        /// <param name="fluorescences">Fluorescence data array cluster to process.</param>
        /// <param name="positions">Sample position array of input samples.</param>
        /// <param name="groupings">Groupings array. It can hold 'Negative', 'Unknown' and 'Invalid' entries.</param>
        /// <param name="T1">Temperature T1.</param>
        /// <param name="T2">Temperature T2.</param>
        /// <param name="T3">Temperature T3.</param>
        /// <param name="T4">Temperature T4.</param>
        /// <param name="distanceFactor">Distance factor.</param>
        /// <param name="intervalWidth">Interval width.</param>
        /// <param name="plateColumnCount">Number of processed plate columns.</param>
        /// <param name="plateRowCount">Number of processed plate rows.</param>
        public void CalculateNormalizationParameters(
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
            int plateRowCount
            )
        {
            int uid = GetUID();

            IntPtr[] fluorescencePointers = AllocatePointerArray(fluorescences);

            // The out parameters must be assigned before they can be passed by ref; the native
            // side overwrites them.
            T1 = 0;
            T2 = 0;
            T3 = 0;
            T4 = 0;

            int externalResultCode = CalculateNormalizationParameters(
                fluorescences.Length,
                temperatures.Length,
                ref temperatures[0],
                ref fluorescencePointers[0],
                ref positions[0],
                ref groupings[0],
                ref T1,
                ref T2,
                ref T3,
                ref T4,
                distanceFactor,
                intervalWidth,
                plateColumnCount,
                plateRowCount,
                uid);

            // Freed before the error check so that a thrown exception does not leak the unmanaged
            // blocks.
            DeallocatePointerArray(fluorescencePointers);

            HandleExternalDllError(
                MethodBase.GetCurrentMethod().Name,
                externalResultCode,
                uid);
        }


        /// <summary>
        /// Calculates temperature distribution positions (a kind of temperature normalization).
        /// </summary>
        /// <param name="temperatures">Associated temperature array cluster.</param>
        /// <param name="fluorescences">Fluorescence data array cluster to process.</param>
        /// <param name="positions">Sample position array of input samples.</param>
        /// <param name="groupings">Groupings array. It can hold 'Negative', 'Unknown' and 'Invalid' entries.</param>
        /// <param name="normalizedFluorescences">Output normalized fluorescence array cluster.</param>
        /// <param name="T1">Temperature T1.</param>
        /// <param name="T2">Temperature T2.</param>
        /// <param name="T3">Temperature T3.</param>
        /// <param name="T4">Temperature T4.</param>
        /// <param name="temperatureIntervalCalculationMode">Calculation mode related to calibration ramps.</param>
        public void CalculateNormalizedData(
            double[] temperatures,
            double[][] fluorescences,
            int[] positions,
            int[] groupings,
            double[][] normalizedFluorescences,
            double T1,
            double T2,
            double T3,
            double T4,
            int temperatureIntervalCalculationMode)
        {
            int uid = GetUID();

            IntPtr[] fluorescencePointers = AllocatePointerArray(fluorescences);
            // Output arrays must be allocated by the caller at full size; their current contents
            // are copied in first and then overwritten on return.
            IntPtr[] normalizedFluorescencePointers = AllocatePointerArray(normalizedFluorescences);

            int externalResultCode = CalculateNormalizedData(
                fluorescences.Length,
                temperatures.Length,
                ref temperatures[0],
                ref fluorescencePointers[0],
                ref groupings[0],
                ref normalizedFluorescencePointers[0],
                T1,
                T2,
                T3,
                T4,
                temperatureIntervalCalculationMode,
                uid);

            DeallocatePointerArray(fluorescencePointers);

            // This overload copies the native results back into normalizedFluorescences before
            // freeing them.
            DeallocatePointerArray(normalizedFluorescencePointers, normalizedFluorescences);

            HandleExternalDllError(
                MethodBase.GetCurrentMethod().Name,
                externalResultCode,
                uid);
        }


        /// <summary>
        /// Calculates first derivatives of input fluorescence data arrays. 
        /// </summary>
        /// <param name="temperatures">Associated temperature array cluster.</param>
        /// <param name="fluorescences">Fluorescence data array cluster to process.</param>
        /// <param name="derivatives">Calculated derivatives output array cluster.</param>
        /// <param name="glidingAverageParam">Gliding average parameter, number of involved adjacent data points.</param>
        /// <param name="mode">Comnputation mode, normal or negativ.</param>
        public void CalculateDerivativeArrays(
            double[] temperatures,
            double[][] fluorescences,
            double[][] derivatives,
            int glidingAverageParam,
            int mode)
        {
            int uid = GetUID();

            IntPtr[] fluorescencePointers = AllocatePointerArray(fluorescences);
            // derivatives must already hold one array per trace, each sized for the native output.
            IntPtr[] derivativesAsPointers = AllocatePointerArray(derivatives);

            int externalResultCode = CalculateDerivativeArrays(
                fluorescences.Length,
                temperatures.Length,
                ref temperatures[0],
                ref fluorescencePointers[0],
                glidingAverageParam,
                mode,
                ref derivativesAsPointers[0],
                uid);

            DeallocatePointerArray(fluorescencePointers);

            // Copies the native results into derivatives, then frees the blocks.
            DeallocatePointerArray(derivativesAsPointers, derivatives);

            HandleExternalDllError(
                MethodBase.GetCurrentMethod().Name,
                externalResultCode,
                uid);
        }


        /// <summary>
        /// Calculates the temperature distribution.
        /// </summary>
        /// <param name="temperatures">Associated temperature array cluster.</param>
        /// <param name="calibratorDerivatives">Calibrator derivative array cluster to process.</param>
        /// <param name="temperatureShifts">Temperature shift values.</param>
        /// <returns>The sample quality, with all entries in [0..1]</returns>
        public int[] CalculateTemperatureDistribution(
            double[] temperatures,
            double[][] calibratorDerivatives,
            double[] temperatureShifts
            )
        {
            int uid = GetUID();

            IntPtr[] fluorescencePointers = AllocatePointerArray(calibratorDerivatives);

            // prepare quality array returned by function below, since it will use it as it input array structure
            int[] qualities = new int[calibratorDerivatives.Length];
            for (int i = 0; i < qualities.Length; i++)
            {
                qualities[i] = 1;
            }

            // temperatureShifts is both read and written in place, and needs one entry per
            // derivative trace.
            int externalResultCode = CalculateTemperatureDistribution(
                calibratorDerivatives.Length,
                temperatures.Length,
                ref temperatures[0],
                ref fluorescencePointers[0],
                ref temperatureShifts[0],
                ref qualities[0],
                uid);

            DeallocatePointerArray(fluorescencePointers);

            HandleExternalDllError(
                MethodBase.GetCurrentMethod().Name,
                externalResultCode,
                uid);

            return qualities;
        }


        /// <summary>
        /// Calculates the temperature shifts.
        /// </summary>
        /// <param name="temperatures">Associated temperature array cluster.</param>
        /// <param name="fluorescences">Fluorescence data array cluster to process.</param>
        /// <param name="groupings">Groupings array. It can hold 'Negative', 'Unknown' and 'Invalid' entries.</param>
        /// <param name="temperatureShifts">Temperature shift values.</param>
        /// <param name="signalThreshold">Threshold signal level.</param>
        /// <param name="signalShiftCalculationMode">Either automatic or evaluated from user input.</param>
        /// <returns>The new or unchanged input threshold.</returns>
        public double CalculateTemperatureShifts(
            double[] temperatures,
            double[][] fluorescences,
            int[] groupings,
            double[] temperatureShifts,
            double signalThreshold,
            int signalShiftCalculationMode)
        {
            int uid = GetUID();

            IntPtr[] fluorescencePointers = AllocatePointerArray(fluorescences);

            // signalThreshold is a by-value copy, so the native update reaches the caller only
            // through the return value.
            int externalResultCode = CalculateTemperatureShifts(
                fluorescences.Length,
                temperatures.Length,
                ref temperatures[0],
                ref fluorescencePointers[0],
                ref groupings[0],
                ref temperatureShifts[0],
                ref signalThreshold,
                signalShiftCalculationMode,
                uid);

            DeallocatePointerArray(fluorescencePointers);

            HandleExternalDllError(
                MethodBase.GetCurrentMethod().Name,
                externalResultCode,
                uid);

            // Returns the possibly recalculated threshold; temperatureShifts itself is filled in
            // place.
            return signalThreshold;
        }


        /// <summary>
        /// Calculates the temperature shifted display data.
        /// </summary>
        /// <param name="temperatures">Associated temperature array cluster.</param>
        /// <param name="fluorescences">Fluorescence data array cluster to process.</param>
        /// <param name="groupings">Groupings array. It can hold 'Negative', 'Unknown' and 'Invalid' entries.</param>
        /// <param name="temperatureShifts">Temperature shift values.</param>
        /// <param name="dX1">Temperature T1.</param>
        /// <param name="dX2">Temperature T2.</param>
        /// <param name="dX3">Temperature T3.</param>
        /// <param name="dX4">Temperature T4.</param>
        /// <param name="signalThreshold">Threshold signal level.</param>
        /// <param name="temperatureShiftedFluorescences">Temperature shifted fluorescence output array cluster.</param>
        public void CalculateTemperatureShiftedDisplayData(
            double[] temperatures,
            double[][] fluorescences,
            int[] groupings,
            double[] temperatureShifts,
            double dX1,
            double dX2,
            double dX3,
            double dX4,
            double signalThreshold,
            double[][] temperatureShiftedFluorescences)
        {
            int uid = GetUID();

            IntPtr[] fluorescencePointers = AllocatePointerArray(fluorescences);
            IntPtr[] temperatureShiftedFluorescencePointers = AllocatePointerArray(temperatureShiftedFluorescences);

            int externalResultCode = CalculateTemperatureShiftedDisplayData(
                fluorescences.Length,
                temperatures.Length,
                ref temperatures[0],
                ref fluorescencePointers[0],
                ref groupings[0],
                ref temperatureShifts[0],
                dX1,
                dX2,
                dX3,
                dX4,
                signalThreshold,
                ref temperatureShiftedFluorescencePointers[0],
                uid);

            DeallocatePointerArray(fluorescencePointers);

            // Copies the shifted curves back into the caller's arrays before freeing them.
            DeallocatePointerArray(temperatureShiftedFluorescencePointers, temperatureShiftedFluorescences);

            HandleExternalDllError(
                MethodBase.GetCurrentMethod().Name,
                externalResultCode,
                uid);
        }


        /// <summary>
        /// Calculates the display difference data.
        /// </summary>
        /// <param name="temperatures">Associated temperature array cluster.</param>
        /// <param name="fluorescences">Fluorescence data array cluster to process.</param>
        /// <param name="groupings">Groupings array. It can hold 'Negative', 'Unknown' and 'Invalid' entries.</param>
        /// <param name="referenceSampleOn">Specific reference sample position.</param>
        /// <param name="fluorescenceDifferences">Fluorescence difference output data.</param>
        /// <param name="referenceSampleMode">Reference sample calculation mode.</param>
        public void CalculateDisplayDifferenceData(
            double[] temperatures,
            double[][] fluorescences,
            int[] groupings,
            int[] referenceSampleOn,
            double[][] fluorescenceDifferences,
            int referenceSampleMode)
        {
            int uid = GetUID();

            IntPtr[] fluorescencePointers = AllocatePointerArray(fluorescences);
            IntPtr[] fluorescenceDifferencePointers = AllocatePointerArray(fluorescenceDifferences);

            // referenceSampleOn is passed by reference, so the native side may write the chosen
            // reference sample back into element 0.
            int externalResultCode = CalculateDisplayDifferenceData(
                fluorescences.Length,
                temperatures.Length,
                ref temperatures[0],
                ref fluorescencePointers[0],
                ref groupings[0],
                ref referenceSampleOn[0],
                ref fluorescenceDifferencePointers[0],
                referenceSampleMode,
                uid);

            DeallocatePointerArray(fluorescencePointers);

            // Results are copied back into fluorescenceDifferences before the blocks are freed.
            DeallocatePointerArray(fluorescenceDifferencePointers, fluorescenceDifferences);

            HandleExternalDllError(
                MethodBase.GetCurrentMethod().Name,
                externalResultCode,
                uid);
        }


        /// <summary>
        /// Assigns a grouping to each sample based on the shift of their derivative temperature distribution point curve.
        /// Takes into account positions and virtually already assigned groupings, and will ignore already assigned groupings,
        /// except for 'Negative', 'Unknown' and 'Invalid'.
        /// </summary>
        /// <param name="temperatures">Associated temperature array cluster.</param>
        /// <param name="fluorescences">Fluorescence data array cluster to process.</param>
        /// <param name="positions">Sample position array of input samples.</param>
        /// <param name="groupings">Groupings array. It can hold 'Negative', 'Unknown' and 'Invalid' entries.</param>
        /// <param name="maxNumberOfGroups">Number of groups given as input - might be changed in function.</param>
        /// <param name="inputValues">Input values.</param>
        /// <param name="inputIDs">Input ids.</param>
        /// <param name="outputValues">Output values.</param>
        /// <param name="outputIDs">Output ids.</param>
        /// <param name="plateColumnCount">Number of processed plate columns.</param>
        /// <param name="plateRowCount">Number of processed plate rows.</param>
        /// <returns>The number of created groups.</returns>
        public int CalculateGroupingData(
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
            int plateRowCount)
        {
            int uid = GetUID();

            IntPtr[] fluorescencePointers = AllocatePointerArray(fluorescences);
            IntPtr[] outputValuesPointers = AllocatePointerArray(outputValues);

            // maxNumberOfGroups goes in as the limit and comes back as the number of groups found;
            // groupings and positions may be rewritten in place.
            int externalResultCode = CalculateGroupingData(
                fluorescences.Length,
                temperatures.Length,
                ref temperatures[0],
                ref fluorescencePointers[0],
                ref positions[0],
                ref groupings[0],
                ref maxNumberOfGroups,
                ref inputValues[0],
                ref inputIDs[0],
                ref outputValuesPointers[0],
                ref outputIDs[0],
                plateColumnCount,
                plateRowCount,
                uid);

            // Output values are copied back first; the input traces are freed afterwards without
            // copying.
            DeallocatePointerArray(outputValuesPointers, outputValues);

            DeallocatePointerArray(fluorescencePointers);

            HandleExternalDllError(
                MethodBase.GetCurrentMethod().Name,
                externalResultCode,
                uid);

            // This is the count written by the native side, not the caller's original limit.
            return maxNumberOfGroups;
        }


        /// <summary>
        /// Reads the error information.
        /// </summary>
        private void HandleExternalDllError(
            string methodName,
            int errorCode,
            int uid)
        {
            // Zero is the only success code; any other value throws after fetching details for the
            // same uid.
            if (errorCode != 0)
            {
                int lineNbr = 0;
                uint timestamp = 0;
                int counts = 0;

                // The 100 bytes here must match the length passed to ReadStringPointer, which
                // reads and frees exactly that block.
                IntPtr moduleNamePointer = Marshal.AllocHGlobal(100);

                // The result of this call is ignored, so if the lookup itself fails, the fields
                // keep their zero defaults.
                GetHRMErrorInfo(uid, moduleNamePointer, out lineNbr, out timestamp, out counts);

                var moduleName = ReadStringPointer(moduleNamePointer, 100);

                throw new HrmCalculationException(
                    "Error (error code = " + errorCode
                    + ") in external DLL " +
                    "'hrm.dll', EntryPoint '" + methodName + ", module '" + moduleName + "', line " + lineNbr
                    + " (timestamp = " + timestamp + ", UID = " + uid + ", counts = " + counts + ")");
            }
        }


        /// <summary>
        /// Gets the version of the HRM calculation module.
        /// </summary>
        public string GetHRMVersion()
        {
            int uid = GetUID();

            int lowVersion = 0;
            int highVersion = 0;

            int externalResultCode = GetHRMVersion(ref lowVersion, ref highVersion, uid);

            HandleExternalDllError(
                MethodBase.GetCurrentMethod().Name,
                externalResultCode,
                uid);

            // Formatted as high.low with the invariant culture, for example high 2 and low 7 give
            // "2.7".
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}", highVersion, lowVersion);
        }


        #region RecalcRawDataForLinearTempScale

        /// <summary>
        /// Allows to convert the array of MeasPoints, being mapped on each measured well of the plate, and transpose it to an evenly mapped, accurate temperature space, that shall be used to circumvent use of traces that use different mappings of the assay fluorescences / temperatures.
        /// </summary>
        public void RecalcRawDataForLinearTempScale(double[][] temperatures, double[][] fluorescences, double[] fittedTemperatures)
        {
            // Both temperatures and fluorescences are copied into unmanaged blocks here, one block
            // per sample.
            var temperaturesPointers = AllocatePointerArray(temperatures);
            var fluorescencesPointers = AllocatePointerArray(fluorescences);

            int uid = GetUID();

            // Every trace is assumed to have the length of the first one; shorter traces would let
            // the native side read past their blocks.
            int externalResultCode = RecalcRawDataForLinearTempScale(
                fluorescences.Length, //number of samples
                fluorescences[0].Length, // we expect that all traces are sampled at same temperatures, hence: use any data trace's length
                ref temperaturesPointers[0], //temperatures - just used as index to allow up-sampling for complete original temperature range.
                ref fluorescencesPointers[0],
                ref fittedTemperatures[0], //final, evenly spaced temperatures, which shall be used further in computations
                uid);

            // Fluorescences are resampled in place and copied back; temperatures are freed without
            // copying.
            DeallocatePointerArray(fluorescencesPointers, fluorescences);

            DeallocatePointerArray(temperaturesPointers);

            HandleExternalDllError(
                MethodBase.GetCurrentMethod().Name,
                externalResultCode,
                uid);
        }

        #endregion

        #region GetAvailableGroupInputParameterList

        /// <summary>
        /// Gets the input params of grouping calculation module.
        /// </summary>
        public void GetAvailableGroupInputParameterList(
            out int[] ids,
            out string[] names,
            out double[] defaultValues)
        {
            int count = 0;

            int uid = GetUID();

            // A zero count leads to ids[0] on an empty array, which throws
            // IndexOutOfRangeException.
            int externalResultCode = GetAvailableNbrOfGroupInputParams(ref count);

            if (externalResultCode == 0)
            {
                names = new String[count];
                ids = new int[count];
                defaultValues = new double[count];

                // One 255-byte buffer per name, which the native side fills; ReadStringPointer
                // frees each one.
                var pointers = new IntPtr[count];
                for (int i = 0; i < count; i++)
                {
                    pointers[i] = Marshal.AllocHGlobal(255);
                }

                externalResultCode = GetAvailableGroupInputParameterList(
                    ref pointers[0],
                    ref ids[0],
                    ref defaultValues[0],
                    uid);

                // Names are read even when the list call fails; this also frees every buffer
                // before the error check runs.
                for (int i = 0; i < count; i++)
                {
                    names[i] = ReadStringPointer(pointers[i], 255);
                }
            }
            else
            {
                // On a count failure the outputs are set to empty arrays so the out parameters are
                // assigned before the throw below.
                names = new string[0];
                ids = new int[0];
                defaultValues = new double[0];
            }

            HandleExternalDllError(
                MethodBase.GetCurrentMethod().Name,
                externalResultCode,
                uid);
        }

        #endregion

        #region GetAvailableGroupOutputValueList

        /// <summary>
        /// Gets the output values of grouping calculation module.
        /// </summary>
        public void GetAvailableGroupOutputValueList(
            out int[] ids,
            out string[] names)
        {
            int count = 0;

            int uid = GetUID();

            int externalResultCode = GetAvailableNbrOfGroupOutputValues(ref count);

            if (externalResultCode == 0)
            {
                names = new String[count];
                ids = new int[count];

                var pointers = new IntPtr[count];
                for (int i = 0; i < count; i++)
                {
                    // Same 255-byte contract as the input parameter list; each buffer is freed
                    // when it is read.
                    pointers[i] = Marshal.AllocHGlobal(255);
                }

                externalResultCode = GetAvailableGroupOutputValueList(
                    ref pointers[0],
                    ref ids[0],
                    uid);

                for (int i = 0; i < count; i++)
                {
                    names[i] = ReadStringPointer(pointers[i], 255);
                }
            }
            else
            {
                names = new string[0];
                ids = new int[0];
            }

            HandleExternalDllError(
                MethodBase.GetCurrentMethod().Name,
                externalResultCode,
                uid);
        }

        #endregion

        /// <summary>
        /// Lists the library's calculation parameters with their current values, such as the ids in
        /// CalculationParameterEnum.
        /// </summary>
        public void GetAvailableCalculationParameterList(
            out int[] ids,
            out string[] names,
            out double[] values)
        {
            int count = 0;

            int uid = GetUID();

            int externalResultCode = GetAvailableNbrOfCalculationParams(ref count);

            if (externalResultCode == 0)
            {
                names = new String[count];
                ids = new int[count];
                values = new double[count];

                var pointers = new IntPtr[count];
                for (int i = 0; i < count; i++)
                {
                    // Each name buffer is freed when its name is read, even if the list call
                    // fails.
                    pointers[i] = Marshal.AllocHGlobal(255);
                }

                externalResultCode = GetAvailableCalculationParameterList(
                    ref pointers[0],
                    ref ids[0],
                    ref values[0],
                    uid);

                for (int i = 0; i < count; i++)
                {
                    names[i] = ReadStringPointer(pointers[i], 255);
                }
            }
            else
            {
                names = new string[0];
                ids = new int[0];
                values = new double[0];
            }

            HandleExternalDllError(
                MethodBase.GetCurrentMethod().Name,
                externalResultCode,
                uid);
        }


        /// <summary>
        /// Allows to evaluated by a single call the predefined normalization parameter's sanity (which is used internally in all API calls anyways ...).
        /// </summary>
        public Tuple<double, double, double, double> CheckTemperatureRangeSanity(
            double[] temperatures,
            double T1, double T2, double T3, double T4,
            out bool valueChanged)
        {
            int uid = GetUID();

            int valueChangedInt = 0;

            // T1 to T4 are by-value copies, so any corrections the native side makes reach the
            // caller only through the returned tuple.
            int externalResultCode = TempRangeSanityCheck(
                temperatures.Length,
                ref temperatures[0],
                ref T1, ref T2, ref T3, ref T4,
                ref valueChangedInt,
                uid);

            HandleExternalDllError(
                MethodBase.GetCurrentMethod().Name,
                externalResultCode,
                uid);

            // Only exactly 1 counts as changed; any other nonzero value reads as unchanged.
            valueChanged = valueChangedInt == 1 ? true : false;

            return new Tuple<double, double, double, double>(T1, T2, T3, T4);
        }

        #endregion


        /// <summary>
        /// Post-increment: the first call returns 0. Past int.MaxValue the counter wraps to
        /// negative values.
        /// </summary>
        private static int GetUID()
        {
            return uid++;
        }


        #region private functions

        /// <summary>
        /// Allocates a pointer array, each pointer pointing to an allocated memory portion containing double values.
        /// </summary>
        private IntPtr[] AllocatePointerArray(double[][] values)
        {
            var pointerArray = new IntPtr[values.Length];

            for (int tracePosition = 0; tracePosition < values.Length; tracePosition++)
            {
                int arrayLength = values[tracePosition].Length;

                // Sized at 8 bytes per double, so a 200-point trace takes 1600 bytes.
                pointerArray[tracePosition] = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Double)) * arrayLength);

                // Input contents are copied in even for output arrays, so the native side always
                // starts from the caller's values.
                Marshal.Copy(values[tracePosition], 0, pointerArray[tracePosition], arrayLength);
            }

            return pointerArray;
        }


        /// <summary>
        /// Deallocates a pointer array, each allocated memory portion holding double values.
        /// </summary>
        private void DeallocatePointerArray(IntPtr[] pointers)
        {
            // Passing null skips the copy back and frees the blocks only.
            DeallocatePointerArray(pointers, null);
        }


        /// <summary>
        /// Deallocates a pointer array, each allocated memory portion holding double values.
        /// </summary>
        private void DeallocatePointerArray(IntPtr[] fluorescencePointers, double[][] values)
        {
            if (values != null)
            {
                // Iterates over pointers and indexes values in step, so values must have at least
                // as many traces as there are pointers.
                for (int i = 0; i < fluorescencePointers.Length; i++)
                {
                    try
                    {
                        Marshal.Copy(fluorescencePointers[i], values[i], 0, values[i].Length);
                    }
                    catch
                    {
                        //we shall clean allocated resources, hence just ignore copying errors here.
                    }
                }
            }

            // Freeing runs even when a copy back failed, so the blocks are always released.
            for (int i = 0; i < fluorescencePointers.Length; i++)
            {
                Marshal.FreeHGlobal(fluorescencePointers[i]);
            }
        }


        /// <summary>
        /// Takes ownership of the buffer and frees it, so the pointer must not be used or freed
        /// again afterwards.
        /// </summary>
        private static string ReadStringPointer(IntPtr pointer, int length)
        {
            var bytes = new byte[length];
            Marshal.Copy(pointer, bytes, 0, length);
            Marshal.FreeHGlobal(pointer);

            // If the first byte is a line feed, the result stays null rather than an empty string.
            string target = null;

            // Stops at the first line feed, not at a null byte, so trailing nulls up to the buffer
            // length become part of the string.
            foreach (byte b in bytes)
            {
                if ( b == 0x0A)
                {
                    break;
                }

                // Each byte maps to the code point of the same value, which suits single-byte text
                // only.
                target += char.ConvertFromUtf32(b);
            }

            return target;
        }

        #endregion
    }
}
