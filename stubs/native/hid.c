/*
 * Stand-in for the Windows HID stack that USBHIDControl.WindowsUSBAPI calls: setupapi (device enumeration),
 * hid (attributes, capabilities, feature reports) and kernel32 (device file open/read/write/close, tick count).
 * The plugged-in devices are the lines of devices.txt beside this library (copied from stubs/devices.txt):
 *   VID PID USAGEPAGE USAGE [VERSION [INPUTLEN [OUTPUTLEN [FEATURELEN]]]]   (hexadecimal; '#' starts a comment)
 * The file is read again at each enumeration: a device whose line is gone is unplugged (it is no longer listed and
 * its open handles fail), and a line that comes back plugs the same device in again, with the reports it kept.
 * A device starts with the feature reports that keyboards.txt beside this library (copied from stubs/keyboards.txt)
 * holds for its VID and PID (the key tables of the KMB and KMD keyboards):
 *   VID PID REPORTID OFFSET BYTE...   (hexadecimal; OFFSET 0 is the byte after the report ID)
 * Such a keyboard keeps an onboard memory in a file beside this library (memory_VID_PID.bin, read and written in
 * place, so it outlasts a restart; unwritten bytes read 0). Its memory commands carry [addr (4 bytes)][len (2)][data]:
 * 70 erases the 4096-byte sector of addr, 66-69 write the data at addr, 64 sets the address that a read of 66-69
 * answers from. Its state report 22 reads done (1) after each command, and a report 0x20 as long as its LED display
 * buffer (3 planes, R, G, B, of COMs x SEGs from report 0x10) is what its display buffer, report 0x13, shows.
 * The AZ7 mouse (3938:1179) likewise reads done on its EEPROM process state, report 0x40, after each command.
 * Each device keeps its state in memory: the last feature report written under each report ID is what a read of
 * that ID returns, and output reports follow the vendor memory layout [id][cmd][addrL][addrH][len][data]:
 * a write command (0x04, 0x05) stores data at the address and is acknowledged, a read command (0x03) is
 * answered with an input report that holds the stored bytes; an answer goes to the handle that asked.
 * A device file opens as Windows opens it: not when it asks for access that an open handle of the device doesn't
 * share, or shares no access that an open handle has.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <libgen.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define MAX_DEVICES 64
#define MAX_QUEUE 16
#define MAX_HANDLES 1024
#define MAX_FEATURE 1024
#define MEMORY_SIZE 0x10000
#define HANDLE_BASE 0x48440000
#define INVALID_HANDLE ((intptr_t)-1)
#define GENERIC_READ 0x80000000u
#define GENERIC_WRITE 0x40000000u
#define FILE_SHARE_READ 1u
#define FILE_SHARE_WRITE 2u

typedef struct {
    uint16_t vid, pid, usage_page, usage, version;
    uint16_t input_len, output_len, feature_len;
    char path[160];
    int plugged, keyboard;
    char memory_file[1100];
    uint32_t read_addr;
    uint8_t features[256][MAX_FEATURE];
    uint16_t feature_lens[256];
    uint8_t memory[MEMORY_SIZE];
} device_t;

typedef struct {
    int device; /* the device index + 1, 0 when the handle is closed, negative once its device is unplugged */
    uint32_t access, share;
    uint8_t queue[MAX_QUEUE][256];
    int queue_head, queue_count;
} handle_t;

typedef struct { uint32_t size; uint16_t vid, pid, version; } hidd_attributes_t;
typedef struct { uint16_t usage, usage_page, input_len, output_len, feature_len, rest[27]; } hidp_caps_t;
typedef struct { uint32_t cb_size; uint8_t guid[16]; uint32_t flags; uintptr_t reserved; } interface_data_t;

typedef struct {
    device_t devices[MAX_DEVICES];
    handle_t handles[MAX_HANDLES];
    int device_count;
    pthread_mutex_t lock;
    pthread_cond_t arrived;
} state_t;

