/*
 * Stand-in for the parts of kernel32.dll (the Windows system library) that the suite calls and that must
 * really work here: the INI-file calls GetPrivateProfileString, WritePrivateProfileString,
 * GetPrivateProfileInt and GetPrivateProfileSectionNames, narrow-character forms, reading and writing real
 * files. Sections and keys match without regard to case, as on Windows; a backslash in a path is taken as
 * a folder separator. An assembly that calls these maps "kernel32" to this library with a <dllmap> in its
 * .dll.config, because Mono's own configuration maps kernel32.dll.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define LINE_MAX_LEN 4096

typedef struct { char **lines; int count; } ini_file;

static char *unix_path(const char *path)
{
    char *copy = strdup(path ? path : "");
    for (char *p = copy; *p; p++)
        if (*p == '\\')
            *p = '/';
    return copy;
}

static char *trim(char *text)
{
    while (isspace((unsigned char)*text))
        text++;
    char *end = text + strlen(text);
    while (end > text && isspace((unsigned char)end[-1]))
        *--end = '\0';
    return text;
}

static void ini_load(const char *path, ini_file *ini)
{
    char line[LINE_MAX_LEN];
    char *name = unix_path(path);
    FILE *file = fopen(name, "r");
    ini->lines = NULL;
    ini->count = 0;
    free(name);
    if (!file)
        return;
    while (fgets(line, sizeof line, file)) {
        line[strcspn(line, "\r\n")] = '\0';
        ini->lines = realloc(ini->lines, sizeof(char *) * (ini->count + 1));
        ini->lines[ini->count++] = strdup(line);
    }
    fclose(file);
}

static int ini_save(const char *path, ini_file *ini)
{
    char *name = unix_path(path);
    FILE *file = fopen(name, "w");
    free(name);
    if (!file)
        return 0;
    for (int i = 0; i < ini->count; i++)
        if (ini->lines[i])
            fprintf(file, "%s\r\n", ini->lines[i]);
    fclose(file);
    return 1;
}

static void ini_free(ini_file *ini)
{
    for (int i = 0; i < ini->count; i++)
        free(ini->lines[i]);
    free(ini->lines);
}

/* The section's name when the line is a section header, else NULL (the result is a static buffer). */
static const char *section_of(const char *line)
{
    static char name[LINE_MAX_LEN];
    char copy[LINE_MAX_LEN];
    snprintf(copy, sizeof copy, "%s", line);
    char *text = trim(copy);
    char *end = strchr(text, ']');
    if (*text != '[' || !end)
        return NULL;
    *end = '\0';
    snprintf(name, sizeof name, "%s", trim(text + 1));
    return name;
}

/* Splits "key=value" into trimmed parts in the caller's buffer; returns 0 for other lines. */
static int key_of(const char *line, char *buffer, char **key, char **value)
{
    snprintf(buffer, LINE_MAX_LEN, "%s", line);
    char *text = trim(buffer);
    char *equals = strchr(text, '=');
    if (*text == ';' || *text == '[' || !equals)
        return 0;
    *equals = '\0';
    *key = trim(text);
    *value = trim(equals + 1);
    return 1;
}

/* Index of the section's header line, or -1. */
static int find_section(ini_file *ini, const char *section)
{
    for (int i = 0; i < ini->count; i++) {
        const char *name = ini->lines[i] ? section_of(ini->lines[i]) : NULL;
        if (name && strcasecmp(name, section) == 0)
            return i;
    }
    return -1;
}

