/*
 * Stand-in for DDCHelperLib.dll, the monitor DDC/CI driver that 003_CSDDCHelperLib's DDCHelperAPI calls.
 * Written from the C# declarations and callers (DDCHelperAPI.cs, DDCHelperAPIStruct.cs): two monitors, on
 * \\.\DISPLAY1 (27G2, with LightFX) and \\.\DISPLAY2 (AG275QX, with LED colour and intensity), each with its
 * VCP values kept in memory (a value set is what the next get returns), the MCCS capabilities string built
 * from the codes it keeps, EDID text, factory SN; and the driver log buffer.
 * Extended commands (VCP F8, E1, ext code) reach the monitor's second table; ext code 0x00 reports its
 * extended functions as the bit map of StandardGMenuSupportFun_E.
 * The structs are CharSet.Ansi, sequential, natural alignment.
 */
#include <stdio.h>
#include <string.h>

#define MAX_PATH 260

typedef struct {
    unsigned char abSend[MAX_PATH * 2];
    unsigned char iabSendLength;
    unsigned char abRecv[MAX_PATH * 2];
    unsigned char iabRecvLength;
    int curDispIndex;
    unsigned char Command;
    int CurValue;
    int iFlag;
    int MaxValue;
} stDDCAPIPackage_T;

typedef struct {
    char strName[MAX_PATH * 2];
    int DispIndexArray[MAX_PATH * 2];
    int curDispIndex;
    char strDeviceName[MAX_PATH * 2];
} stDisplayPackage_T;

typedef struct {
    char strCapabilites[2600];
    int curDispIndex;
    int Length;
} stMonitorCapPackage_T;

typedef struct {
    char sManufacturer[32], sMonitorName[32], sModelName[32], sSerialNumber[32], sManufacturerDate[32], sVersion[32],
        TimingRecommandation[32], Description[32], ScreenSize[32], PlugAndPlayID[32], DisplayGamma[32],
        RedChromaticity[32], GreenChromaticity[32], BlueChromaticity[32], DisplayTypeAndSignal[32], WhitePoint[32];
} stMonitorEDIDInfo_T;

typedef struct {
    char sSerialNumber[32];
    unsigned char extCode;
    int iReadLength;
    int iSNLength;
} stMonitorSNDeal_T;

typedef struct {
    char sLogBuf[52000];
} stLogBuf_T;

/* one VCP control: code, current value, maximum, default, allowed values (non-continuous) */
typedef struct {
    unsigned char code;
    int cur, max, def;
    const unsigned char *values;
    int nvalues;
} vcp_t;

static const unsigned char v14[] = {0x01, 0x04, 0x05, 0x08, 0x0B};    /* color preset */
static const unsigned char v60[] = {0x01, 0x0F, 0x11, 0x12};          /* VGA, DP, HDMI 1, HDMI 2 */
static const unsigned char v86[] = {0x01, 0x02, 0x08};                /* scaling */
static const unsigned char v8D[] = {0x01, 0x02};                      /* mute on/off */
static const unsigned char vD6[] = {0x01, 0x04, 0x05};                /* power */
static const unsigned char vDC[] = {0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06}; /* game modes */
static const unsigned char v53[] = {1, 2, 3, 4, 5, 6, 7};            /* LED colour: red ... white */

