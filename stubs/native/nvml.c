/*
 * Stand-in for nvml.dll, the NVIDIA Management Library of the graphics driver (the calls the
 * hardware monitor makes: init/shutdown, device count and handle, temperature, fan speed, clocks,
 * power usage). It reports one GPU whose registers hold fixed raw values, in the library's units:
 * degrees Celsius, fan duty in percent, clocks in MHz, power in milliwatts. Calls other than init
 * answer NVML_ERROR_UNINITIALIZED (1) until nvmlInit_v2 has been called.
 */
#include <stddef.h>

#define NVML_SUCCESS 0
#define NVML_ERROR_UNINITIALIZED 1
#define NVML_ERROR_INVALID_ARGUMENT 2
#define NVML_ERROR_NOT_SUPPORTED 3

struct device {
    unsigned int temperature;   /* GPU core, degrees Celsius */
    unsigned int fan_percent;
    unsigned int clock_mhz[3];  /* graphics, SM, memory */
    unsigned int power_mw;
};

static struct device gpu = { 52, 38, { 1785, 1785, 7000 }, 123456 };
static int init_count;

int nvmlInit_v2(void) { init_count++; return NVML_SUCCESS; }

int nvmlShutdown(void)
{
    if (init_count == 0)
        return NVML_ERROR_UNINITIALIZED;
    init_count--;
    return NVML_SUCCESS;
}

int nvmlDeviceGetCount_v2(unsigned int *count)
{
    if (init_count == 0)
        return NVML_ERROR_UNINITIALIZED;
    if (count == NULL)
        return NVML_ERROR_INVALID_ARGUMENT;
    *count = 1;
    return NVML_SUCCESS;
}

int nvmlDeviceGetHandleByIndex_v2(unsigned int index, struct device **handle)
{
    if (init_count == 0)
        return NVML_ERROR_UNINITIALIZED;
    if (index != 0 || handle == NULL)
        return NVML_ERROR_INVALID_ARGUMENT;
    *handle = &gpu;
    return NVML_SUCCESS;
}

int nvmlDeviceGetTemperature(struct device *device, int sensor, unsigned int *value)
{
    if (init_count == 0)
        return NVML_ERROR_UNINITIALIZED;
    if (device != &gpu || value == NULL || sensor != 0)
        return NVML_ERROR_INVALID_ARGUMENT;
    *value = device->temperature;
    return NVML_SUCCESS;
}

int nvmlDeviceGetFanSpeed(struct device *device, unsigned int *value)
{
    if (init_count == 0)
        return NVML_ERROR_UNINITIALIZED;
    if (device != &gpu || value == NULL)
        return NVML_ERROR_INVALID_ARGUMENT;
    *value = device->fan_percent;
    return NVML_SUCCESS;
}

int nvmlDeviceGetClockInfo(struct device *device, int type, unsigned int *value)
{
    if (init_count == 0)
        return NVML_ERROR_UNINITIALIZED;
    if (device != &gpu || value == NULL || type < 0 || type > 2)
        return NVML_ERROR_INVALID_ARGUMENT;
    *value = device->clock_mhz[type];
    return NVML_SUCCESS;
}

int nvmlDeviceGetPowerUsage(struct device *device, unsigned int *value)
{
    if (init_count == 0)
        return NVML_ERROR_UNINITIALIZED;
    if (device != &gpu || value == NULL)
        return NVML_ERROR_INVALID_ARGUMENT;
    *value = device->power_mw;
    return NVML_SUCCESS;
}