/* Copies a list of strings as "a\0b\0\0", truncated to size as Windows does; returns the length without the final NUL. */
static int copy_list(char **items, int count, char *buffer, int size)
{
    int used = 0;
    if (!buffer || size < 2) {
        if (buffer && size > 0)
            buffer[0] = '\0';
        return 0;
    }
    for (int i = 0; i < count; i++) {
        int length = (int)strlen(items[i]);
        if (used + length + 2 > size) {
            length = size - used - 2;
            if (length > 0) {
                memcpy(buffer + used, items[i], length);
                used += length;
                buffer[used++] = '\0';
            }
            buffer[used] = '\0';
            return size - 2;
        }
        memcpy(buffer + used, items[i], length + 1);
        used += length + 1;
    }
    buffer[used] = '\0';
    if (used == 0)
        buffer[1] = '\0';
    return used;
}

static int copy_text(const char *text, char *buffer, int size)
{
    if (!buffer || size <= 0)
        return 0;
    int length = (int)strlen(text);
    if (length > size - 1)
        length = size - 1;
    memcpy(buffer, text, length);
    buffer[length] = '\0';
    return length;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *buffer, int size, const char *path)
{
    ini_file ini;
    char line[LINE_MAX_LEN], fallback[LINE_MAX_LEN];
    char *k, *v, **names = NULL;
    int count = 0, result = -1;

    ini_load(path, &ini);
    if (!section) {
        for (int i = 0; i < ini.count; i++) {
            const char *name = section_of(ini.lines[i]);
            if (name) {
                names = realloc(names, sizeof(char *) * (count + 1));
                names[count++] = strdup(name);
            }
        }
    } else {
        int start = find_section(&ini, section);
        for (int i = start + 1; start >= 0 && i < ini.count && !section_of(ini.lines[i]); i++) {
            if (!key_of(ini.lines[i], line, &k, &v))
                continue;
            if (!key) {
                names = realloc(names, sizeof(char *) * (count + 1));
                names[count++] = strdup(k);
            } else if (strcasecmp(k, key) == 0) {
                size_t length = strlen(v);
                if (length >= 2 && (v[0] == '"' || v[0] == '\'') && v[length - 1] == v[0]) {
                    v[length - 1] = '\0';
                    v++;
                }
                result = copy_text(v, buffer, size);
                break;
            }
        }
    }
    if (!section || !key)
        result = copy_list(names, count, buffer, size);
    else if (result < 0) {
        snprintf(fallback, sizeof fallback, "%s", def ? def : "");
        result = copy_text(trim(fallback), buffer, size);
    }
    for (int i = 0; i < count; i++)
        free(names[i]);
    free(names);
    ini_free(&ini);
    return result;
}

int GetPrivateProfileSectionNames(char *buffer, int size, const char *path)
{
    return GetPrivateProfileString(NULL, NULL, "", buffer, size, path);
}

unsigned int GetPrivateProfileInt(const char *section, const char *key, int def, const char *path)
{
    char value[64];
    if (GetPrivateProfileString(section, key, "", value, sizeof value, path) == 0)
        return (unsigned int)def;
    return (unsigned int)strtol(value, NULL, 10);
}

int WritePrivateProfileString(const char *section, const char *key, const char *value, const char *path)
{
    ini_file ini;
    char line[LINE_MAX_LEN], entry[LINE_MAX_LEN];
    char *k, *v;
    int result, start, end, found = -1;

    if (!section)
        return 0;
    ini_load(path, &ini);
    start = find_section(&ini, section);
    end = start + 1;
    while (start >= 0 && end < ini.count && !section_of(ini.lines[end]))
        end++;
    if (!key) {                                   /* delete the whole section */
        for (int i = start; start >= 0 && i < end; i++) {
            free(ini.lines[i]);
            ini.lines[i] = NULL;
        }
    } else {
        for (int i = start + 1; start >= 0 && i < end; i++)
            if (key_of(ini.lines[i], line, &k, &v) && strcasecmp(k, key) == 0)
                found = i;
        snprintf(entry, sizeof entry, "%s=%s", key, value ? value : "");
        if (found >= 0) {
            free(ini.lines[found]);
            ini.lines[found] = value ? strdup(entry) : NULL;
        } else if (value) {
            if (start < 0) {
                snprintf(line, sizeof line, "[%s]", section);
                ini.lines = realloc(ini.lines, sizeof(char *) * (ini.count + 2));
                ini.lines[ini.count++] = strdup(line);
                end = ini.count;
            } else {
                while (end > start + 1 && ini.lines[end - 1] && trim(strcpy(line, ini.lines[end - 1]))[0] == '\0')
                    end--;                        /* keep blank lines after the new key */
                ini.lines = realloc(ini.lines, sizeof(char *) * (ini.count + 1));
            }
            memmove(ini.lines + end + 1, ini.lines + end, sizeof(char *) * (ini.count - end));
            ini.lines[end] = strdup(entry);
            ini.count++;
        }
    }
    result = ini_save(path, &ini);
    ini_free(&ini);
    return result;
}