#define V(a) a, (int)sizeof(a)
static vcp_t std_vcp[] = {
    {0x04, 0, 1, 0, NULL, 0},          /* restore factory defaults */
    {0x0E, 50, 100, 50, NULL, 0},      /* clock (VGA) */
    {0x10, 50, 100, 50, NULL, 0},      /* luminance */
    {0x12, 50, 100, 50, NULL, 0},      /* contrast */
    {0x14, 0x05, 0x0B, 0x05, V(v14)},
    {0x16, 50, 100, 50, NULL, 0},      /* video gain red */
    {0x18, 50, 100, 50, NULL, 0},      /* green */
    {0x1A, 50, 100, 50, NULL, 0},      /* blue */
    {0x20, 50, 100, 50, NULL, 0},      /* h position (VGA) */
    {0x30, 50, 100, 50, NULL, 0},      /* v position (VGA) */
    {0x3E, 50, 100, 50, NULL, 0},      /* clock phase (VGA) */
    {0x60, 0x0F, 0x12, 0x0F, V(v60)},
    {0x62, 50, 100, 50, NULL, 0},      /* speaker volume */
    {0x86, 0x02, 0x08, 0x02, V(v86)},
    {0x87, 50, 100, 50, NULL, 0},      /* sharpness */
    {0x8D, 0x02, 0x02, 0x02, V(v8D)},
    {0xD6, 0x01, 0x05, 0x01, V(vD6)},
    {0xDC, 0x00, 0x06, 0x00, V(vDC)},
    {0xDF, 0x0202, 0xFFFF, 0x0202, NULL, 0}, /* VCP version 2.2, read only */
};

/* extended controls (F8 E1 ext): code, current, maximum, default */
static vcp_t ext_vcp[] = {
    {0x11, 0, 6, 0, NULL, 0},   /* ECOMode */
    {0x12, 1, 2, 1, NULL, 0},   /* Gamma */
    {0x13, 0, 1, 0, NULL, 0},   /* DCR */
    {0x51, 1, 3, 1, NULL, 0},   /* OverDrive */
    {0x52, 0, 3, 0, NULL, 0},   /* HDRMode */
    {0x56, 0, 1, 0, NULL, 0},   /* USBCharging */
    {0x57, 10, 20, 10, NULL, 0},/* GameColor */
    {0x58, 50, 100, 50, NULL, 0},/* ShadowControl */
    {0x59, 0, 4, 0, NULL, 0},   /* LowBlueMode */
    {0x5A, 0, 1, 0, NULL, 0},   /* DialPoint */
    {0x5B, 0, 4, 0, NULL, 0},   /* FrameCounter */
    {0x60, 1, 1, 1, NULL, 0},   /* LightFX */
    {0x61, 1, 12, 1, NULL, 0},  /* LightFXMode */
    {0x62, 0, 3, 0, NULL, 0},   /* Pattern */
    {0x63, 255, 255, 255, NULL, 0}, {0x64, 0, 255, 0, NULL, 0}, {0x65, 0, 255, 0, NULL, 0},   /* foreground RGB */
    {0x66, 0, 255, 0, NULL, 0}, {0x67, 0, 255, 0, NULL, 0}, {0x68, 255, 255, 255, NULL, 0},   /* background RGB */
    {0x08, 1, 1, 1, NULL, 0},   /* ColorBoost */
    {0x21, 0, 1, 0, NULL, 0}, {0x22, 0, 1, 0, NULL, 0}, {0x23, 0, 1, 0, NULL, 0},             /* DCB modes */
    {0x24, 0, 1, 0, NULL, 0}, {0x25, 0, 1, 0, NULL, 0},
};

/* the second monitor's controls: fewer standard ones; LED colour and intensity in place of LightFX */
static vcp_t std_vcp2[] = {
    {0x04, 0, 1, 0, NULL, 0},
    {0x10, 80, 100, 80, NULL, 0},
    {0x12, 50, 100, 50, NULL, 0},
    {0x14, 0x05, 0x0B, 0x05, V(v14)},
    {0x16, 50, 100, 50, NULL, 0}, {0x18, 50, 100, 50, NULL, 0}, {0x1A, 50, 100, 50, NULL, 0},
    {0x60, 0x0F, 0x12, 0x0F, V(v60)},
    {0x62, 30, 100, 30, NULL, 0},
    {0x8D, 0x02, 0x02, 0x02, V(v8D)},
    {0xD6, 0x01, 0x05, 0x01, V(vD6)},
    {0xDC, 0x00, 0x06, 0x00, V(vDC)},
    {0xDF, 0x0202, 0xFFFF, 0x0202, NULL, 0},
};
static vcp_t ext_vcp2[] = {
    {0x11, 0, 6, 0, NULL, 0},   /* ECOMode */
    {0x51, 1, 3, 1, NULL, 0},   /* OverDrive */
    {0x53, 1, 7, 1, V(v53)},    /* LEDColor */
    {0x54, 2, 3, 2, NULL, 0},   /* LEDIntensity */
    {0x59, 0, 4, 0, NULL, 0},   /* LowBlueMode */
};
#define COUNT(a) ((int)(sizeof(a) / sizeof((a)[0])))

