/* Stand-in for the Windows WinINet cookie store (wininet.dll InternetGetCookieW), which Linux lacks.
   The store is a text file named by the WININET_COOKIE_FILE environment variable, one cookie a line:
   "<url prefix> <name>=<value>". Without that file the store is empty, as on a machine with no cookies.
   Strings are UTF-16 (Mono marshals CharSet.Unicode so); sizes are in bytes, as WinINet gives them. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>

static void to_utf8(const uint16_t *w, char *out, size_t max)
{
    size_t i = 0;
    for (; w && w[i] && i + 1 < max; i++) out[i] = w[i] < 128 ? (char)w[i] : '?';
    out[i] = 0;
}

int InternetGetCookieW(const uint16_t *url, const uint16_t *name, uint16_t *data, uint32_t *size)
{
    char u[2048], line[4096], found[4096] = "";
    const char *path = getenv("WININET_COOKIE_FILE");
    FILE *f = path ? fopen(path, "r") : NULL;
    uint32_t need;
    size_t i;
    (void)name;
    to_utf8(url, u, sizeof u);
    while (f && fgets(line, sizeof line, f)) {
        char *sp = strchr(line, ' ');
        if (!sp) continue;
        *sp++ = 0;
        sp[strcspn(sp, "\r\n")] = 0;
        if (strncmp(u, line, strlen(line)) != 0 || !*sp) continue;
        if (*found && strlen(found) + strlen(sp) + 3 < sizeof found) strcat(found, "; ");
        if (strlen(found) + strlen(sp) + 1 < sizeof found) strcat(found, sp);
    }
    if (f) fclose(f);
    if (!*found) return 0;
    need = (uint32_t)((strlen(found) + 1) * 2);
    if (data && *size >= need)
        for (i = 0; i <= strlen(found); i++) data[i] = (uint8_t)found[i];
    else if (data)
        return 0;
    *size = need;
    return 1;
}