/* ======================================================================================================
 * Disk calls (015 Norrano.IC.Storage): CreateFile, DeviceIoControl, CloseHandle, GetLogicalDrives.
 * One plain SATA disk, \\.\PhysicalDrive0, holding the volumes C: and D:. It answers
 *   IOCTL_STORAGE_QUERY_PROPERTY (device descriptor: bus type SATA, product, revision, serial),
 *   IOCTL_STORAGE_GET_DEVICE_NUMBER (disk 0; volumes by partition),
 *   SMART_RCV_DRIVE_DATA (IDENTIFY DEVICE 0xEC; SMART READ DATA 0xB0/0xD0: its attribute table),
 *   IOCTL_ATA_PASS_THROUGH (every command succeeds: status 0x50 comes back in the task file).
 * Other IOCTLs succeed with no data; other property queries (e.g. NVMe protocol data) fail, as for a
 * SATA disk. When KERNEL32_DISK_LOG names a file, each pass-through command is appended to it as
 * "ata <command> <features> <count> <lba low> <lba mid> <lba high> <data bytes>" (hex).
 * ====================================================================================================== */
#include <stdint.h>

#define DISK_HANDLE ((void *)(intptr_t)0x5000)
#define VOLUME_HANDLE_BASE 0x5100
#define INVALID_HANDLE ((void *)(intptr_t)-1)

#define IOCTL_STORAGE_QUERY_PROPERTY 0x002D1400u
#define IOCTL_STORAGE_GET_DEVICE_NUMBER 0x002D1080u
#define SMART_RCV_DRIVE_DATA 0x0007C088u
#define IOCTL_ATA_PASS_THROUGH 0x0004D02Cu

static const char disk_model[] = "NORRANO SSD 256GB";
static const char disk_serial[] = "NR0000000001";
static const char disk_firmware[] = "SN1.0";
static const char disk_volumes[] = "CD";             /* partitions 1, 2 of disk 0 */

typedef struct {
    unsigned char id;
    unsigned short flags;
    unsigned char current, worst;
    unsigned long long raw;                           /* 6 bytes on the wire */
} smart_row;

static const smart_row disk_smart[] = {
    { 0x01, 0x000B, 100, 100, 0 },
    { 0x05, 0x0013, 100, 100, 0 },
    { 0x09, 0x0012, 100, 100, 1234 },
    { 0x0C, 0x0012, 100, 100, 56 },
    { 0xAD, 0x0012, 100, 100, 42 },
    { 0xC2, 0x0022, 65, 60, 0x002800140023ULL },      /* 35 now, min 20, max 40 */
    { 0xE7, 0x0013, 97, 97, 0 },
    { 0xF1, 0x0012, 100, 100, 987654 },
};

typedef struct {
    unsigned short Length, AtaFlags;
    unsigned char PathId, TargetId, Lun, ReservedAsUchar;
    unsigned int DataTransferLength, TimeOutValue, ReservedAsUlong;
    uintptr_t DataBufferOffset;
    unsigned char PreviousTaskFile[8], CurrentTaskFile[8];
} ata_pass_through_ex;