/* StandardGMenuSupportFun_E bits of the extended functions the first monitor has */
enum { ECOMode = 1 << 0, Gamma = 1 << 1, DCR = 1 << 2, OverDrive = 1 << 3, HDRMode = 1 << 4, USBCharging = 1 << 7,
       GameColor = 1 << 8, ShadowControl = 1 << 9, LowBlueMode = 1 << 10, DialPoint = 1 << 11, FrameCounter = 1 << 12,
       LightFX = 1 << 13, ColorBoost = 1 << 14, DCBModel = 1 << 15 };
static const int support_fun = ECOMode | Gamma | DCR | OverDrive | HDRMode | USBCharging | GameColor | ShadowControl
                               | LowBlueMode | DialPoint | FrameCounter | LightFX | ColorBoost | DCBModel;
enum { LEDColor = 1 << 5, LEDIntensity = 1 << 6 }; /* the second monitor's */

typedef struct {
    const char *name, *list_name, *device, *factory_sn, *edid_sn, *pnp, *timing;
    vcp_t *std, *ext;
    int nstd, next, support_fun;
} monitor_t;

static monitor_t monitors[] = {
    /* EDID monitor name (also in the user32 stand-in), listed name, device, SNs, PnP id, timing */
    {"LANRALIN 27G2", "LANRALIN 27G2 GamingOSD", "\\\\.\\DISPLAY1\\Monitor0", "AGLN27G2000123", "GLN27G2000123",
     "LRN2702", "2560x1440@144Hz", std_vcp, ext_vcp, COUNT(std_vcp), COUNT(ext_vcp), support_fun},
    {"LANRALIN AG275QX", "LANRALIN AG275QX GamingOSD", "\\\\.\\DISPLAY2\\Monitor0", "AGLNAG27500456", "GLNAG27500456",
     "LRN2751", "2560x1440@170Hz", std_vcp2, ext_vcp2, COUNT(std_vcp2), COUNT(ext_vcp2),
     ECOMode | OverDrive | LEDColor | LEDIntensity | LowBlueMode},
};
#define MONITORS COUNT(monitors)

static char log_buf[8192];

static void ddc_log(const char *fmt, int a, int b, int c)
{
    size_t len = strlen(log_buf);
    if (len > sizeof(log_buf) - 128) {
        log_buf[0] = 0;
        len = 0;
    }
    snprintf(log_buf + len, sizeof(log_buf) - len, fmt, a, b, c);
}

static vcp_t *find(vcp_t *table, int n, int code)
{
    for (int i = 0; i < n; i++)
        if (table[i].code == code)
            return &table[i];
    return NULL;
}

static monitor_t *display(int index) { return index >= 0 && index < MONITORS ? &monitors[index] : NULL; }

int DDCCIHelperIni(void)
{
    ddc_log("DDCCIHelperIni monitors=%d %d %d\n", MONITORS, 0, 0);
    return 0;
}

int EnumDisplayIDIni(stDisplayPackage_T *p)
{
    p->strName[0] = p->strDeviceName[0] = 0;
    for (int i = 0; i < MONITORS; i++) {
        snprintf(p->strName + strlen(p->strName), sizeof(p->strName) - strlen(p->strName), "%s;", monitors[i].list_name);
        snprintf(p->strDeviceName + strlen(p->strDeviceName), sizeof(p->strDeviceName) - strlen(p->strDeviceName), "%s;", monitors[i].device);
        p->DispIndexArray[i] = i;
    }
    p->curDispIndex = 0;
    ddc_log("EnumDisplayIDIni count=%d cur=%d %d\n", MONITORS, 0, 0);
    return MONITORS;
}

