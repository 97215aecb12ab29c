/*
 * Stand-in written for this project for the vendor's native HRM library "hrm.dll": the 19
 * entry points that HrmInteropService imports (StdCall, arrays as pointers to their first
 * element, one block per sample for curves). Every entry point that gets a call id records
 * what went wrong under it, for GetHRMErrorInfo, and returns a non-zero code.
 */
#include "hrm.h"

#include <math.h>
#include <stdlib.h>
#include <string.h>

#define SHAPE_POINTS 41

static int check_input(int uid, const char *module, int samples, int points, const double *t, double **signals)
{
    int i;

    if (t == NULL || signals == NULL)
    {
        return hrm_fail(uid, HRM_ERR_ARGUMENT, module, __LINE__);
    }

    if (hrm_check_counts(samples, points) != HRM_OK)
    {
        return hrm_fail(uid, HRM_ERR_LIMITS, module, __LINE__);
    }

    for (i = 0; i < samples; i++)
    {
        if (signals[i] == NULL)
        {
            return hrm_fail(uid, HRM_ERR_ARGUMENT, module, __LINE__);
        }
    }

    if (hrm_check_temperatures(t, points) != HRM_OK)
    {
        return hrm_fail(uid, HRM_ERR_DATA, module, __LINE__);
    }

    return HRM_OK;
}

/* T1..T4 must already be valid: a tuple the check would change is refused. */
static int check_regions(int uid, const char *module, const double *t, int points, double x[4])
{
    int changed = 0;

    if (hrm_sanitize_range(t, points, x, &changed) != HRM_OK || changed)
    {
        return hrm_fail(uid, HRM_ERR_TEMPERATURE_RANGE, module, __LINE__);
    }

    return HRM_OK;
}

static int gliding_width(void)
{
    return (int)hrm_calculation_parameter(HRM_CP_GLIDING_AVERAGE);
}

/*
 * Marks samples without a melt signal Invalid. A sample's signal height (highest minus lowest
 * smoothed fluorescence) is taken in percent of the plate's highest one. Mode 1 uses the given
 * threshold (percent); mode 0 finds it: the widest gap (as a ratio, at least 2) between
 * neighbouring heights below 50 %, split geometrically; with no such gap nothing is negative
 * and the threshold is 0.
 */
HRM_API int HRM_CALL ExcludeNegativeSamples(
    int iNsamples, int iNpoints, double *arrTemperatures, double **arrSignals, int *arrPositions,
    int *arrGrouping, double *rdSignalThreshold, int iNbrColumns, int iNbrRows, int iMode, int UID)
{
    double *heights;
    double *sorted;
    double *smooth;
    double largest = 0;
    double limit = 0;
    int count = 0;
    int i;
    int j;
    int code = check_input(UID, __func__, iNsamples, iNpoints, arrTemperatures, arrSignals);

    if (code != HRM_OK)
    {
        return code;
    }

    if (arrPositions == NULL || arrGrouping == NULL || rdSignalThreshold == NULL || (iMode != 0 && iMode != 1))
    {
        return HRM_FAIL(UID, HRM_ERR_ARGUMENT);
    }

    if (iMode == 1 && !(*rdSignalThreshold >= 0 && *rdSignalThreshold <= 100))
    {
        return HRM_FAIL(UID, HRM_ERR_ARGUMENT);
    }

    if (hrm_check_plate(arrPositions, iNsamples, iNbrColumns, iNbrRows) != HRM_OK)
    {
        return HRM_FAIL(UID, HRM_ERR_LIMITS);
    }

    heights = malloc(sizeof(double) * iNsamples);
    sorted = malloc(sizeof(double) * iNsamples);
    smooth = malloc(sizeof(double) * iNpoints);
    if (heights == NULL || sorted == NULL || smooth == NULL)
    {
        free(heights);
        free(sorted);
        free(smooth);
        return HRM_FAIL(UID, HRM_ERR_MEMORY);
    }

    for (i = 0; i < iNsamples; i++)
    {
        double low;
        double high;

        hrm_moving_average(arrSignals[i], iNpoints, gliding_width(), smooth);
        low = high = smooth[0];
        for (j = 1; j < iNpoints; j++)
        {
            low = smooth[j] < low ? smooth[j] : low;
            high = smooth[j] > high ? smooth[j] : high;
        }

        heights[i] = high - low;
        if (arrGrouping[i] != HRM_GROUP_INVALID && heights[i] > largest)
        {
            largest = heights[i];
        }
    }

    if (!(largest > 0) || !isfinite(largest))
    {
        free(heights);
        free(sorted);
        free(smooth);
        return HRM_FAIL(UID, HRM_ERR_CALCULATION);
    }

    for (i = 0; i < iNsamples; i++)
    {
        heights[i] = 100.0 * heights[i] / largest;
        if (arrGrouping[i] != HRM_GROUP_INVALID)
        {
            /* insertion into the sorted list of heights */
            for (j = count; j > 0 && sorted[j - 1] > heights[i]; j--)
            {
                sorted[j] = sorted[j - 1];
            }

            sorted[j] = heights[i];
            count++;
        }
    }

    if (iMode == 1)
    {
        limit = *rdSignalThreshold;
    }
    else
    {
        double best_ratio = 0;

        for (j = 0; j + 1 < count && sorted[j] < 50; j++)
        {
            double lower = sorted[j] > 0.01 ? sorted[j] : 0.01;
            double ratio = sorted[j + 1] / lower;
            if (ratio > best_ratio)
            {
                best_ratio = ratio;
                limit = sqrt(lower * sorted[j + 1]);
            }
        }

        if (best_ratio < 2)
        {
            limit = 0;
        }

        *rdSignalThreshold = limit;
    }

    for (i = 0; i < iNsamples; i++)
    {
        if (arrGrouping[i] != HRM_GROUP_INVALID && heights[i] < limit)
        {
            arrGrouping[i] = HRM_GROUP_INVALID;
        }
    }

    free(heights);
    free(sorted);
    free(smooth);
    return HRM_OK;
}

