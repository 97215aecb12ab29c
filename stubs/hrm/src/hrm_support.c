/*
 * Stand-in written for this project for the vendor's native HRM library "hrm.dll": error
 * records per call id, the parameter lists and the limit checks shared by the entry points.
 */
#include "hrm.h"

#include <pthread.h>
#include <stdio.h>
#include <string.h>
#include <time.h>

#define HRM_ERROR_SLOTS 64

typedef struct
{
    int used;
    int uid;
    int code;
    char module[64];
    int line;
    unsigned int timestamp;
    int counts;
} hrm_error_record;

static hrm_error_record error_records[HRM_ERROR_SLOTS];
static int next_error_slot = 0;
static pthread_mutex_t error_lock = PTHREAD_MUTEX_INITIALIZER;

/* Limits and defaults the library works with; the interop reads them through the lists. */
static const hrm_parameter calculation_parameters[] = {
    {HRM_CP_MIN_SAMPLES, "MinSampleCount", 1},
    {HRM_CP_MAX_SAMPLES, "MaxSampleCount", 384},
    {HRM_CP_MIN_POINTS, "MinDataPointCount", 10},
    {HRM_CP_MAX_POINTS, "MaxDataPointCount", 2000},
    {HRM_CP_MAX_COLUMNS, "NumberOfColumnsMax", 24},
    {HRM_CP_MAX_ROWS, "NumberOfRowsMax", 16},
    {HRM_CP_MAX_SIGNAL_THRESHOLD, "HrmManualShiftMaximum", 0.5},
    {HRM_CP_MAX_CALIBRATOR_SHIFT, "HrmCalibratorShiftMaximum", 2.0},
    {HRM_CP_GLIDING_AVERAGE, "HrmGlidingAverageWidth", 5},
    {HRM_CP_MIN_REGION, "HrmMinMeltingRegion", 0.5},
};

static const hrm_parameter group_input_parameters[] = {
    {HRM_GI_T1, "PreMeltRegionStart", 70},
    {HRM_GI_T2, "ActiveMeltRegionStart", 71},
    {HRM_GI_T3, "ActiveMeltRegionEnd", 75},
    {HRM_GI_T4, "PostMeltRegionEnd", 76},
    {HRM_GI_SENSITIVITY_TM, "SensitivityTm", 50},
    {HRM_GI_SENSITIVITY_MORPH, "SensitivityMorph", 50},
    {HRM_GI_DISTANCE_FACTOR, "DistanceFactor", 1.5},
    {HRM_GI_INTERVAL_WIDTH, "CurveJumpWidth", 1.0},
};

static const hrm_parameter group_output_values[] = {
    {HRM_GO_TM, "Tm", 0},
    {HRM_GO_SHAPE_DISTANCE, "ShapeDistance", 0},
};

#define COUNT_OF(a) ((int)(sizeof(a) / sizeof((a)[0])))

/*
 * Records an error for the call id and returns the code, so entry points can write
 * "return HRM_FAIL(uid, code);". A second error under the same uid only raises its count.
 */
int hrm_fail(int uid, int code, const char *module, int line)
{
    int i;
    hrm_error_record *record = NULL;

    pthread_mutex_lock(&error_lock);
    for (i = 0; i < HRM_ERROR_SLOTS; i++)
    {
        if (error_records[i].used && error_records[i].uid == uid)
        {
            record = &error_records[i];
            break;
        }
    }

    if (record != NULL)
    {
        record->counts++;
    }
    else
    {
        record = &error_records[next_error_slot];
        next_error_slot = (next_error_slot + 1) % HRM_ERROR_SLOTS;
        record->used = 1;
        record->uid = uid;
        record->code = code;
        snprintf(record->module, sizeof(record->module), "%s", module);
        record->line = line;
        record->timestamp = (unsigned int)time(NULL);
        record->counts = 1;
    }
    pthread_mutex_unlock(&error_lock);

    return code;
}

int hrm_error_info(int uid, char *module, size_t module_size, int *line, unsigned int *timestamp, int *counts)
{
    int i;
    int result = HRM_ERR_NO_INFO;

    pthread_mutex_lock(&error_lock);
    for (i = 0; i < HRM_ERROR_SLOTS; i++)
    {
        if (error_records[i].used && error_records[i].uid == uid)
        {
            /* The reader stops at a line feed, not at the terminating zero. */
            snprintf(module, module_size, "%s\n", error_records[i].module);
            *line = error_records[i].line;
            *timestamp = error_records[i].timestamp;
            *counts = error_records[i].counts;
            result = HRM_OK;
            break;
        }
    }
    pthread_mutex_unlock(&error_lock);

    if (result != HRM_OK)
    {
        snprintf(module, module_size, "unknown\n");
        *line = 0;
        *timestamp = 0;
        *counts = 0;
    }

    return result;
}

const hrm_parameter *hrm_calculation_parameters(int *count)
{
    *count = COUNT_OF(calculation_parameters);
    return calculation_parameters;
}

const hrm_parameter *hrm_group_input_parameters(int *count)
{
    *count = COUNT_OF(group_input_parameters);
    return group_input_parameters;
}

const hrm_parameter *hrm_group_output_values(int *count)
{
    *count = COUNT_OF(group_output_values);
    return group_output_values;
}

double hrm_calculation_parameter(int id)
{
    int i;
    for (i = 0; i < COUNT_OF(calculation_parameters); i++)
    {
        if (calculation_parameters[i].id == id)
        {
            return calculation_parameters[i].value;
        }
    }

    return 0;
}

/* Name buffers are 255 bytes, allocated by the caller; a line feed ends the name for the reader. */
int hrm_write_name(char *target, const char *name)
{
    if (target == NULL)
    {
        return HRM_ERR_ARGUMENT;
    }

    snprintf(target, 255, "%s\n", name);
    return HRM_OK;
}

int hrm_check_counts(int samples, int points)
{
    if (samples < (int)hrm_calculation_parameter(HRM_CP_MIN_SAMPLES) ||
        samples > (int)hrm_calculation_parameter(HRM_CP_MAX_SAMPLES) ||
        points < (int)hrm_calculation_parameter(HRM_CP_MIN_POINTS) ||
        points > (int)hrm_calculation_parameter(HRM_CP_MAX_POINTS))
    {
        return HRM_ERR_LIMITS;
    }

    return HRM_OK;
}

/* Plate size within the limits, and every position (0-based) on the plate. */
int hrm_check_plate(const int *positions, int samples, int columns, int rows)
{
    int i;

    if (columns < 1 || rows < 1 ||
        columns > (int)hrm_calculation_parameter(HRM_CP_MAX_COLUMNS) ||
        rows > (int)hrm_calculation_parameter(HRM_CP_MAX_ROWS) ||
        samples > columns * rows)
    {
        return HRM_ERR_LIMITS;
    }

    for (i = 0; i < samples; i++)
    {
        if (positions[i] < 0 || positions[i] >= columns * rows)
        {
            return HRM_ERR_LIMITS;
        }
    }

    return HRM_OK;
}
