/*
 * Stand-in written for this project: a small native HRM (high resolution melting) calculation
 * library that replaces the vendor's "hrm.dll", which no registry serves. It exports the entry
 * points that Telvimex.LC120.Analysis.Hrm.Interop (HrmInteropService) imports and does the
 * melt-curve math from the arrays it is given. This header holds the shared internals.
 */
#ifndef HRM_H
#define HRM_H

#include <stddef.h>

#if defined(_WIN32)
#define HRM_API __declspec(dllexport)
#define HRM_CALL __stdcall
#else
#define HRM_API __attribute__((visibility("default")))
#if defined(__i386__)
#define HRM_CALL __attribute__((stdcall))
#else
#define HRM_CALL
#endif
#endif

#define HRM_VERSION_HIGH 1
#define HRM_VERSION_LOW 0

/* Return codes: 0 is success, anything else makes the interop throw. */
#define HRM_OK 0
#define HRM_ERR_ARGUMENT 1          /* null pointer, unknown mode, value out of its range */
#define HRM_ERR_LIMITS 2            /* sample, point, plate or position count outside the limits */
#define HRM_ERR_TEMPERATURE_RANGE 3 /* T1..T4 do not fit the temperatures */
#define HRM_ERR_DATA 4              /* temperatures not increasing, values not finite */
#define HRM_ERR_CALCULATION 5       /* nothing to calculate from (no valid sample, no reference) */
#define HRM_ERR_NO_INFO 6           /* GetHRMErrorInfo: nothing recorded for that uid */
#define HRM_ERR_MEMORY 7

/* Grouping codes shared with the interop's GroupingEnum. */
#define HRM_GROUP_NOT_DEFINED (-1)
#define HRM_GROUP_NEGATIVE 1
#define HRM_GROUP_UNKNOWN 2
#define HRM_GROUP_INVALID 3
#define HRM_GROUP_FIRST 101
#define HRM_GROUP_LAST 112
#define HRM_MAX_GROUPS (HRM_GROUP_LAST - HRM_GROUP_FIRST + 1)

/* Calculation parameter ids (CalculationParameterEnum). */
#define HRM_CP_MIN_SAMPLES 3000
#define HRM_CP_MAX_SAMPLES 3001
#define HRM_CP_MIN_POINTS 3002
#define HRM_CP_MAX_POINTS 3003
#define HRM_CP_MAX_COLUMNS 3004
#define HRM_CP_MAX_ROWS 3005
#define HRM_CP_MAX_SIGNAL_THRESHOLD 3018
#define HRM_CP_MAX_CALIBRATOR_SHIFT 3019
#define HRM_CP_GLIDING_AVERAGE 3020
#define HRM_CP_MIN_REGION 3047

/* Group input parameter ids (GroupInputParameterEnum). */
#define HRM_GI_T1 1000
#define HRM_GI_T2 1001
#define HRM_GI_T3 1002
#define HRM_GI_T4 1003
#define HRM_GI_SENSITIVITY_TM 1005
#define HRM_GI_SENSITIVITY_MORPH 1006
#define HRM_GI_DISTANCE_FACTOR 1008
#define HRM_GI_INTERVAL_WIDTH 1009

/* Group output value ids. */
#define HRM_GO_TM 2000
#define HRM_GO_SHAPE_DISTANCE 2001

typedef struct
{
    int id;
    const char *name;
    double value;
} hrm_parameter;

/* hrm_support.c */
int hrm_fail(int uid, int code, const char *module, int line);
#define HRM_FAIL(uid, code) hrm_fail((uid), (code), __func__, __LINE__)
int hrm_error_info(int uid, char *module, size_t module_size, int *line, unsigned int *timestamp, int *counts);

const hrm_parameter *hrm_calculation_parameters(int *count);
const hrm_parameter *hrm_group_input_parameters(int *count);
const hrm_parameter *hrm_group_output_values(int *count);
double hrm_calculation_parameter(int id);
int hrm_write_name(char *target, const char *name);

int hrm_check_counts(int samples, int points);
int hrm_check_plate(const int *positions, int samples, int columns, int rows);

/* hrm_math.c */
int hrm_is_grouped(int grouping);
int hrm_is_excluded(int grouping);
int hrm_check_temperatures(const double *t, int n);
int hrm_sanitize_range(const double *t, int n, double x[4], int *changed);
double hrm_interpolate(const double *t, const double *y, int n, double x);
void hrm_moving_average(const double *y, int n, int width, double *out);
void hrm_derivative(const double *t, const double *y, int n, double *out);
int hrm_smoothed_derivative(const double *t, const double *y, int n, int width, double sign, double *out);
int hrm_peak(const double *t, const double *d, int n, double from, double to, double *position, double *height);
int hrm_normalize(const double *t, const double *y, int n, const double x[4], int mode, double *out);
int hrm_crossing(const double *t, const double *y, int n, double level, double *position);
int hrm_fit_line(const double *t, const double *y, int n, double from, double to, double *slope, double *offset);

#endif
