/*
 * Stand-in for the Windows user32 library (DllImport "user32", "user32.dll", "User32.dll", "USER32.dll"), for the
 * entry points that 003's HDROper, 005_CSystemLib (User32Wrapper, User32Helper) and CToolClassLib.Sys call.
 * Two displays, \\.\DISPLAY1 and \\.\DISPLAY2 side by side, with the two monitors of the DDCHelperLib stand-in on them
 * in its order: each its modes, current mode and orientation in memory (EnumDisplaySettings / ChangeDisplaySettingsEx,
 * and QueryDisplayConfig reports the same, a path each with its own source/target id, GDI name and monitor);
 * SystemParametersInfo keyboard/mouse values in memory; the keyboard's toggle keys; the last input time (no input
 * comes in, so it stays at the time the library was loaded); the monitor power state set by SC_MONITORPOWER.
 * Strings are UTF-16 (W entry points); structs follow the Windows layouts.
 */
#include <stdint.h>
#include <unistd.h>
#include <string.h>
#include <time.h>

typedef struct { uint32_t LowPart; int32_t HighPart; } LUID;
typedef struct { uint32_t Numerator, Denominator; } RATIONAL;
typedef struct { uint32_t cx, cy; } REGION2D;

typedef struct { LUID adapterId; uint32_t id, modeInfoIdx, statusFlags; } PATH_SOURCE_INFO;
typedef struct {
    LUID adapterId; uint32_t id, modeInfoIdx; int32_t outputTechnology; uint32_t rotation, scaling;
    RATIONAL refreshRate; uint32_t scanLineOrdering; int32_t targetAvailable; uint32_t statusFlags;
} PATH_TARGET_INFO;
typedef struct { PATH_SOURCE_INFO sourceInfo; PATH_TARGET_INFO targetInfo; uint32_t flags; } PATH_INFO;

typedef struct {
    uint64_t pixelRate; RATIONAL hSyncFreq, vSyncFreq; REGION2D activeSize, totalSize;
    uint32_t videoStandard, scanLineOrdering;
} VIDEO_SIGNAL_INFO;
typedef struct { uint32_t width, height, pixelFormat; int32_t x, y; } SOURCE_MODE;
typedef struct {
    uint32_t infoType, id; LUID adapterId;
    union { VIDEO_SIGNAL_INFO targetMode; SOURCE_MODE sourceMode; } u;
} MODE_INFO;

typedef struct { uint32_t type, size; LUID adapterId; uint32_t id; } DEVICE_INFO_HEADER;
typedef struct {
    DEVICE_INFO_HEADER header; uint32_t flags; int32_t outputTechnology; uint16_t edidManufactureId, edidProductCodeId;
    uint32_t connectorInstance; uint16_t monitorFriendlyDeviceName[64], monitorDevicePath[128];
} TARGET_DEVICE_NAME;
typedef struct { DEVICE_INFO_HEADER header; uint32_t value, colorEncoding, bitsPerColorChannel; } ADVANCED_COLOR_INFO;
typedef struct { DEVICE_INFO_HEADER header; uint16_t viewGdiDeviceName[32]; } SOURCE_DEVICE_NAME;

typedef struct {
    uint16_t dmDeviceName[32];
    uint16_t dmSpecVersion, dmDriverVersion, dmSize, dmDriverExtra;
    uint32_t dmFields;
    int32_t dmPositionX, dmPositionY;
    uint32_t dmDisplayOrientation, dmDisplayFixedOutput;
    int16_t dmColor, dmDuplex, dmYResolution, dmTTOption, dmCollate;
    uint16_t dmFormName[32];
    uint16_t dmLogPixels;
    uint32_t dmBitsPerPel, dmPelsWidth, dmPelsHeight, dmDisplayFlags, dmDisplayFrequency;
    uint32_t dmICMMethod, dmICMIntent, dmMediaType, dmDitherType, dmReserved1, dmReserved2, dmPanningWidth, dmPanningHeight;
} DEVMODEW;

