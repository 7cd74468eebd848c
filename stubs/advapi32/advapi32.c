/* Stand-in for the Windows service control manager's advapi32, with only the entry points the
 * program calls. A service is a key under HKLM\SYSTEM\CurrentControlSet\Services in Mono's file
 * registry ($MONO_REGISTRY_PATH, else /etc/mono/registry): a lower-case folder holding values.xml.
 * Errors are Win32 codes left in errno, where Mono reads them for SetLastError = true. */
#include <ctype.h>
#include <dirent.h>
#include <errno.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

#define ERROR_ACCESS_DENIED 5
#define ERROR_SERVICE_DOES_NOT_EXIST 1060
#define ERROR_SERVICE_EXISTS 1073

static void key_folder(char *buf, size_t size, const char *name)
{
    const char *base = getenv("MONO_REGISTRY_PATH");
    int n = snprintf(buf, size, "%s/LocalMachine/system/currentcontrolset/services/",
                     base && *base ? base : "/etc/mono/registry");
    for (; *name && n < (int)size - 1; name++)
        buf[n++] = (char)tolower((unsigned char)*name);
    buf[n] = '\0';
}

static int exists(const char *folder)
{
    struct stat st;
    return stat(folder, &st) == 0 && S_ISDIR(st.st_mode);
}

static int make_folders(char *path)
{
    for (char *p = path + 1; *p; p++) {
        if (*p == '/') {
            *p = '\0';
            mkdir(path, 0755);
            *p = '/';
        }
    }
    return mkdir(path, 0755) == 0 || errno == EEXIST;
}

static void write_text(FILE *f, const char *s)
{
    for (; *s; s++) {
        switch (*s) {
        case '&': fputs("&amp;", f); break;
        case '<': fputs("&lt;", f); break;
        case '>': fputs("&gt;", f); break;
        case '"': fputs("&quot;", f); break;
        default: fputc(*s, f);
        }
    }
}

static void write_string(FILE *f, const char *name, const char *type, const char *value)
{
    fprintf(f, "<value name=\"%s\"\ntype=\"%s\">", name, type);
    write_text(f, value);
    fputs("</value>\n", f);
}

void *OpenSCManager(const char *machine, const char *database, unsigned access)
{
    (void)machine; (void)database; (void)access;
    return strdup("");
}

void *OpenService(void *manager, const char *name, unsigned access)
{
    char folder[4096];
    (void)manager; (void)access;
    key_folder(folder, sizeof folder, name);
    if (!exists(folder)) {
        errno = ERROR_SERVICE_DOES_NOT_EXIST;
        return NULL;
    }
    return strdup(folder);
}

void *CreateService(void *manager, const char *name, const char *display_name, unsigned access,
                    unsigned type, unsigned start, unsigned error_control, const char *path,
                    const char *load_order_group, unsigned *tag, const char *dependencies,
                    const char *start_name, const char *password)
{
    char folder[4096], file[4200];
    FILE *f;
    (void)manager; (void)access; (void)load_order_group; (void)tag; (void)start_name; (void)password;
    key_folder(folder, sizeof folder, name);
    if (exists(folder)) {
        errno = ERROR_SERVICE_EXISTS;
        return NULL;
    }
    snprintf(file, sizeof file, "%s/values.xml", folder);
    if (!make_folders(folder) || !(f = fopen(file, "w"))) {
        errno = ERROR_ACCESS_DENIED;
        return NULL;
    }
    fputs("<values>\n", f);
    write_string(f, "DisplayName", "string", display_name ? display_name : name);
    write_string(f, "ImagePath", "expand", path ? path : "");
    fprintf(f, "<value name=\"Start\"\ntype=\"int\">%u</value>\n", start);
    fprintf(f, "<value name=\"Type\"\ntype=\"int\">%u</value>\n", type);
    fprintf(f, "<value name=\"ErrorControl\"\ntype=\"int\">%u</value>\n", error_control);
    if (dependencies && *dependencies) {
        fputs("<value name=\"DependOnService\"\ntype=\"string-array\">\n", f);
        for (const char *d = dependencies; *d; d += strlen(d) + 1) {
            fputs("<string>", f);
            write_text(f, d);
            fputs("</string>\n", f);
        }
        fputs("</value>\n", f);
    }
    fputs("</values>\n", f);
    fclose(f);
    return strdup(folder);
}

int DeleteService(void *service)
{
    const char *folder = service;
    char file[4400];
    struct dirent *entry;
    DIR *dir = opendir(folder);
    if (!dir) {
        errno = ERROR_SERVICE_DOES_NOT_EXIST;
        return 0;
    }
    while ((entry = readdir(dir))) {
        if (strcmp(entry->d_name, ".") && strcmp(entry->d_name, "..")) {
            snprintf(file, sizeof file, "%s/%s", folder, entry->d_name);
            unlink(file);
        }
    }
    closedir(dir);
    if (rmdir(folder) != 0) {
        errno = ERROR_ACCESS_DENIED;
        return 0;
    }
    return 1;
}

int CloseServiceHandle(void *handle)
{
    free(handle);
    return 1;
}