/*
 * Default T1..T4: the plate's mean -dF/dT (each sample scaled to its own peak) marks the melting
 * transition where it stays above 20 % of its peak. The active region [T2, T3] is that
 * transition widened by the distance factor around its middle; the pre- and post-melt regions
 * are one interval width on either side. The result is passed through the range check.
 */
HRM_API int HRM_CALL CalculateNormalizationParameters(
    int iNsamples, int iNpoints, double *arrTemperatures, double **arrSignals, int *arrPositions,
    int *arrGrouping, double *rX1, double *rX2, double *rX3, double *rX4,
    double x2_x3DistanceFactor, double dIntervalwidth, int iNbrColumns, int iNbrRows, int UID)
{
    double *mean;
    double *derivative;
    double x[4];
    double centre;
    double half;
    int used = 0;
    int peak = 0;
    int first;
    int last;
    int changed;
    int i;
    int j;
    int code = check_input(UID, __func__, iNsamples, iNpoints, arrTemperatures, arrSignals);

    if (code != HRM_OK)
    {
        return code;
    }

    if (arrPositions == NULL || arrGrouping == NULL || rX1 == NULL || rX2 == NULL || rX3 == NULL || rX4 == NULL ||
        !(x2_x3DistanceFactor > 0) || !(dIntervalwidth > 0) || !isfinite(x2_x3DistanceFactor) || !isfinite(dIntervalwidth))
    {
        return HRM_FAIL(UID, HRM_ERR_ARGUMENT);
    }

    if (hrm_check_plate(arrPositions, iNsamples, iNbrColumns, iNbrRows) != HRM_OK)
    {
        return HRM_FAIL(UID, HRM_ERR_LIMITS);
    }

    mean = calloc(iNpoints, sizeof(double));
    derivative = malloc(sizeof(double) * iNpoints);
    if (mean == NULL || derivative == NULL)
    {
        free(mean);
        free(derivative);
        return HRM_FAIL(UID, HRM_ERR_MEMORY);
    }

    for (i = 0; i < iNsamples; i++)
    {
        double height = 0;

        if (hrm_is_excluded(arrGrouping[i]) ||
            hrm_smoothed_derivative(arrTemperatures, arrSignals[i], iNpoints, gliding_width(), -1.0, derivative) != HRM_OK)
        {
            continue;
        }

        for (j = 0; j < iNpoints; j++)
        {
            height = derivative[j] > height ? derivative[j] : height;
        }

        if (!(height > 0) || !isfinite(height))
        {
            continue;
        }

        for (j = 0; j < iNpoints; j++)
        {
            mean[j] += derivative[j] / height;
        }

        used++;
    }

    free(derivative);
    if (used == 0)
    {
        free(mean);
        return HRM_FAIL(UID, HRM_ERR_CALCULATION);
    }

    for (j = 1; j < iNpoints; j++)
    {
        peak = mean[j] > mean[peak] ? j : peak;
    }

    for (first = peak; first > 0 && mean[first - 1] >= 0.2 * mean[peak]; first--)
    {
    }

    for (last = peak; last < iNpoints - 1 && mean[last + 1] >= 0.2 * mean[peak]; last++)
    {
    }

    centre = (arrTemperatures[first] + arrTemperatures[last]) / 2;
    half = x2_x3DistanceFactor * (arrTemperatures[last] - arrTemperatures[first]) / 2;
    free(mean);

    x[0] = centre - half - dIntervalwidth;
    x[1] = centre - half;
    x[2] = centre + half;
    x[3] = centre + half + dIntervalwidth;
    if (hrm_sanitize_range(arrTemperatures, iNpoints, x, &changed) != HRM_OK)
    {
        return HRM_FAIL(UID, HRM_ERR_TEMPERATURE_RANGE);
    }

    *rX1 = x[0];
    *rX2 = x[1];
    *rX3 = x[2];
    *rX4 = x[3];
    return HRM_OK;
}

/*
 * Normalizes every sample that is not Invalid between the pre-melt region [X1, X2] and the
 * post-melt region [X3, X4] (mode 0 Linear, 1 Proportional); a sample that cannot be
 * normalized is marked Invalid and its output row is left as it was.
 */