typedef struct { uint32_t cbSize, dwTime; } LASTINPUTINFO;

#define ERROR_SUCCESS 0
#define ERROR_INVALID_PARAMETER 87
#define ERROR_INSUFFICIENT_BUFFER 122
#define QDC_ALL_PATHS 1
#define QDC_ONLY_ACTIVE_PATHS 2
#define QDC_DATABASE_CURRENT 4
#define DM_DISPLAYORIENTATION 0x00000080
#define DM_BITSPERPEL 0x00040000
#define DM_PELSWIDTH 0x00080000
#define DM_PELSHEIGHT 0x00100000
#define DM_DISPLAYFREQUENCY 0x00400000
#define CDS_TEST 0x00000002
#define DISP_CHANGE_SUCCESSFUL 0
#define DISP_CHANGE_BADMODE (-2)
#define DISP_CHANGE_BADPARAM (-5)

typedef struct { uint32_t w, h, hz; } disp_mode_t;

/* the displays and their monitors (the same monitors as the DDCHelperLib stand-in), on one adapter */
typedef struct {
    const char *gdi_name, *monitor_name, *monitor_path;
    uint32_t source_id, target_id;
    uint16_t product;                       /* EDID product code */
    disp_mode_t cur;                        /* landscape size */
    uint32_t orientation;                   /* DMDO_DEFAULT, 90, 180, 270 */
} display_t;
static display_t displays[] = {
    {"\\\\.\\DISPLAY1", "LANRALIN 27G2", "\\\\?\\DISPLAY#LRN2702#5&2b7c3d1&0&UID4352#{e6f07b5f-ee97-4a90-b076-33f57bf4eaa7}",
     0, 4352, 0x2702, {2560, 1440, 144}, 0},
    {"\\\\.\\DISPLAY2", "LANRALIN AG275QX", "\\\\?\\DISPLAY#LRN2751#5&2b7c3d1&0&UID4353#{e6f07b5f-ee97-4a90-b076-33f57bf4eaa7}",
     1, 4353, 0x2751, {2560, 1440, 144}, 0},
};
#define DISPLAYS ((int)(sizeof(displays) / sizeof(displays[0])))
static const LUID adapter = {0x0000D3A2, 0};

static const disp_mode_t modes[] = {
    {2560, 1440, 144}, {2560, 1440, 120}, {2560, 1440, 60}, {1920, 1080, 144}, {1920, 1080, 120}, {1920, 1080, 60},
    {1600, 900, 60}, {1280, 720, 60}, {1024, 768, 60}, {800, 600, 60},
};
#define MODES ((int)(sizeof(modes) / sizeof(modes[0])))
static int monitor_power = -1;              /* SC_MONITORPOWER: -1 on, 1 low power, 2 off */
static int16_t key_state[256];              /* GetKeyState: bit 0 toggled */

/* SystemParametersInfo values */
static int mouse[3] = {6, 10, 1};
static uint32_t keyboard_speed = 31, keyboard_delay = 1, double_click = 500, wheel_lines = 3, mouse_speed = 10;

static uint32_t tick(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return (uint32_t)(ts.tv_sec * 1000ULL + ts.tv_nsec / 1000000);
}
static uint32_t last_input;
__attribute__((constructor)) static void loaded(void) { last_input = tick(); }

static void put_w(uint16_t *dst, int n, const char *s)
{
    int i = 0;
    for (; s[i] && i < n - 1; i++)
        dst[i] = (unsigned char)s[i];
    dst[i] = 0;
}

/* whether name is this GDI name, ASCII case-insensitive */
static int is_name(const uint16_t *name, const char *gdi_name)
{
    int i = 0;
    for (; gdi_name[i]; i++) {
        uint16_t a = name[i], b = (unsigned char)gdi_name[i];
        if (a >= 'a' && a <= 'z') a -= 32;
        if (b >= 'a' && b <= 'z') b -= 32;
        if (a != b)
            return 0;
    }
    return name[i] == 0;
}

