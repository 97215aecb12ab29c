/*
 * Stand-in written for this project for the vendor's native HRM library "hrm.dll": the curve
 * math behind the entry points (temperature range check, interpolation, gliding average,
 * derivatives, peaks, normalization between the pre- and post-melt regions).
 */
#include "hrm.h"

#include <math.h>
#include <stdlib.h>

/* Samples the library still has to place in a group: not yet defined, or in a regular group. */
int hrm_is_grouped(int grouping)
{
    return grouping == HRM_GROUP_NOT_DEFINED ||
        (grouping >= HRM_GROUP_FIRST && grouping <= HRM_GROUP_LAST);
}

/* Negative and invalid samples take no part in values derived from the whole plate. */
int hrm_is_excluded(int grouping)
{
    return grouping == HRM_GROUP_NEGATIVE || grouping == HRM_GROUP_INVALID;
}

int hrm_check_temperatures(const double *t, int n)
{
    int i;

    for (i = 0; i < n; i++)
    {
        if (!isfinite(t[i]) || (i > 0 && t[i] <= t[i - 1]))
        {
            return HRM_ERR_DATA;
        }
    }

    return HRM_OK;
}

/* Measured temperatures strictly between from and to. */
static int hrm_points_within(const double *t, int n, double from, double to)
{
    int count = 0;
    int j;

    for (j = 0; j < n; j++)
    {
        count += t[j] > from && t[j] < to;
    }

    return count;
}

/*
 * Checks T1..T4 against the measured temperatures. A tuple passes as the program's own check of
 * the regions (HrmValidationService) leaves it: inside the measured temperatures, three measured
 * points strictly inside each of the pre- and post-melt regions, the active region at least the
 * minimum region width wide. Any other tuple is moved to the nearest one whose regions are in
 * order and each at least the minimum region width wide, never narrower than four temperature
 * steps (so three measured points lie inside each), and *changed is set; a temperature span too
 * short for three such regions, or a value that is not a number, fails.
 */
int hrm_sanitize_range(const double *t, int n, double x[4], int *changed)
{
    const double eps = 1e-9;
    double lo = t[0];
    double hi = t[n - 1];
    double width = hrm_calculation_parameter(HRM_CP_MIN_REGION);
    double step = (hi - lo) / (n - 1);
    double y[4];
    int i;
    int j;

    *changed = 0;
    for (i = 0; i < 4; i++)
    {
        if (!isfinite(x[i]))
        {
            return HRM_ERR_TEMPERATURE_RANGE;
        }
    }

    if (x[0] >= lo - eps && x[3] <= hi + eps && x[2] - x[1] >= width - eps &&
        hrm_points_within(t, n, x[0], x[1]) >= 3 && hrm_points_within(t, n, x[2], x[3]) >= 3)
    {
        return HRM_OK;
    }

    if (width < 4 * step)
    {
        width = 4 * step;
    }

    if (hi - lo < 3 * width)
    {
        return HRM_ERR_TEMPERATURE_RANGE;
    }

    for (i = 0; i < 4; i++)
    {
        y[i] = x[i] < lo ? lo : (x[i] > hi ? hi : x[i]);
    }

    for (i = 1; i < 4; i++)
    {
        for (j = i; j > 0 && y[j] < y[j - 1]; j--)
        {
            double swap = y[j];
            y[j] = y[j - 1];
            y[j - 1] = swap;
        }
    }

    for (i = 1; i < 4; i++)
    {
        if (y[i] < y[i - 1] + width)
        {
            y[i] = y[i - 1] + width;
        }
    }

    if (y[3] > hi)
    {
        y[3] = hi;
    }

    for (i = 2; i >= 0; i--)
    {
        if (y[i] > y[i + 1] - width)
        {
            y[i] = y[i + 1] - width;
        }
    }

    if (y[0] < lo - eps)
    {
        return HRM_ERR_TEMPERATURE_RANGE;
    }

    for (i = 0; i < 4; i++)
    {
        x[i] = y[i];
    }

    *changed = 1;
    return HRM_OK;
}

/* Linear interpolation on increasing t; outside the range the edge value is held. */
double hrm_interpolate(const double *t, const double *y, int n, double x)
{
    int lo = 0;
    int hi = n - 1;

    if (x <= t[0])
    {
        return y[0];
    }

    if (x >= t[n - 1])
    {
        return y[n - 1];
    }

    while (hi - lo > 1)
    {
        int mid = (lo + hi) / 2;
        if (t[mid] <= x)
        {
            lo = mid;
        }
        else
        {
            hi = mid;
        }
    }

    if (t[hi] == t[lo])
    {
        return y[lo];
    }

    return y[lo] + (y[hi] - y[lo]) * (x - t[lo]) / (t[hi] - t[lo]);
}

/* Centered gliding average over width points; the window shrinks at both ends. */
void hrm_moving_average(const double *y, int n, int width, double *out)
{
    int half = width > 1 ? width / 2 : 0;
    int j;

    for (j = 0; j < n; j++)
    {
        int from = j - half < 0 ? 0 : j - half;
        int to = j + half > n - 1 ? n - 1 : j + half;
        double sum = 0;
        int k;

        for (k = from; k <= to; k++)
        {
            sum += y[k];
        }

        out[j] = sum / (to - from + 1);
    }
}

/* First derivative: central differences inside, one-sided at both ends. */
void hrm_derivative(const double *t, const double *y, int n, double *out)
{
    int j;

    out[0] = (y[1] - y[0]) / (t[1] - t[0]);
    out[n - 1] = (y[n - 1] - y[n - 2]) / (t[n - 1] - t[n - 2]);
    for (j = 1; j < n - 1; j++)
    {
        out[j] = (y[j + 1] - y[j - 1]) / (t[j + 1] - t[j - 1]);
    }
}

