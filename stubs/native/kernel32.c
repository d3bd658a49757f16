/*
 * Stand-in for the Windows kernel32 library (DllImport "kernel32.dll"), for GetTickCount, which
 * 005_CSystemLib's CTick declares: the milliseconds since the system started, wrapping at 2^32
 * (the monotonic clock, the same clock as the user32 stand-in's last input time).
 */
#include <stdint.h>
#include <time.h>

uint32_t GetTickCount(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return (uint32_t)(ts.tv_sec * 1000ULL + ts.tv_nsec / 1000000);
}