/* the display of a GDI name; NULL names the primary display, the first */
static display_t *find_display(const uint16_t *name)
{
    for (int i = 0; i < DISPLAYS; i++)
        if (!name || is_name(name, displays[i].gdi_name))
            return &displays[i];
    return NULL;
}

/* the display of a source id (target 0) or target id (target 1) */
static display_t *find_id(uint32_t id, int target)
{
    for (int i = 0; i < DISPLAYS; i++)
        if ((target ? displays[i].target_id : displays[i].source_id) == id)
            return &displays[i];
    return NULL;
}

static int portrait(uint32_t o) { return o == 1 || o == 3; }

int32_t GetDisplayConfigBufferSizes(uint32_t flags, uint32_t *numPath, uint32_t *numMode)
{
    if (!numPath || !numMode || (flags != QDC_ALL_PATHS && flags != QDC_ONLY_ACTIVE_PATHS && flags != QDC_DATABASE_CURRENT))
        return ERROR_INVALID_PARAMETER;
    *numPath = DISPLAYS;
    *numMode = 2 * DISPLAYS;
    return ERROR_SUCCESS;
}

/* the path of display i and its source and target modes (modeInfo[0], [1] of the 2 * i ones), its source at x */
static void display_config(int i, PATH_INFO *paths, MODE_INFO *modeInfo, int32_t x)
{
    disp_mode_t cur = displays[i].cur;
    uint32_t orientation = displays[i].orientation, source_id = displays[i].source_id, target_id = displays[i].target_id;
    paths->sourceInfo = (PATH_SOURCE_INFO){adapter, source_id, 2 * i, 1};
    paths->targetInfo = (PATH_TARGET_INFO){adapter, target_id, 2 * i + 1, 10 /* DisplayPort external */, orientation + 1, 1,
                                           {cur.hz, 1}, 1, 1, 1};
    paths->flags = 1; /* DISPLAYCONFIG_PATH_ACTIVE */
    modeInfo[0].infoType = 1; /* source */
    modeInfo[0].id = source_id;
    modeInfo[0].adapterId = adapter;
    modeInfo[0].u.sourceMode = (SOURCE_MODE){portrait(orientation) ? cur.h : cur.w, portrait(orientation) ? cur.w : cur.h, 4, x, 0};
    modeInfo[1].infoType = 2; /* target */
    modeInfo[1].id = target_id;
    modeInfo[1].adapterId = adapter;
    uint32_t htotal = cur.w + 160, vtotal = cur.h + 41;
    modeInfo[1].u.targetMode = (VIDEO_SIGNAL_INFO){(uint64_t)htotal * vtotal * cur.hz, {vtotal * cur.hz, 1}, {cur.hz, 1},
                                                   {cur.w, cur.h}, {htotal, vtotal}, 255, 1};
}

int32_t QueryDisplayConfig(uint32_t flags, uint32_t *numPath, PATH_INFO *paths, uint32_t *numMode, MODE_INFO *modeInfo, uint32_t *topology)
{
    if (!numPath || !numMode || !paths || !modeInfo || ((flags == QDC_DATABASE_CURRENT) != (topology != NULL)))
        return ERROR_INVALID_PARAMETER;
    if (*numPath < DISPLAYS || *numMode < 2 * DISPLAYS)
        return ERROR_INSUFFICIENT_BUFFER;
    memset(paths, 0, DISPLAYS * sizeof(PATH_INFO));
    memset(modeInfo, 0, 2 * DISPLAYS * sizeof(MODE_INFO));
    int32_t x = 0; /* the displays side by side, left to right */
    for (int i = 0; i < DISPLAYS; x += modeInfo[2 * i].u.sourceMode.width, i++)
        display_config(i, &paths[i], &modeInfo[2 * i], x);
    *numPath = DISPLAYS;
    *numMode = 2 * DISPLAYS;
    if (topology)
        *topology = 4; /* DISPLAYCONFIG_TOPOLOGY_EXTEND */
    return ERROR_SUCCESS;
}