/* Derivative of the gliding average of y, multiplied by sign (-1 gives -dF/dT). */
int hrm_smoothed_derivative(const double *t, const double *y, int n, int width, double sign, double *out)
{
    double *smooth = calloc(n, sizeof(double));
    int j;

    if (smooth == NULL)
    {
        return HRM_ERR_MEMORY;
    }

    hrm_moving_average(y, n, width, smooth);
    hrm_derivative(t, smooth, n, out);
    for (j = 0; j < n; j++)
    {
        out[j] *= sign;
    }

    free(smooth);
    return HRM_OK;
}

/*
 * Highest value of d for temperatures in [from, to]. Returns -1 when no point lies there, 0
 * when the maximum sits on the window's edge (position is that point), 1 for an inner maximum,
 * whose position is refined by a parabola through it and its neighbours.
 */
int hrm_peak(const double *t, const double *d, int n, double from, double to, double *position, double *height)
{
    int best = -1;
    int first = -1;
    int last = -1;
    int j;

    for (j = 0; j < n; j++)
    {
        if (t[j] >= from && t[j] <= to)
        {
            if (first < 0)
            {
                first = j;
            }

            last = j;
            if (best < 0 || d[j] > d[best])
            {
                best = j;
            }
        }
    }

    if (best < 0)
    {
        return -1;
    }

    *position = t[best];
    *height = d[best];
    if (best == first || best == last)
    {
        return 0;
    }

    {
        double x0 = t[best - 1], x1 = t[best], x2 = t[best + 1];
        double y0 = d[best - 1], y1 = d[best], y2 = d[best + 1];
        double denominator = (x1 - x0) * (y1 - y2) - (x1 - x2) * (y1 - y0);

        if (denominator != 0)
        {
            double vertex = x1 - 0.5 * ((x1 - x0) * (x1 - x0) * (y1 - y2) - (x1 - x2) * (x1 - x2) * (y1 - y0)) / denominator;
            if (vertex > x0 && vertex < x2)
            {
                *position = vertex;
            }
        }
    }

    return 1;
}

/* Least-squares line through the points in [from, to]; returns how many points it used. */
int hrm_fit_line(const double *t, const double *y, int n, double from, double to, double *slope, double *offset)
{
    double st = 0, sy = 0, stt = 0, sty = 0;
    int count = 0;
    int j;

    for (j = 0; j < n; j++)
    {
        if (t[j] >= from && t[j] <= to)
        {
            st += t[j];
            sy += y[j];
            stt += t[j] * t[j];
            sty += t[j] * y[j];
            count++;
        }
    }

    if (count == 0)
    {
        return 0;
    }

    if (count == 1 || count * stt - st * st == 0)
    {
        *slope = 0;
        *offset = sy / count;
    }
    else
    {
        *slope = (count * sty - st * sy) / (count * stt - st * st);
        *offset = (sy - *slope * st) / count;
    }

    return count;
}

/*
 * Scales a melt curve to 1 (before melting) .. 0 (melted) between the pre-melt region
 * [T1, T2] and the post-melt region [T3, T4].
 * Mode 0 (Linear): a straight line is fitted through each region, so sloping backgrounds are
 * taken out point by point. Mode 1 (Proportional): each region is taken at its mean level.
 * A curve that does not fall from the first region to the second cannot be normalized.
 */
int hrm_normalize(const double *t, const double *y, int n, const double x[4], int mode, double *out)
{
    double pre_slope, pre_offset, post_slope, post_offset;
    int j;

    if (mode != 0 && mode != 1)
    {
        return HRM_ERR_ARGUMENT;
    }

    if (hrm_fit_line(t, y, n, x[0], x[1], &pre_slope, &pre_offset) < (mode == 0 ? 2 : 1) ||
        hrm_fit_line(t, y, n, x[2], x[3], &post_slope, &post_offset) < (mode == 0 ? 2 : 1))
    {
        return HRM_ERR_TEMPERATURE_RANGE;
    }

    if (mode == 1)
    {
        /* Flat levels: the plain mean of each region. */
        double pre_sum = 0, post_sum = 0;
        int pre_count = 0, post_count = 0;

        for (j = 0; j < n; j++)
        {
            if (t[j] >= x[0] && t[j] <= x[1])
            {
                pre_sum += y[j];
                pre_count++;
            }

            if (t[j] >= x[2] && t[j] <= x[3])
            {
                post_sum += y[j];
                post_count++;
            }
        }

        pre_slope = 0;
        post_slope = 0;
        pre_offset = pre_sum / pre_count;
        post_offset = post_sum / post_count;
    }

    for (j = 0; j < n; j++)
    {
        double top = pre_slope * t[j] + pre_offset;
        double bottom = post_slope * t[j] + post_offset;
        double span = top - bottom;
        double scale = fabs(top) > fabs(bottom) ? fabs(top) : fabs(bottom);

        if (!(span > 1e-9 * scale) || !isfinite(y[j]))
        {
            return HRM_ERR_CALCULATION;
        }

        out[j] = (y[j] - bottom) / span;
    }

    return HRM_OK;
}

/*
 * Temperature at which a falling curve passes the level for the last time (scanning from the
 * hot end), interpolated between the two points around it. Returns 0 when it never does.
 */
int hrm_crossing(const double *t, const double *y, int n, double level, double *position)
{
    int k;

    for (k = n - 2; k >= 0; k--)
    {
        if (y[k] >= level && y[k + 1] < level)
        {
            *position = t[k] + (level - y[k]) * (t[k + 1] - t[k]) / (y[k + 1] - y[k]);
            return 1;
        }
    }

    return 0;
}