static state_t own = {.device_count = -1, .lock = PTHREAD_MUTEX_INITIALIZER, .arrived = PTHREAD_COND_INITIALIZER};

/* This one library is copied under several names (hid.dll, setupapi.dll, kernel32.dll), and each copy loads
   on its own; so that they share one set of devices, every copy uses the state of the copy named hid.dll. */
state_t *hidstub_state(void)
{
    static state_t *shared;
    if (!shared) {
        Dl_info info;
        char path[1024], file[1100];
        state_t *(*get)(void) = NULL;
        if (dladdr((void *)hidstub_state, &info)) {
            strncpy(path, info.dli_fname, sizeof path - 1);
            path[sizeof path - 1] = 0;
            if (strcmp(basename(path), "hid.dll") != 0) {
                strncpy(path, info.dli_fname, sizeof path - 1);
                snprintf(file, sizeof file, "%s/hid.dll", dirname(path));
                void *lib = dlopen(file, RTLD_NOW);
                if (lib) get = (state_t * (*)(void)) dlsym(lib, "hidstub_state");
            }
        }
        shared = get ? get() : &own;
    }
    return shared;
}

#define devices (hidstub_state()->devices)
#define handles (hidstub_state()->handles)
#define device_count (hidstub_state()->device_count)
#define lock (hidstub_state()->lock)
#define arrived (hidstub_state()->arrived)

/* the feature reports that a device starts with: the lines of keyboards.txt for its VID and PID */
static void load_reports(device_t *d, const char *folder)
{
    char file[1100], line[1024], *p, *end;
    snprintf(file, sizeof file, "%s/keyboards.txt", folder);
    FILE *f = fopen(file, "r");
    while (f && fgets(line, sizeof line, f)) {
        unsigned long v[4];
        int n = 0;
        if ((p = strchr(line, '#'))) *p = 0;
        for (p = line; n < 4 && (v[n] = strtoul(p, &end, 16), end != p); n++) p = end;
        if (n < 4 || v[0] != d->vid || v[1] != d->pid || v[2] > 255) continue;
        int at = 1 + (int)v[3];
        for (unsigned long b; at < MAX_FEATURE && (b = strtoul(p, &end, 16), end != p); p = end) d->features[v[2]][at++] = b;
        d->features[v[2]][0] = v[2];
        d->keyboard = 1;
        if (at > d->feature_lens[v[2]]) d->feature_lens[v[2]] = at;
    }
    if (f) fclose(f);
}

/* reads devices.txt (again): the devices of its lines are plugged in, the others unplugged */
static void load_devices(void)
{
    Dl_info info;
    char path[1024], *folder, file[1100], line[256];
    int plugged[MAX_DEVICES] = {0};
    if (device_count < 0) device_count = 0;
    if (!dladdr((void *)load_devices, &info)) return;
    strncpy(path, info.dli_fname, sizeof path - 1);
    path[sizeof path - 1] = 0;
    folder = dirname(path);
    snprintf(file, sizeof file, "%s/devices.txt", folder);
    FILE *f = fopen(file, "r");
    while (f && fgets(line, sizeof line, f)) {
        unsigned v[8] = {0, 0, 0, 0, 0x0100, 65, 65, 65};
        char *hash = strchr(line, '#');
        if (hash) *hash = 0;
        if (sscanf(line, "%x %x %x %x %x %x %x %x", &v[0], &v[1], &v[2], &v[3], &v[4], &v[5], &v[6], &v[7]) < 4) continue;
        int i = 0;
        while (i < device_count && (plugged[i] || devices[i].vid != v[0] || devices[i].pid != v[1] || devices[i].usage_page != v[2] || devices[i].usage != v[3]))
            i++;
        if (i == MAX_DEVICES) continue;
        if (i == device_count) {
            device_t *d = &devices[device_count++];
            memset(d, 0, sizeof *d);
            d->vid = v[0]; d->pid = v[1]; d->usage_page = v[2]; d->usage = v[3]; d->version = v[4];
            d->input_len = v[5] > 256 ? 256 : v[5];
            d->output_len = v[6] > 256 ? 256 : v[6];
            d->feature_len = v[7] > MAX_FEATURE ? MAX_FEATURE : v[7];
            snprintf(d->path, sizeof d->path, "\\\\?\\hid#vid_%04x&pid_%04x&col%02d#stub&%d#{4d1e55b2-f16f-11cf-88cb-001111000030}",
                     d->vid, d->pid, i + 1, i);
            snprintf(d->memory_file, sizeof d->memory_file, "%s/memory_%04X_%04X.bin", folder, d->vid, d->pid);
            load_reports(d, folder);
        }
        plugged[i] = 1;
    }
    if (f) fclose(f);
    for (int i = 0; i < device_count; i++) devices[i].plugged = plugged[i];
    for (int slot = 0; slot < MAX_HANDLES; slot++)
        if (handles[slot].device > 0 && !plugged[handles[slot].device - 1]) handles[slot].device = -handles[slot].device;
    pthread_cond_broadcast(&arrived);
}