int32_t DisplayConfigGetDeviceInfo(DEVICE_INFO_HEADER *h)
{
    display_t *d;
    if (!h || h->adapterId.LowPart != adapter.LowPart || h->adapterId.HighPart != adapter.HighPart)
        return ERROR_INVALID_PARAMETER;
    switch (h->type) {
    case 1: { /* GET_SOURCE_NAME */
        SOURCE_DEVICE_NAME *s = (SOURCE_DEVICE_NAME *)h;
        if (h->size < sizeof(*s) || !(d = find_id(h->id, 0)))
            return ERROR_INVALID_PARAMETER;
        put_w(s->viewGdiDeviceName, 32, d->gdi_name);
        return ERROR_SUCCESS;
    }
    case 2: { /* GET_TARGET_NAME */
        TARGET_DEVICE_NAME *t = (TARGET_DEVICE_NAME *)h;
        if (h->size < sizeof(*t) || !(d = find_id(h->id, 1)))
            return ERROR_INVALID_PARAMETER;
        t->flags = 0x5; /* friendly name from EDID, EDID ids valid */
        t->outputTechnology = 10;
        t->edidManufactureId = ('L' - 'A' + 1) << 10 | ('R' - 'A' + 1) << 5 | ('N' - 'A' + 1);
        t->edidProductCodeId = d->product;
        t->connectorInstance = (uint32_t)(d - displays) + 1;
        put_w(t->monitorFriendlyDeviceName, 64, d->monitor_name);
        put_w(t->monitorDevicePath, 128, d->monitor_path);
        return ERROR_SUCCESS;
    }
    case 9: { /* GET_ADVANCED_COLOR_INFO */
        ADVANCED_COLOR_INFO *c = (ADVANCED_COLOR_INFO *)h;
        if (h->size < sizeof(*c) || !find_id(h->id, 1))
            return ERROR_INVALID_PARAMETER;
        c->value = 0x1; /* supported, not enabled */
        c->colorEncoding = 0;
        c->bitsPerColorChannel = 8;
        return ERROR_SUCCESS;
    }
    default:
        return ERROR_INVALID_PARAMETER;
    }
}

int16_t GetKeyState(int32_t vk)
{
    return key_state[vk & 0xFF];
}

int32_t SystemParametersInfoW(uint32_t action, uint32_t uiParam, void *pv, uint32_t winIni)
{
    (void)winIni;
    switch (action) {
    case 0x0003: if (!pv) return 0; memcpy(pv, mouse, sizeof(mouse)); return 1;              /* SPI_GETMOUSE */
    case 0x0004: if (!pv) return 0; memcpy(mouse, pv, sizeof(mouse)); return 1;              /* SPI_SETMOUSE */
    case 0x000A: if (!pv) return 0; *(uint32_t *)pv = keyboard_speed; return 1;              /* SPI_GETKEYBOARDSPEED */
    case 0x000B: keyboard_speed = uiParam > 31 ? 31 : uiParam; return 1;                      /* SPI_SETKEYBOARDSPEED */
    case 0x0016: if (!pv) return 0; *(uint32_t *)pv = keyboard_delay; return 1;              /* SPI_GETKEYBOARDDELAY */
    case 0x0017: keyboard_delay = uiParam > 3 ? 3 : uiParam; return 1;                        /* SPI_SETKEYBOARDDELAY */
    case 0x0020: double_click = uiParam; return 1;                                            /* SPI_SETDOUBLECLICKTIME */
    case 0x0068: if (!pv) return 0; *(uint32_t *)pv = wheel_lines; return 1;                 /* SPI_GETWHEELSCROLLLINES */
    case 0x0069: wheel_lines = uiParam; return 1;                                             /* SPI_SETWHEELSCROLLLINES */
    case 0x0070: if (!pv) return 0; *(uint32_t *)pv = mouse_speed; return 1;                 /* SPI_GETMOUSESPEED */
    case 0x0071:                                                                              /* SPI_SETMOUSESPEED */
        if ((uintptr_t)pv < 1 || (uintptr_t)pv > 20) return 0;
        mouse_speed = (uint32_t)(uintptr_t)pv;
        return 1;
    default:
        return 0;
    }
}