HRM_API int HRM_CALL CalculateNormalizedData(
    int iNsamples, int iNpoints, double *arrTemperatures, double **arrSignals, int *arrGrouping,
    double **arrNormSignalResults, double rX1, double rX2, double rX3, double rX4,
    int iModeTempInterval, int UID)
{
    double x[4] = {rX1, rX2, rX3, rX4};
    double *normalized;
    int i;
    int code = check_input(UID, __func__, iNsamples, iNpoints, arrTemperatures, arrSignals);

    if (code != HRM_OK)
    {
        return code;
    }

    if (arrGrouping == NULL || arrNormSignalResults == NULL || (iModeTempInterval != 0 && iModeTempInterval != 1))
    {
        return HRM_FAIL(UID, HRM_ERR_ARGUMENT);
    }

    code = check_regions(UID, __func__, arrTemperatures, iNpoints, x);
    if (code != HRM_OK)
    {
        return code;
    }

    normalized = malloc(sizeof(double) * iNpoints);
    if (normalized == NULL)
    {
        return HRM_FAIL(UID, HRM_ERR_MEMORY);
    }

    for (i = 0; i < iNsamples; i++)
    {
        if (arrGrouping[i] == HRM_GROUP_INVALID)
        {
            continue;
        }

        code = hrm_normalize(arrTemperatures, arrSignals[i], iNpoints, x, iModeTempInterval, normalized);
        if (code == HRM_ERR_CALCULATION)
        {
            arrGrouping[i] = HRM_GROUP_INVALID;
        }
        else if (code != HRM_OK)
        {
            free(normalized);
            return HRM_FAIL(UID, code);
        }
        else if (arrNormSignalResults[i] != NULL)
        {
            memcpy(arrNormSignalResults[i], normalized, sizeof(double) * iNpoints);
        }
    }

    free(normalized);
    return HRM_OK;
}

/* First derivative of each curve after a gliding average; mode 0 gives dF/dT, mode 1 -dF/dT. */
HRM_API int HRM_CALL CalculateDerivativeArrays(
    int iNdyeSamples, int iNpoints, double *arrTemperatures, double **arrDyeSignals,
    int iGlidingAverageParam, int iMode, double **arrDerivatives, int UID)
{
    int i;
    int code = check_input(UID, __func__, iNdyeSamples, iNpoints, arrTemperatures, arrDyeSignals);

    if (code != HRM_OK)
    {
        return code;
    }

    if (arrDerivatives == NULL || (iMode != 0 && iMode != 1) || iGlidingAverageParam > iNpoints)
    {
        return HRM_FAIL(UID, HRM_ERR_ARGUMENT);
    }

    for (i = 0; i < iNdyeSamples; i++)
    {
        if (arrDerivatives[i] == NULL)
        {
            return HRM_FAIL(UID, HRM_ERR_ARGUMENT);
        }

        code = hrm_smoothed_derivative(
            arrTemperatures, arrDyeSignals[i], iNpoints, iGlidingAverageParam, iMode == 1 ? -1.0 : 1.0, arrDerivatives[i]);
        if (code != HRM_OK)
        {
            return HRM_FAIL(UID, code);
        }
    }

    return HRM_OK;
}

/*
 * Automatic temperature shift from calibrator derivatives: each calibrator's melting peak (the
 * largest |dF/dT|) is moved onto the median peak of the plate. Samples entering with quality 0
 * are left alone; quality becomes 0 where no inner peak is found or the shift is larger than
 * the calibrator shift maximum (such samples still get their shift).
 */
HRM_API int HRM_CALL CalculateTemperatureDistribution(
    int iNdyeSamples, int iNpoints, double *arrTemperatures, double **arrDyeDerivatives,
    double *arrTempShifts, int *arrQuality, int UID)
{
    double *peaks;
    double *sorted;
    double *magnitude;
    double median;
    double maximum = hrm_calculation_parameter(HRM_CP_MAX_CALIBRATOR_SHIFT);
    int found = 0;
    int i;
    int j;
    int code = check_input(UID, __func__, iNdyeSamples, iNpoints, arrTemperatures, arrDyeDerivatives);

    if (code != HRM_OK)
    {
        return code;
    }

    if (arrTempShifts == NULL || arrQuality == NULL)
    {
        return HRM_FAIL(UID, HRM_ERR_ARGUMENT);
    }

    peaks = malloc(sizeof(double) * iNdyeSamples);
    sorted = malloc(sizeof(double) * iNdyeSamples);
    magnitude = malloc(sizeof(double) * iNpoints);
    if (peaks == NULL || sorted == NULL || magnitude == NULL)
    {
        free(peaks);
        free(sorted);
        free(magnitude);
        return HRM_FAIL(UID, HRM_ERR_MEMORY);
    }

    for (i = 0; i < iNdyeSamples; i++)
    {
        double height = 0;

        peaks[i] = NAN;
        if (arrQuality[i] == 0)
        {
            continue;
        }

        for (j = 0; j < iNpoints; j++)
        {
            magnitude[j] = fabs(arrDyeDerivatives[i][j]);
        }

        if (hrm_peak(arrTemperatures, magnitude, iNpoints, arrTemperatures[0], arrTemperatures[iNpoints - 1], &peaks[i], &height) == 1 &&
            height > 0 && isfinite(height))
        {
            for (j = found; j > 0 && sorted[j - 1] > peaks[i]; j--)
            {
                sorted[j] = sorted[j - 1];
            }

            sorted[j] = peaks[i];
            found++;
        }
        else
        {
            peaks[i] = NAN;
        }
    }

    median = found == 0 ? 0 : (found % 2 == 1 ? sorted[found / 2] : (sorted[found / 2 - 1] + sorted[found / 2]) / 2);
    for (i = 0; i < iNdyeSamples; i++)
    {
        if (arrQuality[i] == 0)
        {
            continue;
        }

        if (isnan(peaks[i]))
        {
            arrTempShifts[i] = 0;
            arrQuality[i] = 0;
        }
        else
        {
            arrTempShifts[i] = median - peaks[i];
            arrQuality[i] = fabs(arrTempShifts[i]) <= maximum ? 1 : 0;
        }
    }

    free(peaks);
    free(sorted);
    free(magnitude);
    return HRM_OK;
}

