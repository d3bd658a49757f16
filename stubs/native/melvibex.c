/*
 * Stand-in for the MelviBex mouse MCU library lib/MelviBex/MelvibexITMCU_x86.dll (015_IxleRel/src/DllWrapper.cs).
 * Only the entry points that IxleRel.GM210Controller calls. The mouse is "plugged in" when devices.txt next to
 * the program (one device a line: VID PID USAGEPAGE USAGE in hex, # starts a comment) lists its VID and PID.
 * The mouse's CPI values, colours and current gear, its LED mode and rate, its key values and its macro area are
 * kept in memory. Every call returns 0 (success) or 1 (no device opened / index out of range).
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>

#define OK 0
#define FAIL 1
#define CPI_COUNT 8
#define KEY_MODES 4
#define KEY_COUNT 16
#define MACRO_SIZE 512

typedef void (*callback_t)(void *pProfileVal, void *pCurrentDPI, void *thisptr);

static int opened;
static uint32_t cpi[CPI_COUNT + 1];
static uint8_t cpi_color[CPI_COUNT + 1][3];
static uint32_t cur_gear = 1;
static uint32_t led_mode, led_rate, key_mode;
static uint8_t keys[KEY_MODES][KEY_COUNT + 1][4];
static uint8_t macro[MACRO_SIZE];
static callback_t callback;
static void *callback_this;

/* devices.txt in the folder of this library or one of the two folders above it (the program's folder) */
static int listed(uint32_t vid, uint32_t pid)
{
    Dl_info info;
    char path[4096];
    if (!dladdr((void *)listed, &info) || !info.dli_fname)
        return 0;
    snprintf(path, sizeof path - 16, "%s", info.dli_fname);
    for (int up = 0; up < 3; up++) {
        char *slash = strrchr(path, '/');
        if (!slash)
            return 0;
        strcpy(slash + 1, "devices.txt");
        FILE *f = fopen(path, "r");
        if (f) {
            char line[256];
            unsigned v, p;
            int found = 0;
            while (!found && fgets(line, sizeof line, f))
                found = line[0] != '#' && sscanf(line, "%x %x", &v, &p) == 2 && v == vid && p == pid;
            fclose(f);
            return found;
        }
        *slash = '\0';
    }
    return 0;
}

int InitMCUDevice(uint32_t VID, uint32_t PID)
{
    opened = listed(VID, PID);
    return opened ? OK : FAIL;
}

int Device_SetCallBack(callback_t cb, void *thisptr)
{
    callback = cb;
    callback_this = thisptr;
    return OK;
}

int Device_Set_LED_Breath_Mode(uint32_t LEDIndex)
{
    if (!opened)
        return FAIL;
    led_mode = LEDIndex;
    return OK;
}

int Device_Set_LED_Breath_Rate(uint32_t rate)
{
    if (!opened)
        return FAIL;
    led_rate = rate;
    return OK;
}

int Device_Set_Current_CPI_Gear(uint32_t gear)
{
    if (!opened || gear < 1 || gear > CPI_COUNT)
        return FAIL;
    cur_gear = gear;
    return OK;
}

int Device_Get_Current_CPI_Gear(uint32_t *pGear)
{
    if (!opened)
        return FAIL;
    *pGear = cur_gear;
    return OK;
}

int Device_Set_CPI_Value(uint32_t index, uint32_t value)
{
    if (!opened || index < 1 || index > CPI_COUNT)
        return FAIL;
    cpi[index] = value;
    return OK;
}

int Device_Set_CPI_Color(uint32_t index, uint8_t r, uint8_t g, uint8_t b)
{
    if (!opened || index < 1 || index > CPI_COUNT)
        return FAIL;
    cpi_color[index][0] = r;
    cpi_color[index][1] = g;
    cpi_color[index][2] = b;
    return OK;
}

int Devcie_Set_Key_Mode(uint32_t mode)
{
    if (!opened || mode >= KEY_MODES)
        return FAIL;
    key_mode = mode;
    return OK;
}

int Devcie_Set_Macro_Key(uint32_t mode, uint32_t index, uint8_t d0, uint8_t d1, uint8_t d2, uint8_t d3)
{
    if (!opened || mode >= KEY_MODES || index < 1 || index > KEY_COUNT)
        return FAIL;
    keys[mode][index][0] = d0;
    keys[mode][index][1] = d1;
    keys[mode][index][2] = d2;
    keys[mode][index][3] = d3;
    return OK;
}

int Devcie_Import_Base_Macro(const uint8_t *macroBuf)
{
    if (!opened)
        return FAIL;
    memcpy(macro, macroBuf, MACRO_SIZE);
    return OK;
}