int32_t EnumDisplaySettingsW(const uint16_t *name, int32_t modeNum, DEVMODEW *dm)
{
    disp_mode_t m;
    display_t *d = find_display(name);
    if (!dm || !d)
        return 0;
    uint32_t orientation = d->orientation;
    if (modeNum == -1 || modeNum == -2) /* ENUM_CURRENT_SETTINGS, ENUM_REGISTRY_SETTINGS */
        m = d->cur;
    else if (modeNum >= 0 && modeNum < MODES)
        m = modes[modeNum];
    else
        return 0;
    uint16_t size = dm->dmSize;
    memset(dm, 0, sizeof(*dm));
    put_w(dm->dmDeviceName, 32, d->gdi_name + 4);
    dm->dmSpecVersion = 0x0401;
    dm->dmSize = size;
    dm->dmFields = DM_DISPLAYORIENTATION | DM_BITSPERPEL | DM_PELSWIDTH | DM_PELSHEIGHT | DM_DISPLAYFREQUENCY;
    dm->dmDisplayOrientation = orientation;
    dm->dmBitsPerPel = 32;
    dm->dmPelsWidth = portrait(orientation) ? m.h : m.w;
    dm->dmPelsHeight = portrait(orientation) ? m.w : m.h;
    dm->dmDisplayFrequency = m.hz;
    return 1;
}

int32_t ChangeDisplaySettingsExW(const uint16_t *name, DEVMODEW *dm, void *hwnd, uint32_t flags, void *lParam)
{
    (void)hwnd; (void)lParam;
    display_t *d = find_display(name);
    if (!dm || !d)
        return DISP_CHANGE_BADPARAM;
    disp_mode_t cur = d->cur;
    uint32_t orientation = d->orientation;
    uint32_t o = dm->dmFields & DM_DISPLAYORIENTATION ? dm->dmDisplayOrientation : orientation;
    uint32_t w = dm->dmFields & DM_PELSWIDTH ? dm->dmPelsWidth : (portrait(orientation) ? cur.h : cur.w);
    uint32_t h = dm->dmFields & DM_PELSHEIGHT ? dm->dmPelsHeight : (portrait(orientation) ? cur.w : cur.h);
    uint32_t hz = dm->dmFields & DM_DISPLAYFREQUENCY ? dm->dmDisplayFrequency : cur.hz;
    if (o > 3)
        return DISP_CHANGE_BADMODE;
    if (portrait(o)) {
        uint32_t t = w; w = h; h = t;
    }
    for (int i = 0; i < MODES; i++) {
        if (modes[i].w == w && modes[i].h == h && modes[i].hz == hz) {
            if (!(flags & CDS_TEST)) {
                d->cur = modes[i];
                d->orientation = o;
            }
            return DISP_CHANGE_SUCCESSFUL;
        }
    }
    return DISP_CHANGE_BADMODE;
}

int32_t GetLastInputInfo(LASTINPUTINFO *p)
{
    if (!p || p->cbSize != sizeof(*p))
        return 0;
    p->dwTime = last_input;
    return 1;
}

/* the desktop session's foreground window */
void *GetForegroundWindow(void)
{
    return (void *)(uintptr_t)0x000100D6;
}

/* the process of the foreground window: this program, the one window of the stand-in session */
uint32_t GetWindowThreadProcessId(void *hwnd, uint32_t *process_id)
{
    (void)hwnd;
    if (process_id) *process_id = (uint32_t)getpid();
    return (uint32_t)getpid();
}

intptr_t SendMessageW(void *hwnd, uint32_t msg, uintptr_t wParam, intptr_t lParam)
{
    (void)hwnd;
    if (msg == 0x0112 && (wParam & 0xFFF0) == 0xF170) /* WM_SYSCOMMAND, SC_MONITORPOWER */
        monitor_power = (int)lParam;
    return 0;
}