/* the index of the device listed at an enumeration index (the plugged-in devices in order), -1 past the last */
static int listed(uint32_t index)
{
    for (int i = 0; i < device_count; i++)
        if (devices[i].plugged && index-- == 0) return i;
    return -1;
}

/* the device of an open handle (the preparsed data of a handle is the handle itself) */
static device_t *device_of(intptr_t handle)
{
    intptr_t slot = handle - HANDLE_BASE;
    if (slot < 0 || slot >= MAX_HANDLES || handles[slot].device <= 0) return NULL;
    return &devices[handles[slot].device - 1];
}

/* reads count bytes of a keyboard's onboard memory at addr into data, or writes them from it */
static void onboard(device_t *d, uint32_t addr, uint8_t *data, int count, int write)
{
    FILE *f = fopen(d->memory_file, "r+b");
    if (!f && write) f = fopen(d->memory_file, "w+b");
    if (!f) return;
    fseek(f, addr, SEEK_SET);
    if (write) fwrite(data, 1, count, f);
    else if (fread(data, 1, count, f)) {}
    fclose(f);
}

/* an input report for the handle that asked for it */
static void enqueue(handle_t *h, const uint8_t *report, int length)
{
    if (h->queue_count == MAX_QUEUE) return;
    uint8_t *slot = h->queue[(h->queue_head + h->queue_count) % MAX_QUEUE];
    memset(slot, 0, sizeof h->queue[0]);
    memcpy(slot, report, length > 256 ? 256 : length);
    h->queue_count++;
    pthread_cond_broadcast(&arrived);
}

/* ---- setupapi ---- */

void *SetupDiGetClassDevs(void *guid, void *enumerator, void *hwnd, uint32_t flags)
{
    pthread_mutex_lock(&lock);
    load_devices();
    pthread_mutex_unlock(&lock);
    return (void *)(intptr_t)(HANDLE_BASE + MAX_HANDLES);
}

int SetupDiEnumDeviceInterfaces(void *set, void *info, void *guid, uint32_t index, interface_data_t *data)
{
    int i = set ? listed(index) : -1;
    if (i < 0) return 0;
    data->reserved = i;
    return 1;
}

int SetupDiGetDeviceInterfaceDetail(void *set, interface_data_t *data, uint8_t *detail, int size, int *required, void *info)
{
    if (set == NULL || (int)data->reserved >= device_count) return 0;
    const char *path = devices[data->reserved].path;
    int need = 4 + (int)strlen(path) + 1;
    if (required) *required = need < 8 ? 8 : need;
    if (detail == NULL || size < need) return 0;
    memcpy(detail + 4, path, strlen(path) + 1);
    return 1;
}

int SetupDiDestroyDeviceInfoList(void *set)
{
    return set != NULL;
}

/* ---- hid ---- */

