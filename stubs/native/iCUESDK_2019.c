/*
 * Stand-in for iCUESDK_2019, the 32-bit iCUE SDK 4 library (016 CUENativeX86Methods): the same
 * device and answers as iCUESDK.x64_2019.c.
 */
#include "iCUESDK.x64_2019.c"