/*
 * Temperature shifts of normalized curves (Negative and Invalid samples get 0), moving every
 * curve onto the plate's mean position. Mode 0 (manual): the position is where the curve falls
 * through the given signal threshold (on the normalized scale 1..0, 0.05 = 5 %). Mode 1 (delta
 * derivative): the position is the peak of -dF/dT; the threshold comes back as the mean signal
 * there.
 */
HRM_API int HRM_CALL CalculateTemperatureShifts(
    int iNsamples, int iNpoints, double *arrTemperatures, double **arrSignals, int *arrGrouping,
    double *arrTempShifts, double *rSignalThreshold, int iModeSignalShift, int UID)
{
    double *positions;
    double *derivative;
    double sum = 0;
    double level_sum = 0;
    int found = 0;
    int i;
    int code = check_input(UID, __func__, iNsamples, iNpoints, arrTemperatures, arrSignals);

    if (code != HRM_OK)
    {
        return code;
    }

    if (arrGrouping == NULL || arrTempShifts == NULL || rSignalThreshold == NULL ||
        (iModeSignalShift != 0 && iModeSignalShift != 1))
    {
        return HRM_FAIL(UID, HRM_ERR_ARGUMENT);
    }

    if (iModeSignalShift == 0 &&
        !(*rSignalThreshold > 0 && *rSignalThreshold <= hrm_calculation_parameter(HRM_CP_MAX_SIGNAL_THRESHOLD)))
    {
        return HRM_FAIL(UID, HRM_ERR_ARGUMENT);
    }

    positions = malloc(sizeof(double) * iNsamples);
    derivative = malloc(sizeof(double) * iNpoints);
    if (positions == NULL || derivative == NULL)
    {
        free(positions);
        free(derivative);
        return HRM_FAIL(UID, HRM_ERR_MEMORY);
    }

    for (i = 0; i < iNsamples; i++)
    {
        int ok = 0;

        positions[i] = NAN;
        if (hrm_is_excluded(arrGrouping[i]))
        {
            continue;
        }

        if (iModeSignalShift == 0)
        {
            ok = hrm_crossing(arrTemperatures, arrSignals[i], iNpoints, *rSignalThreshold, &positions[i]);
        }
        else
        {
            double height;

            ok = hrm_smoothed_derivative(arrTemperatures, arrSignals[i], iNpoints, gliding_width(), -1.0, derivative) == HRM_OK &&
                hrm_peak(arrTemperatures, derivative, iNpoints, arrTemperatures[0], arrTemperatures[iNpoints - 1], &positions[i], &height) >= 0;
            if (ok)
            {
                level_sum += hrm_interpolate(arrTemperatures, arrSignals[i], iNpoints, positions[i]);
            }
        }

        if (ok)
        {
            sum += positions[i];
            found++;
        }
        else
        {
            positions[i] = NAN;
        }
    }

    free(derivative);
    if (found == 0)
    {
        free(positions);
        return HRM_FAIL(UID, HRM_ERR_CALCULATION);
    }

    for (i = 0; i < iNsamples; i++)
    {
        arrTempShifts[i] = isnan(positions[i]) ? 0 : sum / found - positions[i];
    }

    if (iModeSignalShift == 1)
    {
        *rSignalThreshold = level_sum / found;
    }

    free(positions);
    return HRM_OK;
}

/* Each curve moved along the temperature axis by its shift (edge values held at the ends). */
HRM_API int HRM_CALL CalculateTemperatureShiftedDisplayData(
    int iNsamples, int iNpoints, double *arrTemperatures, double **arrSignals, int *arrGrouping,
    double *arrTempShifts, double dX1, double dX2, double dX3, double dX4,
    double pdSignalThreshold, double **arrShiftedSignalResults, int UID)
{
    double x[4] = {dX1, dX2, dX3, dX4};
    int i;
    int j;
    int code = check_input(UID, __func__, iNsamples, iNpoints, arrTemperatures, arrSignals);

    if (code != HRM_OK)
    {
        return code;
    }

    if (arrGrouping == NULL || arrTempShifts == NULL || arrShiftedSignalResults == NULL ||
        !(pdSignalThreshold >= 0 && pdSignalThreshold <= hrm_calculation_parameter(HRM_CP_MAX_SIGNAL_THRESHOLD)))
    {
        return HRM_FAIL(UID, HRM_ERR_ARGUMENT);
    }

    code = check_regions(UID, __func__, arrTemperatures, iNpoints, x);
    if (code != HRM_OK)
    {
        return code;
    }

    for (i = 0; i < iNsamples; i++)
    {
        if (arrShiftedSignalResults[i] == NULL || !isfinite(arrTempShifts[i]))
        {
            return HRM_FAIL(UID, HRM_ERR_ARGUMENT);
        }

        for (j = 0; j < iNpoints; j++)
        {
            arrShiftedSignalResults[i][j] =
                hrm_interpolate(arrTemperatures, arrSignals[i], iNpoints, arrTemperatures[j] - arrTempShifts[i]);
        }
    }

    return HRM_OK;
}

/*
 * Difference of every curve to the mean of the reference curves. Mode 0: the references are
 * the samples marked 1 in rReferenceSample. Mode 1: the library takes the largest regular group
 * (lowest group code on a tie) and marks its samples 1, all others 0.
 */