int EnumMonitorCapabilitesStr(stMonitorCapPackage_T *p)
{
    char *s = p->strCapabilites;
    size_t n = sizeof(p->strCapabilites), len;
    monitor_t *m = display(p->curDispIndex);
    if (!m) {
        s[0] = 0;
        p->Length = 0;
        return -1;
    }
    len = snprintf(s, n, "(prot(monitor)type(LCD)model(%s)cmds(01 02 03 07 0C E3 F3)vcp(", m->name + 9);
    for (int i = 0; i < m->nstd; i++) {
        len += snprintf(s + len, n - len, i ? " %02X" : "%02X", m->std[i].code);
        if (m->std[i].nvalues) {
            for (int j = 0; j < m->std[i].nvalues; j++)
                len += snprintf(s + len, n - len, j ? " %02X" : "(%02X", m->std[i].values[j]);
            len += snprintf(s + len, n - len, ")");
        }
    }
    len += snprintf(s + len, n - len, ")mswhql(1)asset_eep(40)mccs_ver(2.2))");
    p->Length = (int)len;
    ddc_log("EnumMonitorCapabilitesStr disp=%d len=%d %d\n", p->curDispIndex, p->Length, 0);
    return 0;
}

int DDCSupportJudge_C(int dispIndex, stMonitorEDIDInfo_T *e)
{
    monitor_t *m = display(dispIndex);
    if (!m)
        return -1;
    memset(e, 0, sizeof(*e));
    strcpy(e->sManufacturer, "LANRALIN");
    strcpy(e->sMonitorName, m->name);
    strcpy(e->sModelName, m->name + 9);
    strcpy(e->sSerialNumber, m->edid_sn);
    strcpy(e->sManufacturerDate, "2024 Week 12");
    strcpy(e->sVersion, "1.4");
    strcpy(e->TimingRecommandation, m->timing);
    strcpy(e->Description, m->name);
    strcpy(e->ScreenSize, "60 x 34 cm");
    strcpy(e->PlugAndPlayID, m->pnp);
    strcpy(e->DisplayGamma, "2.20");
    strcpy(e->RedChromaticity, "0.640, 0.330");
    strcpy(e->GreenChromaticity, "0.300, 0.600");
    strcpy(e->BlueChromaticity, "0.150, 0.060");
    strcpy(e->DisplayTypeAndSignal, "RGB color, Digital");
    strcpy(e->WhitePoint, "0.313, 0.329");
    ddc_log("DDCSupportJudge_C disp=%d ok %d %d\n", dispIndex, 0, 0);
    return 0;
}

int MonitorGetFactorySN_C(int dispIndex, stMonitorSNDeal_T *p)
{
    monitor_t *m = display(dispIndex);
    if (!m || p->extCode != 0x13)
        return -1;
    const char *factory_sn = m->factory_sn;
    int n = p->iSNLength < (int)strlen(factory_sn) ? p->iSNLength : (int)strlen(factory_sn);
    if (n > (int)sizeof(p->sSerialNumber) - 1)
        n = sizeof(p->sSerialNumber) - 1;
    memcpy(p->sSerialNumber, factory_sn, n);
    p->sSerialNumber[n] = 0;
    ddc_log("MonitorGetFactorySN_C disp=%d len=%d %d\n", dispIndex, n, 0);
    return 0;
}

