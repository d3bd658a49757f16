/*
 * Stand-in for the headset audio SDK ./lib/Cmedia/x86/osConfLib.dll (DllImports in
 * 002_ObmeFen/src/DllWrapper.cs). It reports one USB headset, VID 0x0D8C / PID 0x0024 (the
 * GH300 of CDeviceGH300 / CmediaEqumentOper), with one playback and one recording endpoint,
 * and keeps every property that is written so that it reads back.
 *
 * PropertyControl(dev, name, &buffer, &extra, RorW): names are the ObmeFen.PropertiesData enum
 * member names. A read (RorW 0) writes the value into the caller's 1024-byte buffer as
 * null-terminated UTF-16LE text (DevFormatControl: the DEVICEFORMAT struct). A write (RorW 1)
 * takes the binary value the C# side sends: a float for the volume family and AmplifierControl,
 * otherwise a little-endian integer. Volumes are kept per channel (extra = channel, -1 = master).
 * CharSet.Auto strings arrive as UTF-8 on Linux.
 */
#include <stdint.h>
#include <stdio.h>
#include <string.h>

typedef struct { int32_t id; int32_t JackType; int32_t DataFlow; uint32_t DeviceState; } DEVICEINFO;

enum { OK = 0, NOT_SUPPORT = -1, GENERAL = 1, NOT_FOUND = 2, INVALID_PARAMETER = 0x00010002 };
enum { RENDER = 0, CAPTURE = 1, FLOWS = 2 };
#define BUF_SIZE 1024
#define MAX_VALUES 128
/* dB range per flow: playback -45..0, recording 0..30 (GH300Oper.GetValidRenderVolumeValue / GetValidCaptureVolumeValue) */
static const double MIN_DB[FLOWS] = { -45.0, 0.0 }, MAX_DB[FLOWS] = { 0.0, 30.0 };

static int inited, listed;

/* one stored integer per (flow, property name, key); key is the extra selector where one applies */
typedef struct { int flow; char name[64]; int key; long long value; } Entry;
static Entry values[MAX_VALUES];
static int value_count;

/* volume level per flow: [0] VolumeControl family, [1] AAVolume (monitor) family; two channels, 0..1 */
static double level[FLOWS][2][2] = { { { 0.5, 0.5 }, { 0.5, 0.5 } }, { { 0.5, 0.5 }, { 0.5, 0.5 } } };

static Entry *find(int flow, const char *name, int key, int create)
{
    for (int i = 0; i < value_count; i++)
        if (values[i].flow == flow && values[i].key == key && strcmp(values[i].name, name) == 0)
            return &values[i];
    if (!create || value_count == MAX_VALUES) return NULL;
    Entry *e = &values[value_count++];
    e->flow = flow; e->key = key; e->value = 0;
    snprintf(e->name, sizeof e->name, "%s", name);
    return e;
}

static void seed(int flow, const char *name, long long v) { find(flow, name, 0, 1)->value = v; }

static void seed_defaults(void)
{
    value_count = 0;
    for (int f = 0; f < FLOWS; f++) {
        seed(f, "DevSampleRateControl", 48000);
        seed(f, "DevBitDepthControl", 16);
        seed(f, "DevChannelNumControl", 2);
        seed(f, "DevChanMaskControl", 0x3);
        seed(f, "GetVolumeChannelCount", 2);
        seed(f, "OemSampleRateControl", 48000);
        seed(f, "OemBitDepthControl", 16);
        seed(f, "OemChannelNumControl", 2);
        seed(f, "OemChanMaskControl", 0x3);
        seed(f, "EndpointEnableControl", 1);
    }
}

static int in_list(const char *name, const char *const *list)
{
    for (; *list; list++) if (strcmp(name, *list) == 0) return 1;
    return 0;
}

static const char *const db_names[] = { "VolumeControl", "AAVolumeControl", 0 };
static const char *const scalar_names[] = { "VolumeScalarControl", "AAVolumeScalarControl", 0 };
static const char *const text_names[] = { "GetSupportFeature", "GetDeviceFriendlyName", "GetDeviceID", "GetExtraInfo",
    "GetSymbolicLink", "GetAudioCodecName", "GetFirmwareVer", "GetDriverVer", 0 };