HRM_API int HRM_CALL CalculateDisplayDifferenceData(
    int iNsamples, int iNpoints, double *arrTemperatures, double **arrSignals, int *arrGrouping,
    int *rReferenceSample, double **arrDiffSignalResults, int iModeReference, int UID)
{
    double *reference;
    int references = 0;
    int i;
    int j;
    int code = check_input(UID, __func__, iNsamples, iNpoints, arrTemperatures, arrSignals);

    if (code != HRM_OK)
    {
        return code;
    }

    if (arrGrouping == NULL || rReferenceSample == NULL || arrDiffSignalResults == NULL ||
        (iModeReference != 0 && iModeReference != 1))
    {
        return HRM_FAIL(UID, HRM_ERR_ARGUMENT);
    }

    if (iModeReference == 1)
    {
        int sizes[HRM_MAX_GROUPS] = {0};
        int best = -1;

        for (i = 0; i < iNsamples; i++)
        {
            if (arrGrouping[i] >= HRM_GROUP_FIRST && arrGrouping[i] <= HRM_GROUP_LAST)
            {
                sizes[arrGrouping[i] - HRM_GROUP_FIRST]++;
            }
        }

        for (i = 0; i < HRM_MAX_GROUPS; i++)
        {
            if (sizes[i] > 0 && (best < 0 || sizes[i] > sizes[best]))
            {
                best = i;
            }
        }

        if (best < 0)
        {
            return HRM_FAIL(UID, HRM_ERR_CALCULATION);
        }

        for (i = 0; i < iNsamples; i++)
        {
            rReferenceSample[i] = arrGrouping[i] == HRM_GROUP_FIRST + best ? 1 : 0;
        }
    }

    reference = calloc(iNpoints, sizeof(double));
    if (reference == NULL)
    {
        return HRM_FAIL(UID, HRM_ERR_MEMORY);
    }

    for (i = 0; i < iNsamples; i++)
    {
        if (rReferenceSample[i] != 0 && arrGrouping[i] != HRM_GROUP_INVALID)
        {
            for (j = 0; j < iNpoints; j++)
            {
                reference[j] += arrSignals[i][j];
            }

            references++;
        }
    }

    if (references == 0)
    {
        free(reference);
        return HRM_FAIL(UID, HRM_ERR_CALCULATION);
    }

    for (i = 0; i < iNsamples; i++)
    {
        if (arrDiffSignalResults[i] == NULL)
        {
            free(reference);
            return HRM_FAIL(UID, HRM_ERR_ARGUMENT);
        }

        for (j = 0; j < iNpoints; j++)
        {
            arrDiffSignalResults[i][j] = arrSignals[i][j] - reference[j] / references;
        }
    }

    free(reference);
    return HRM_OK;
}

typedef struct
{
    int members;
    double tm_sum;
    double shape_sum[SHAPE_POINTS];
} hrm_cluster;

static double cluster_score(const hrm_cluster *a, const hrm_cluster *b, double tm_tolerance, double morph_tolerance)
{
    double tm = fabs(a->tm_sum / a->members - b->tm_sum / b->members) / tm_tolerance;
    double sum = 0;
    double morph;
    int k;

    for (k = 0; k < SHAPE_POINTS; k++)
    {
        double difference = a->shape_sum[k] / a->members - b->shape_sum[k] / b->members;
        sum += difference * difference;
    }

    morph = sqrt(sum / SHAPE_POINTS) / morph_tolerance;
    return tm > morph ? tm : morph;
}

/*
 * Automatic grouping of normalized curves. Samples not yet defined or in a regular group are
 * (re)grouped; Negative, Unknown and Invalid samples keep their code. Each curve is described by
 * its Tm (peak of -dF/dT inside the active region [T2, T3]) and its shape around the Tm. Groups
 * are merged, closest first, while their mean Tm differ by no more than the Tm tolerance and
 * their mean shapes (RMS, on the normalized scale) by no more than the shape tolerance;
 * higher sensitivities mean tighter tolerances. At most 12 groups (or the positive number given
 * in rNbrOfFoundGroups) are made; Group1 is the largest. rNbrOfFoundGroups returns the count.
 */