static void put16(unsigned char *p, unsigned int v) { p[0] = (unsigned char)v; p[1] = (unsigned char)(v >> 8); }
static void put32(unsigned char *p, unsigned int v) { put16(p, v & 0xFFFF); put16(p + 2, v >> 16); }

/* An ATA identify string: two characters per word, the first in the high byte, padded with spaces. */
static void put_ata_string(unsigned char *identify, int word, int words, const char *text)
{
    int length = (int)strlen(text);
    for (int i = 0; i < words * 2; i++)
        identify[word * 2 + (i ^ 1)] = (unsigned char)(i < length ? text[i] : ' ');
}

static void disk_identify(unsigned char *identify)
{
    unsigned long long sectors = 500118192ULL;
    memset(identify, 0, 512);
    put16(identify + 0 * 2, 0x0040);
    put_ata_string(identify, 10, 10, disk_serial);
    put_ata_string(identify, 23, 4, disk_firmware);
    put_ata_string(identify, 27, 20, disk_model);
    put16(identify + 49 * 2, 0x0300);
    put32(identify + 60 * 2, 0x0FFFFFFF);
    put16(identify + 82 * 2, 0x4003);                 /* SMART, security */
    put16(identify + 83 * 2, 0x4401);                 /* 48-bit addresses, DOWNLOAD MICROCODE */
    put16(identify + 84 * 2, 0x4000);
    put16(identify + 85 * 2, 0x4003);
    put16(identify + 86 * 2, 0x0401);
    put16(identify + 89 * 2, 0x0001);                 /* erase: 2 minutes */
    put32(identify + 100 * 2, (unsigned int)sectors);
    put32(identify + 102 * 2, (unsigned int)(sectors >> 32));
    put16(identify + 128 * 2, 0x0001);                /* security supported, not enabled, not frozen */
    put16(identify + 169 * 2, 0x0001);                /* TRIM */
    put16(identify + 217 * 2, 0x0001);                /* not rotating */
}

static void disk_smart_data(unsigned char *data)
{
    memset(data, 0, 512);
    put16(data, 0x0010);
    for (size_t i = 0; i < sizeof disk_smart / sizeof disk_smart[0]; i++) {
        unsigned char *row = data + 2 + i * 12;
        row[0] = disk_smart[i].id;
        put16(row + 1, disk_smart[i].flags);
        row[3] = disk_smart[i].current;
        row[4] = disk_smart[i].worst;
        for (int n = 0; n < 6; n++)
            row[5 + n] = (unsigned char)(disk_smart[i].raw >> (8 * n));
    }
}

void *CreateFile(const char *name, unsigned int access, unsigned int share, void *security, unsigned int disposition,
                 unsigned int flags, void *template_file)
{
    (void)access; (void)share; (void)security; (void)disposition; (void)flags; (void)template_file;
    if (name && strcasecmp(name, "\\\\.\\PhysicalDrive0") == 0)
        return DISK_HANDLE;
    if (name && strlen(name) == 6 && strncmp(name, "\\\\.\\", 4) == 0 && name[5] == ':') {
        const char *volume = strchr(disk_volumes, toupper((unsigned char)name[4]));
        if (volume && *volume)
            return (void *)(intptr_t)(VOLUME_HANDLE_BASE + (volume - disk_volumes));
    }
    return INVALID_HANDLE;
}

int CloseHandle(void *handle)
{
    (void)handle;
    return 1;
}

unsigned int GetLogicalDrives(void)
{
    unsigned int mask = 0;
    for (const char *volume = disk_volumes; *volume; volume++)
        mask |= 1u << (*volume - 'A');
    return mask;
}

static void log_ata(const ata_pass_through_ex *command)
{
    const char *path = getenv("KERNEL32_DISK_LOG");
    FILE *file = path ? fopen(path, "a") : NULL;
    if (!file)
        return;
    const unsigned char *task = command->CurrentTaskFile;
    fprintf(file, "ata %02X %02X %02X %02X %02X %02X %X\n", task[6], task[0], task[1], task[2], task[3], task[4],
            command->DataTransferLength);
    fclose(file);
}

