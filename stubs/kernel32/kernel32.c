/*
 * Stand-in for kernel32.dll on Linux under Mono: GetPrivateProfileString, which the redirecter and
 * the due-date reminder import, reads the INI file for real. Sections and keys match without
 * regard to case, values are trimmed, backslashes in the file name are taken as folder separators.
 */
#include <ctype.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>

static char *trim(char *s)
{
    char *end;
    while (isspace((unsigned char)*s)) s++;
    end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1])) *--end = '\0';
    return s;
}

static unsigned int copy_out(const char *value, char *ret, int size)
{
    size_t n;
    if (size <= 0) return 0;
    n = strlen(value);
    if (n > (size_t)(size - 1)) n = size - 1;
    memcpy(ret, value, n);
    ret[n] = '\0';
    return (unsigned int)n;
}

unsigned int GetPrivateProfileString(const char *app, const char *key, const char *def,
                                     char *ret, int size, const char *file)
{
    char path[4096], line[4096], section[4096] = "";
    FILE *f;
    size_t i;

    snprintf(path, sizeof path, "%s", file ? file : "");
    for (i = 0; path[i]; i++) if (path[i] == '\\') path[i] = '/';

    f = fopen(path, "r");
    if (f && app && key) {
        while (fgets(line, sizeof line, f)) {
            char *s = trim(line), *eq;
            size_t len = strlen(s);
            if (s[0] == '[' && len > 1 && s[len - 1] == ']') {
                s[len - 1] = '\0';
                snprintf(section, sizeof section, "%s", trim(s + 1));
                continue;
            }
            eq = strchr(s, '=');
            if (eq && strcasecmp(section, app) == 0) {
                *eq = '\0';
                if (strcasecmp(trim(s), key) == 0) {
                    unsigned int n = copy_out(trim(eq + 1), ret, size);
                    fclose(f);
                    return n;
                }
            }
        }
    }
    if (f) fclose(f);
    return copy_out(def ? def : "", ret, size);
}