HRM_API int HRM_CALL CalculateGroupingData(
    int iNsamples, int iNpoints, double *arrTemperatures, double **arrSignals, int *arrPositions,
    int *arrGrouping, int *rNbrOfFoundGroups, double *arrInputParams, int *arrInputParamsIDs,
    double **arrOutputValues, int *arrOutputValuesIDs, int iNbrColumns, int iNbrRows, int UID)
{
    const hrm_parameter *inputs;
    double x[4];
    double sensitivity_tm;
    double sensitivity_morph;
    double tm_tolerance;
    double morph_tolerance;
    double half;
    double *tms = NULL;
    double *shapes = NULL;
    double *derivative = NULL;
    double *scores = NULL;
    int *samples = NULL;
    int *owner = NULL;
    int *alive = NULL;
    int *order = NULL;
    hrm_cluster *clusters = NULL;
    int input_count;
    int output_count;
    int eligible = 0;
    int groups;
    int limit;
    int i;
    int j;
    int k;
    int code = check_input(UID, __func__, iNsamples, iNpoints, arrTemperatures, arrSignals);

    if (code != HRM_OK)
    {
        return code;
    }

    if (arrPositions == NULL || arrGrouping == NULL || rNbrOfFoundGroups == NULL || arrInputParams == NULL ||
        arrInputParamsIDs == NULL || arrOutputValues == NULL || arrOutputValuesIDs == NULL)
    {
        return HRM_FAIL(UID, HRM_ERR_ARGUMENT);
    }

    if (hrm_check_plate(arrPositions, iNsamples, iNbrColumns, iNbrRows) != HRM_OK)
    {
        return HRM_FAIL(UID, HRM_ERR_LIMITS);
    }

    /* The input arrays come from GetAvailableGroupInputParameterList: same length and ids. */
    inputs = hrm_group_input_parameters(&input_count);
    hrm_group_output_values(&output_count);
    x[0] = inputs[0].value;
    x[1] = inputs[1].value;
    x[2] = inputs[2].value;
    x[3] = inputs[3].value;
    sensitivity_tm = inputs[4].value;
    sensitivity_morph = inputs[5].value;
    for (i = 0; i < input_count; i++)
    {
        switch (arrInputParamsIDs[i])
        {
        case HRM_GI_T1: x[0] = arrInputParams[i]; break;
        case HRM_GI_T2: x[1] = arrInputParams[i]; break;
        case HRM_GI_T3: x[2] = arrInputParams[i]; break;
        case HRM_GI_T4: x[3] = arrInputParams[i]; break;
        case HRM_GI_SENSITIVITY_TM: sensitivity_tm = arrInputParams[i]; break;
        case HRM_GI_SENSITIVITY_MORPH: sensitivity_morph = arrInputParams[i]; break;
        default: break;
        }
    }

    if (!(sensitivity_tm >= 0 && sensitivity_tm <= 100) || !(sensitivity_morph >= 0 && sensitivity_morph <= 100))
    {
        return HRM_FAIL(UID, HRM_ERR_ARGUMENT);
    }

    code = check_regions(UID, __func__, arrTemperatures, iNpoints, x);
    if (code != HRM_OK)
    {
        return code;
    }

    tm_tolerance = 0.02 + 0.6 * (1 - sensitivity_tm / 100);
    morph_tolerance = 0.005 + 0.095 * (1 - sensitivity_morph / 100);
    half = (x[2] - x[1]) / 2;
    limit = *rNbrOfFoundGroups > 0 && *rNbrOfFoundGroups < HRM_MAX_GROUPS ? *rNbrOfFoundGroups : HRM_MAX_GROUPS;

    samples = malloc(sizeof(int) * iNsamples);
    tms = malloc(sizeof(double) * iNsamples);
    shapes = malloc(sizeof(double) * iNsamples * SHAPE_POINTS);
    derivative = malloc(sizeof(double) * iNpoints);
    owner = malloc(sizeof(int) * iNsamples);
    alive = malloc(sizeof(int) * iNsamples);
    order = malloc(sizeof(int) * iNsamples);
    clusters = malloc(sizeof(hrm_cluster) * iNsamples);
    scores = malloc(sizeof(double) * iNsamples * iNsamples);
    if (samples == NULL || tms == NULL || shapes == NULL || derivative == NULL || owner == NULL ||
        alive == NULL || order == NULL || clusters == NULL || scores == NULL)
    {
        code = HRM_FAIL(UID, HRM_ERR_MEMORY);
        goto done;
    }

    /* Tm and shape of every sample to be grouped; output values start at 0 for all samples. */
    for (i = 0; i < iNsamples; i++)
    {
        double *shape = &shapes[eligible * SHAPE_POINTS];
        double height;

        if (arrOutputValues[i] != NULL)
        {
            memset(arrOutputValues[i], 0, sizeof(double) * output_count);
        }

        if (!hrm_is_grouped(arrGrouping[i]))
        {
            continue;
        }

        code = hrm_smoothed_derivative(arrTemperatures, arrSignals[i], iNpoints, gliding_width(), -1.0, derivative);
        if (code != HRM_OK)
        {
            code = HRM_FAIL(UID, code);
            goto done;
        }

        if (hrm_peak(arrTemperatures, derivative, iNpoints, x[1], x[2], &tms[eligible], &height) < 0)
        {
            tms[eligible] = (x[1] + x[2]) / 2;
        }

        for (k = 0; k < SHAPE_POINTS; k++)
        {
            double offset = -half + 2 * half * k / (SHAPE_POINTS - 1);
            shape[k] = hrm_interpolate(arrTemperatures, arrSignals[i], iNpoints, tms[eligible] + offset);
        }

        samples[eligible] = i;
        owner[eligible] = eligible;
        alive[eligible] = 1;
        clusters[eligible].members = 1;
        clusters[eligible].tm_sum = tms[eligible];
        memcpy(clusters[eligible].shape_sum, shape, sizeof(double) * SHAPE_POINTS);
        eligible++;
    }

    for (i = 0; i < eligible; i++)
    {
        for (j = i + 1; j < eligible; j++)
        {
            scores[i * eligible + j] = cluster_score(&clusters[i], &clusters[j], tm_tolerance, morph_tolerance);
        }
    }

    /* Merge the closest pair of groups while they are alike, or while there are too many. */
    groups = eligible;
    while (groups > 1)
    {
        int a = -1;
        int b = -1;
        double best = 0;

        for (i = 0; i < eligible; i++)
        {
            if (!alive[i])
            {
                continue;
            }

            for (j = i + 1; j < eligible; j++)
            {
                if (alive[j] && (a < 0 || scores[i * eligible + j] < best))
                {
                    best = scores[i * eligible + j];
                    a = i;
                    b = j;
                }
            }
        }

        if (best > 1 && groups <= limit)
        {
            break;
        }

        clusters[a].members += clusters[b].members;
        clusters[a].tm_sum += clusters[b].tm_sum;
        for (k = 0; k < SHAPE_POINTS; k++)
        {
            clusters[a].shape_sum[k] += clusters[b].shape_sum[k];
        }

        alive[b] = 0;
        for (i = 0; i < eligible; i++)
        {
            if (owner[i] == b)
            {
                owner[i] = a;
            }
        }

        for (i = 0; i < eligible; i++)
        {
            if (alive[i] && i != a)
            {
                double score = cluster_score(&clusters[a], &clusters[i], tm_tolerance, morph_tolerance);
                scores[(i < a ? i : a) * eligible + (i < a ? a : i)] = score;
            }
        }

        groups--;
    }

    /* Group codes: largest group first, lower mean Tm first among equal sizes. */
    groups = 0;
    for (i = 0; i < eligible; i++)
    {
        if (!alive[i])
        {
            continue;
        }

        for (j = groups; j > 0; j--)
        {
            const hrm_cluster *other = &clusters[order[j - 1]];
            if (other->members > clusters[i].members ||
                (other->members == clusters[i].members &&
                 other->tm_sum / other->members <= clusters[i].tm_sum / clusters[i].members))
            {
                break;
            }

            order[j] = order[j - 1];
        }

        order[j] = i;
        groups++;
    }

    for (j = 0; j < groups; j++)
    {
        for (i = 0; i < eligible; i++)
        {
            if (owner[i] == order[j])
            {
                int sample = samples[i];
                const hrm_cluster *cluster = &clusters[order[j]];
                double sum = 0;

                arrGrouping[sample] = HRM_GROUP_FIRST + j;
                for (k = 0; k < SHAPE_POINTS; k++)
                {
                    double difference = shapes[i * SHAPE_POINTS + k] - cluster->shape_sum[k] / cluster->members;
                    sum += difference * difference;
                }

                if (arrOutputValues[sample] != NULL)
                {
                    for (k = 0; k < output_count; k++)
                    {
                        if (arrOutputValuesIDs[k] == HRM_GO_TM)
                        {
                            arrOutputValues[sample][k] = tms[i];
                        }
                        else if (arrOutputValuesIDs[k] == HRM_GO_SHAPE_DISTANCE)
                        {
                            arrOutputValues[sample][k] = sqrt(sum / SHAPE_POINTS);
                        }
                    }
                }
            }
        }
    }

    *rNbrOfFoundGroups = groups;
    code = HRM_OK;

done:
    free(samples);
    free(tms);
    free(shapes);
    free(derivative);
    free(owner);
    free(alive);
    free(order);
    free(clusters);
    free(scores);
    return code;
}