void HidD_GetHidGuid(uint8_t *guid)
{
    static const uint8_t hid_guid[16] = {0xb2, 0x55, 0x1e, 0x4d, 0x6f, 0xf1, 0xcf, 0x11, 0x88, 0xcb, 0x00, 0x11, 0x11, 0x00, 0x00, 0x30};
    memcpy(guid, hid_guid, 16);
}

int HidD_GetAttributes(intptr_t handle, hidd_attributes_t *attributes)
{
    device_t *d = device_of(handle);
    if (!d) return 0;
    attributes->vid = d->vid;
    attributes->pid = d->pid;
    attributes->version = d->version;
    return 1;
}

int HidD_GetPreparsedData(intptr_t handle, intptr_t *preparsed)
{
    if (!device_of(handle)) return 0;
    *preparsed = handle;
    return 1;
}

int HidD_FreePreparsedData(intptr_t preparsed)
{
    return 1;
}

int HidP_GetCaps(intptr_t preparsed, hidp_caps_t *caps)
{
    device_t *d = device_of(preparsed);
    if (!d) return 0;
    memset(caps, 0, sizeof *caps);
    caps->usage = d->usage;
    caps->usage_page = d->usage_page;
    caps->input_len = d->input_len;
    caps->output_len = d->output_len;
    caps->feature_len = d->feature_len;
    return 0x00110000; /* HIDP_STATUS_SUCCESS */
}

int HidD_SetFeature(intptr_t handle, const uint8_t *buffer, int length)
{
    device_t *d = device_of(handle);
    if (!d || length < 1) return 0;
    pthread_mutex_lock(&lock);
    int n = length > MAX_FEATURE ? MAX_FEATURE : length;
    memcpy(d->features[buffer[0]], buffer, n);
    d->feature_lens[buffer[0]] = n;
    if (d->keyboard && length >= 7) {
        static uint8_t blank[4096];
        uint32_t addr = buffer[1] | buffer[2] << 8 | buffer[3] << 16 | (uint32_t)buffer[4] << 24;
        int count = buffer[5] | buffer[6] << 8;
        if (buffer[0] == 64) d->read_addr = addr;
        if (buffer[0] >= 66 && buffer[0] <= 69) onboard(d, addr, (uint8_t *)buffer + 7, count < length - 7 ? count : length - 7, 1);
        if (buffer[0] == 70) onboard(d, addr & ~0xFFFu, blank, sizeof blank, 1);
    }
    if (d->keyboard && buffer[0] == 0x20 && n == 1 + 3 * d->features[0x10][3] * d->features[0x10][4]) {
        memcpy(d->features[0x13], buffer, n);
        d->features[0x13][0] = 0x13;
        d->feature_lens[0x13] = n;
    }
    int state = d->keyboard ? 22 : d->vid == 0x3938 && d->pid == 0x1179 ? 0x40 : 0; /* the AZ7 mouse's EEPROM process state */
    if (state) {
        d->features[state][0] = state;
        d->features[state][1] = 1;
        d->feature_lens[state] = 2;
    }
    pthread_mutex_unlock(&lock);
    return 1;
}

int HidD_GetFeature(intptr_t handle, uint8_t *buffer, int length)
{
    device_t *d = device_of(handle);
    if (!d || length < 1) return 0;
    pthread_mutex_lock(&lock);
    uint8_t id = buffer[0];
    memset(buffer + 1, 0, length - 1);
    int n = d->feature_lens[id] < length ? d->feature_lens[id] : length;
    if (d->keyboard && id >= 66 && id <= 69) onboard(d, d->read_addr, buffer + 1, length - 1, 0);
    else if (n > 1) memcpy(buffer + 1, d->features[id] + 1, n - 1);
    pthread_mutex_unlock(&lock);
    return 1;
}

/* ---- kernel32 ---- */

/* whether an open for access collides with an open handle that shares only share */
static int collides(uint32_t access, uint32_t share)
{
    return ((access & GENERIC_READ) && !(share & FILE_SHARE_READ)) || ((access & GENERIC_WRITE) && !(share & FILE_SHARE_WRITE));
}