int DeviceIoControl(void *handle, unsigned int code, void *in, int in_size, void *out, int out_size, int *returned,
                    void *overlapped)
{
    unsigned char *output = out;
    const unsigned char *input = in;
    int volume = (int)((intptr_t)handle - VOLUME_HANDLE_BASE);
    (void)overlapped;

    if (returned)
        *returned = 0;
    if (handle != DISK_HANDLE && (volume < 0 || volume >= (int)strlen(disk_volumes)))
        return 0;

    switch (code) {
    case IOCTL_STORAGE_GET_DEVICE_NUMBER:
        if (out_size < 12)
            return 0;
        put32(output, 7);                             /* FILE_DEVICE_DISK */
        put32(output + 4, 0);
        put32(output + 8, handle == DISK_HANDLE ? 0 : (unsigned int)volume + 1);
        *returned = 12;
        return 1;

    case IOCTL_STORAGE_QUERY_PROPERTY: {
        const char *texts[] = { disk_model, disk_firmware, disk_serial };
        int offset = 36;
        if (handle != DISK_HANDLE || in_size < 8 || input[0] | input[1] | input[2] | input[3] || out_size < 128)
            return 0;                                 /* only StorageDeviceProperty */
        memset(output, 0, out_size);
        put32(output, 1);
        put16(output + 8, 0);                         /* DeviceType: direct access */
        for (int i = 0; i < 3; i++) {
            put32(output + 12 + i * 4, (unsigned int)offset);
            strcpy((char *)output + offset, texts[i]);
            offset += (int)strlen(texts[i]) + 1;
        }
        put32(output + 24, 0x0B);                     /* BusTypeSata */
        put32(output + 4, (unsigned int)offset);
        *returned = offset;
        return 1;
    }

    case SMART_RCV_DRIVE_DATA:
        if (handle != DISK_HANDLE || in_size < 12 || out_size < 16 + 512)
            return 0;
        memset(output, 0, 16);
        put32(output, 512);
        if (input[10] == 0xEC)
            disk_identify(output + 16);
        else if (input[10] == 0xB0 && input[4] == 0xD0)
            disk_smart_data(output + 16);
        else if (input[10] == 0xB0 && input[4] == 0xD1)
            memset(output + 16, 0, 512);
        else
            return 0;
        *returned = 16 + 512;
        return 1;

    case IOCTL_ATA_PASS_THROUGH: {
        ata_pass_through_ex *command = out;
        if (handle != DISK_HANDLE || in_size < (int)sizeof(ata_pass_through_ex) || out_size < in_size)
            return 0;
        log_ata(command);
        command->CurrentTaskFile[6] = 0x50;           /* DRDY | DSC, no error */
        *returned = out_size;
        return 1;
    }

    default:
        return 1;
    }
}

/* ---- Power status (024 OSDwindow): GetSystemPowerStatus ----
 * The machine is a notebook on AC power with a full battery, no battery time counted (as Windows reports
 * while on AC). */
typedef struct {
    unsigned char ACLineStatus, BatteryFlag, BatteryLifePercent, SystemStatusFlag;
    unsigned int BatteryLifeTime, BatteryFullLifeTime;
} SYSTEM_POWER_STATUS;

int GetSystemPowerStatus(SYSTEM_POWER_STATUS *status)
{
    if (!status)
        return 0;
    status->ACLineStatus = 1;                     /* online */
    status->BatteryFlag = 1;                      /* high */
    status->BatteryLifePercent = 100;
    status->SystemStatusFlag = 0;
    status->BatteryLifeTime = 0xFFFFFFFF;         /* unknown while on AC */
    status->BatteryFullLifeTime = 0xFFFFFFFF;
    return 1;
}