/* Details of the error recorded under a call id; the module name buffer holds 100 bytes. */
HRM_API int HRM_CALL GetHRMErrorInfo(int UID, char *moduleName, int *rLineNbr, unsigned int *rTimestamp, int *rCounts)
{
    if (moduleName == NULL || rLineNbr == NULL || rTimestamp == NULL || rCounts == NULL)
    {
        return HRM_ERR_ARGUMENT;
    }

    return hrm_error_info(UID, moduleName, 100, rLineNbr, rTimestamp, rCounts);
}

HRM_API int HRM_CALL GetHRMVersion(int *rLowVersion, int *rHighVersion, int UID)
{
    if (rLowVersion == NULL || rHighVersion == NULL)
    {
        return HRM_FAIL(UID, HRM_ERR_ARGUMENT);
    }

    *rLowVersion = HRM_VERSION_LOW;
    *rHighVersion = HRM_VERSION_HIGH;
    return HRM_OK;
}

/*
 * Resamples every curve onto one evenly spaced temperature scale: iNpoints temperatures from the
 * highest first temperature to the lowest last temperature of all samples (the range every
 * sample covers). Each sample's own temperatures may be in any order; signals are replaced in
 * place by linear interpolation, and arrTempResult receives the new temperatures.
 */
HRM_API int HRM_CALL RecalcRawDataForLinearTempScale(
    int iNsamples, int iNpoints, double **arrTemperatures, double **arrSignals, double *arrTempResult, int UID)
{
    double *t;
    double *y;
    double start = 0;
    double end = 0;
    int i;
    int j;
    int k;

    if (arrTemperatures == NULL || arrSignals == NULL || arrTempResult == NULL)
    {
        return HRM_FAIL(UID, HRM_ERR_ARGUMENT);
    }

    if (hrm_check_counts(iNsamples, iNpoints) != HRM_OK)
    {
        return HRM_FAIL(UID, HRM_ERR_LIMITS);
    }

    for (i = 0; i < iNsamples; i++)
    {
        double low;
        double high;

        if (arrTemperatures[i] == NULL || arrSignals[i] == NULL)
        {
            return HRM_FAIL(UID, HRM_ERR_ARGUMENT);
        }

        low = high = arrTemperatures[i][0];
        for (j = 0; j < iNpoints; j++)
        {
            if (!isfinite(arrTemperatures[i][j]) || !isfinite(arrSignals[i][j]))
            {
                return HRM_FAIL(UID, HRM_ERR_DATA);
            }

            low = arrTemperatures[i][j] < low ? arrTemperatures[i][j] : low;
            high = arrTemperatures[i][j] > high ? arrTemperatures[i][j] : high;
        }

        start = i == 0 || low > start ? low : start;
        end = i == 0 || high < end ? high : end;
    }

    if (!(end > start))
    {
        return HRM_FAIL(UID, HRM_ERR_DATA);
    }

    t = malloc(sizeof(double) * iNpoints);
    y = malloc(sizeof(double) * iNpoints);
    if (t == NULL || y == NULL)
    {
        free(t);
        free(y);
        return HRM_FAIL(UID, HRM_ERR_MEMORY);
    }

    for (j = 0; j < iNpoints; j++)
    {
        arrTempResult[j] = start + (end - start) * j / (iNpoints - 1);
    }

    for (i = 0; i < iNsamples; i++)
    {
        /* sort the sample's points by temperature (insertion: measured ramps are nearly sorted) */
        for (j = 0; j < iNpoints; j++)
        {
            for (k = j; k > 0 && t[k - 1] > arrTemperatures[i][j]; k--)
            {
                t[k] = t[k - 1];
                y[k] = y[k - 1];
            }

            t[k] = arrTemperatures[i][j];
            y[k] = arrSignals[i][j];
        }

        for (j = 0; j < iNpoints; j++)
        {
            arrSignals[i][j] = hrm_interpolate(t, y, iNpoints, arrTempResult[j]);
        }
    }

    free(t);
    free(y);
    return HRM_OK;
}