intptr_t CreateFile(const char *name, uint32_t access, uint32_t share, void *security, uint32_t creation, uint32_t flags, void *template_file)
{
    pthread_mutex_lock(&lock);
    if (device_count < 0) load_devices();
    for (int i = 0; name && i < device_count; i++) {
        if (strcmp(devices[i].path, name) != 0) continue;
        int free_slot = -1;
        for (int slot = 0; devices[i].plugged && slot < MAX_HANDLES; slot++) {
            handle_t *h = &handles[slot];
            if (h->device == 0 && free_slot < 0) free_slot = slot;
            if (h->device == i + 1 && (collides(access, h->share) || collides(h->access, share))) {
                free_slot = -1;
                break;
            }
        }
        if (free_slot >= 0) {
            handle_t *h = &handles[free_slot];
            h->device = i + 1;
            h->access = access;
            h->share = share;
            h->queue_count = 0;
            pthread_mutex_unlock(&lock);
            return HANDLE_BASE + free_slot;
        }
        break;
    }
    pthread_mutex_unlock(&lock);
    return INVALID_HANDLE;
}

intptr_t CreateFileW(const char *name, uint32_t access, uint32_t share, void *security, uint32_t creation, uint32_t flags, void *template_file)
{
    return CreateFile(name, access, share, security, creation, flags, template_file);
}

int CloseHandle(intptr_t handle)
{
    intptr_t slot = handle - HANDLE_BASE;
    pthread_mutex_lock(&lock);
    int open = slot >= 0 && slot < MAX_HANDLES && handles[slot].device != 0;
    if (open) handles[slot].device = 0;
    pthread_cond_broadcast(&arrived);
    pthread_mutex_unlock(&lock);
    return open;
}

int WriteFile(intptr_t handle, const uint8_t *buffer, int length, int *written, void *overlapped)
{
    device_t *d = device_of(handle);
    if (!d || length < 5) return 0;
    pthread_mutex_lock(&lock);
    uint8_t cmd = buffer[1];
    int addr = buffer[2] | (buffer[3] << 8), count = buffer[4];
    uint8_t reply[256] = {0};
    int reply_len = d->input_len;
    memcpy(reply, buffer, 5);
    if (count > reply_len - 5) count = reply_len - 5;
    if (count < 0) count = 0;
    if (addr + count > MEMORY_SIZE) count = MEMORY_SIZE - addr;
    if (cmd == 0x04 || cmd == 0x05) {
        memcpy(d->memory + addr, buffer + 5, count < length - 5 ? count : length - 5);
        enqueue(&handles[handle - HANDLE_BASE], reply, reply_len);
    } else if (cmd == 0x03) {
        memcpy(reply + 5, d->memory + addr, count);
        enqueue(&handles[handle - HANDLE_BASE], reply, reply_len);
    }
    if (written) *written = length;
    pthread_mutex_unlock(&lock);
    return 1;
}

/* blocks until an input report arrives; fails once the handle is closed */
int ReadFile(intptr_t handle, uint8_t *buffer, int length, int *read, void *overlapped)
{
    pthread_mutex_lock(&lock);
    device_t *d = device_of(handle);
    handle_t *h = d ? &handles[handle - HANDLE_BASE] : NULL;
    while (d && device_of(handle) == d && h->queue_count == 0)
        pthread_cond_wait(&arrived, &lock);
    if (!d || device_of(handle) != d) {
        pthread_mutex_unlock(&lock);
        return 0;
    }
    int n = length < d->input_len ? length : d->input_len;
    memcpy(buffer, h->queue[h->queue_head], n);
    h->queue_head = (h->queue_head + 1) % MAX_QUEUE;
    h->queue_count--;
    if (read) *read = n;
    pthread_mutex_unlock(&lock);
    return 1;
}

uint32_t GetTickCount(void)
{
    struct timespec now;
    clock_gettime(CLOCK_MONOTONIC, &now);
    return (uint32_t)(now.tv_sec * 1000 + now.tv_nsec / 1000000);
}
