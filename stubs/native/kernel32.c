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