static const char *const range_names[] = { "GetMaxVol", "GetMinVol", "GetVolStep", "GetAAMaxVol", "GetAAMinVol", "GetAAVolStep", 0 };

static void put_text(void *buf, const char *text)
{
    uint16_t *out = (uint16_t *)buf;
    memset(buf, 0, BUF_SIZE);
    for (int i = 0; text[i] && i < BUF_SIZE / 2 - 1; i++) out[i] = (unsigned char)text[i];
}

static void text_value(int flow, const char *name, char *text, size_t n)
{
    /* support string: "CMediaDSP0,..,..,..,ThirdPartyDSP0,..,ExtraStreamFunc" (SDKExtend.GlobalDeviceInfoInit) */
    if (strcmp(name, "GetSupportFeature") == 0)
        /* playback: XearSurroundHeadphone | VoiceClarity | VirtualBass; recording: NoiseReduction | MagicVoice */
        snprintf(text, n, "%d,0,0,0,0,0,0", flow == RENDER ? (0x20 | 0x40000 | 0x80000) : (0x200 | 0x20000));
    else if (strcmp(name, "GetDeviceFriendlyName") == 0 || strcmp(name, "GetAudioCodecName") == 0)
        snprintf(text, n, "%s (GH300 USB Audio)", flow == RENDER ? "Speakers" : "Microphone");
    else if (strcmp(name, "GetDeviceID") == 0 || strcmp(name, "GetSymbolicLink") == 0)
        snprintf(text, n, "USB\\VID_0D8C&PID_0024&MI_00\\%d", flow);
    else if (strcmp(name, "GetFirmwareVer") == 0)
        snprintf(text, n, "113");
    else
        snprintf(text, n, "1.0");
}

static int channel_of(void **extra)
{
    return (extra && *extra) ? *(int32_t *)*extra : -1;
}

static int volume_control(int flow, int family, int is_db, void *buf, void **extra, int write)
{
    double *ch = level[flow][family];
    int c = channel_of(extra);
    if (c < -1 || c > 1) return INVALID_PARAMETER;
    if (write) {
        double v = *(float *)buf;
        if (is_db) v = (v - MIN_DB[flow]) / (MAX_DB[flow] - MIN_DB[flow]);
        if (v < 0) v = 0;
        if (v > 1) v = 1;
        if (c >= 0) ch[c] = v;
        else {
            /* the master level is the louder channel; setting it scales both, keeping the balance */
            double max = ch[0] > ch[1] ? ch[0] : ch[1];
            if (max > 0) { ch[0] = ch[0] * v / max; ch[1] = ch[1] * v / max; }
            else ch[0] = ch[1] = v;
        }
        return OK;
    }
    double v = c >= 0 ? ch[c] : (ch[0] > ch[1] ? ch[0] : ch[1]);
    if (is_db) v = MIN_DB[flow] + v * (MAX_DB[flow] - MIN_DB[flow]);
    char text[32];
    snprintf(text, sizeof text, "%g", v);
    put_text(buf, text);
    return OK;
}

static int supports_format(int flow, const void *extra)
{
    /* ChannelCheck { ushort ChannelNumber; ushort BitDepth; uint SampleRate; } */
    uint16_t channels, bits;
    uint32_t rate;
    memcpy(&channels, extra, 2);
    memcpy(&bits, (const char *)extra + 2, 2);
    memcpy(&rate, (const char *)extra + 4, 4);
    int rate_ok = rate == 44100 || rate == 48000 || (flow == RENDER && (rate == 88200 || rate == 96000));
    int bits_ok = bits == 16 || (flow == RENDER && bits == 24);
    return rate_ok && bits_ok && channels >= 1 && channels <= 2;
}

int ConfLibInit(void)
{
    if (!inited) seed_defaults();
    inited = 1;
    return OK;
}

int RegisterCallbackFunction(void *notify, void *hwnd)
{
    (void)notify; (void)hwnd;
    return inited ? OK : GENERAL;
}