/* the wire reply of Get VCP Feature: opcode, result, code, type, MH, ML, SH, SL */
static void reply(stDDCAPIPackage_T *p, int code, vcp_t *v)
{
    unsigned char r[8] = {0x02, v ? 0x00 : 0x01, (unsigned char)code, v && v->nvalues ? 0x01 : 0x00,
                          0, 0, 0, 0};
    if (v) {
        r[4] = (v->max >> 8) & 0xFF; r[5] = v->max & 0xFF;
        r[6] = (v->cur >> 8) & 0xFF; r[7] = v->cur & 0xFF;
    }
    int n = p->iabRecvLength && p->iabRecvLength < 8 ? p->iabRecvLength : 8;
    memcpy(p->abRecv, r, n);
    p->iabRecvLength = (unsigned char)n;
    p->CurValue = v ? v->cur : 0;
    p->MaxValue = v ? v->max : 0;
}

static void restore_defaults(monitor_t *m)
{
    for (int i = 0; i < m->nstd; i++)
        m->std[i].cur = m->std[i].def;
    for (int i = 0; i < m->next; i++)
        m->ext[i].cur = m->ext[i].def;
}

static int set_value(vcp_t *v, int value)
{
    if (!v || v->code == 0xDF)
        return -1;
    if (v->nvalues) {
        int ok = 0;
        for (int j = 0; j < v->nvalues; j++)
            ok |= v->values[j] == value;
        if (!ok)
            return -1;
    } else if (value > v->max) {
        value = v->max;
    }
    v->cur = value;
    return 0;
}

int getStandardDDCCIValue_C(stDDCAPIPackage_T *p)
{
    int code = p->abSend[1];
    monitor_t *m = display(p->curDispIndex);
    vcp_t *v = m ? find(m->std, m->nstd, code) : NULL;
    reply(p, code, v);
    ddc_log("get VCP %02X = %d / %d\n", code, p->CurValue, p->MaxValue);
    return v ? 0 : -1;
}

int setStandardDDCCIValue_C(stDDCAPIPackage_T *p)
{
    int code = p->abSend[1], value = (p->abSend[2] << 8) | p->abSend[3];
    monitor_t *m = display(p->curDispIndex);
    vcp_t *v = m ? find(m->std, m->nstd, code) : NULL;
    int ret = set_value(v, value);
    if (ret == 0 && code == 0x04 && value)
        restore_defaults(m);
    ddc_log("set VCP %02X = %d ret %d\n", code, value, ret);
    return ret;
}

static int is_extern(stDDCAPIPackage_T *p) { return p->abSend[1] == 0xF8 && p->abSend[2] == 0xE1; }

int getBRISALIOExternDDCCIValue_C(stDDCAPIPackage_T *p)
{
    int ext = p->abSend[3];
    monitor_t *m = display(p->curDispIndex);
    if (!m || !is_extern(p)) {
        reply(p, ext, NULL);
        return -1;
    }
    if (ext == 0x00) {
        vcp_t fun = {0x00, m->support_fun, 0xFFFF, m->support_fun, NULL, 0};
        reply(p, ext, &fun);
        return 0;
    }
    vcp_t *v = find(m->ext, m->next, ext);
    reply(p, ext, v);
    ddc_log("get ext %02X = %d / %d\n", ext, p->CurValue, p->MaxValue);
    return v ? 0 : -1;
}

int setBRISALIOExternDDCCIValue_C(stDDCAPIPackage_T *p)
{
    int ext = p->abSend[3], value = (p->abSend[4] << 8) | p->abSend[5];
    monitor_t *m = display(p->curDispIndex);
    vcp_t *v = m && is_extern(p) ? find(m->ext, m->next, ext) : NULL;
    int ret = set_value(v, value);
    ddc_log("set ext %02X = %d ret %d\n", ext, value, ret);
    return ret;
}

int logBufGetDDCDrv(stLogBuf_T *p)
{
    snprintf(p->sLogBuf, sizeof(p->sLogBuf), "%s", log_buf);
    return (int)strlen(p->sLogBuf);
}

int logDDCDrvClean(void)
{
    log_buf[0] = 0;
    return 0;
}