static int write_list(const hrm_parameter *list, int count, char **names, int *ids, double *values)
{
    int i;

    for (i = 0; i < count; i++)
    {
        if (hrm_write_name(names[i], list[i].name) != HRM_OK)
        {
            return HRM_ERR_ARGUMENT;
        }

        ids[i] = list[i].id;
        if (values != NULL)
        {
            values[i] = list[i].value;
        }
    }

    return HRM_OK;
}

HRM_API int HRM_CALL GetAvailableNbrOfGroupInputParams(int *count)
{
    if (count == NULL)
    {
        return HRM_ERR_ARGUMENT;
    }

    hrm_group_input_parameters(count);
    return HRM_OK;
}

HRM_API int HRM_CALL GetAvailableGroupInputParameterList(char **arrDescription, int *arrIDs, double *arrDefaultValues, int UID)
{
    int count;
    const hrm_parameter *list = hrm_group_input_parameters(&count);

    if (arrDescription == NULL || arrIDs == NULL || arrDefaultValues == NULL ||
        write_list(list, count, arrDescription, arrIDs, arrDefaultValues) != HRM_OK)
    {
        return HRM_FAIL(UID, HRM_ERR_ARGUMENT);
    }

    return HRM_OK;
}

HRM_API int HRM_CALL GetAvailableNbrOfGroupOutputValues(int *count)
{
    if (count == NULL)
    {
        return HRM_ERR_ARGUMENT;
    }

    hrm_group_output_values(count);
    return HRM_OK;
}

HRM_API int HRM_CALL GetAvailableGroupOutputValueList(char **arrDescription, int *arrIDs, int UID)
{
    int count;
    const hrm_parameter *list = hrm_group_output_values(&count);

    if (arrDescription == NULL || arrIDs == NULL || write_list(list, count, arrDescription, arrIDs, NULL) != HRM_OK)
    {
        return HRM_FAIL(UID, HRM_ERR_ARGUMENT);
    }

    return HRM_OK;
}

HRM_API int HRM_CALL GetAvailableNbrOfCalculationParams(int *count)
{
    if (count == NULL)
    {
        return HRM_ERR_ARGUMENT;
    }

    hrm_calculation_parameters(count);
    return HRM_OK;
}

HRM_API int HRM_CALL GetAvailableCalculationParameterList(char **arrDescription, int *arrIDs, double *arrValues, int UID)
{
    int count;
    const hrm_parameter *list = hrm_calculation_parameters(&count);

    if (arrDescription == NULL || arrIDs == NULL || arrValues == NULL ||
        write_list(list, count, arrDescription, arrIDs, arrValues) != HRM_OK)
    {
        return HRM_FAIL(UID, HRM_ERR_ARGUMENT);
    }

    return HRM_OK;
}

/*
 * The range check on its own: iNsamples is the number of temperatures. Valid T1..T4 come back
 * unchanged with riValueChanged 0; otherwise the nearest valid tuple with riValueChanged 1.
 * Temperatures that cannot hold three regions, or non-numbers, are refused.
 */
HRM_API int HRM_CALL TempRangeSanityCheck(
    int iNsamples, double *arrTemperatures, double *rX1, double *rX2, double *rX3, double *rX4,
    int *riValueChanged, int UID)
{
    double x[4];

    if (arrTemperatures == NULL || rX1 == NULL || rX2 == NULL || rX3 == NULL || rX4 == NULL || riValueChanged == NULL)
    {
        return HRM_FAIL(UID, HRM_ERR_ARGUMENT);
    }

    if (iNsamples < (int)hrm_calculation_parameter(HRM_CP_MIN_POINTS) ||
        iNsamples > (int)hrm_calculation_parameter(HRM_CP_MAX_POINTS))
    {
        return HRM_FAIL(UID, HRM_ERR_LIMITS);
    }

    if (hrm_check_temperatures(arrTemperatures, iNsamples) != HRM_OK)
    {
        return HRM_FAIL(UID, HRM_ERR_DATA);
    }

    x[0] = *rX1;
    x[1] = *rX2;
    x[2] = *rX3;
    x[3] = *rX4;
    if (hrm_sanitize_range(arrTemperatures, iNsamples, x, riValueChanged) != HRM_OK)
    {
        return HRM_FAIL(UID, HRM_ERR_TEMPERATURE_RANGE);
    }

    *rX1 = x[0];
    *rX2 = x[1];
    *rX3 = x[2];
    *rX4 = x[3];
    return HRM_OK;
}