int CreateDeviceList(void)
{
    if (!inited) return GENERAL;
    listed = 1;
    return OK;
}

int GetDeviceCount(int type, uint32_t *count)
{
    if (type != RENDER && type != CAPTURE) return NOT_SUPPORT;
    *count = listed ? 1 : 0;
    return OK;
}

int GetDeviceById(int type, int id, DEVICEINFO *info)
{
    if (!listed || (type != RENDER && type != CAPTURE) || id != 0) return NOT_FOUND;
    info->id = id;
    info->JackType = type == RENDER ? 3 : 2;   /* headphone jack / microphone jack */
    info->DataFlow = type;
    info->DeviceState = 1;                     /* active */
    return OK;
}

int PropertyControl(DEVICEINFO dev, const char *name, void **buffer, void **extra, uint8_t rorw)
{
    if (!listed || dev.id != 0 || (dev.DataFlow != RENDER && dev.DataFlow != CAPTURE)) return NOT_FOUND;
    if (!name || !buffer || !*buffer) return INVALID_PARAMETER;
    int flow = dev.DataFlow, write = rorw != 0;
    void *buf = *buffer;

    if (in_list(name, db_names))
        return volume_control(flow, name[0] == 'A', 1, buf, extra, write);
    if (in_list(name, scalar_names))
        return volume_control(flow, name[0] == 'A', 0, buf, extra, write);
    if (in_list(name, text_names) || in_list(name, range_names)) {
        if (write) return NOT_SUPPORT;
        char text[128];
        if (in_list(name, range_names))
            snprintf(text, sizeof text, "%g", strstr(name, "Max") ? MAX_DB[flow] : strstr(name, "Min") ? MIN_DB[flow] : 0.5);
        else
            text_value(flow, name, text, sizeof text);
        put_text(buf, text);
        return OK;
    }
    if (strcmp(name, "IsSupportFormat") == 0) {
        if (write) return NOT_SUPPORT;
        if (!extra || !*extra) return INVALID_PARAMETER;
        put_text(buf, supports_format(flow, *extra) ? "1" : "0");
        return OK;
    }
    if (strcmp(name, "DevFormatControl") == 0) {
        if (write) return NOT_SUPPORT;
        /* DEVICEFORMAT { int nSamplingRate, nBitDepth, nChannelNum; } as binary */
        int32_t format[3] = { (int32_t)find(flow, "DevSampleRateControl", 0, 1)->value,
                              (int32_t)find(flow, "DevBitDepthControl", 0, 1)->value,
                              (int32_t)find(flow, "DevChannelNumControl", 0, 1)->value };
        memset(buf, 0, BUF_SIZE);
        memcpy(buf, format, sizeof format);
        return OK;
    }

    /* the selector: REGISTER_OPERATION.Feature for the virtual surround control, the first int of
       the extra data for DefaultDeviceControl, none for the rest */
    int key = 0;
    if (extra && *extra) {
        if (strcmp(name, "VirtualSurroundEffectControl") == 0) key = ((int32_t *)*extra)[1];
        else if (strcmp(name, "DefaultDeviceControl") == 0) key = ((int32_t *)*extra)[0];
    }
    int is_float = strcmp(name, "AmplifierControl") == 0;
    Entry *e = find(flow, name, key, write);
    if (write) {
        if (!e) return GENERAL;
        if (is_float) { float f = *(float *)buf; e->value = (long long)(f * 1000); }
        else { int32_t v; memcpy(&v, buf, 4); e->value = v; }
        return OK;
    }
    char text[32];
    if (is_float) snprintf(text, sizeof text, "%g", e ? e->value / 1000.0 : 0.0);
    else snprintf(text, sizeof text, "%lld", e ? e->value : 0);
    put_text(buf, text);
    return OK;
}

int PlayTestSound(const char *file, uint32_t channel, DEVICEINFO dev)
{
    (void)file;
    if (!listed || dev.DataFlow != RENDER) return NOT_FOUND;
    /* one speaker position bit, as in AudioHandler.GetChannelIndex; the headset has front left/right */
    return (channel == 0x1 || channel == 0x2) ? OK : NOT_SUPPORT;
}
