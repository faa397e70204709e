/* Stand-in for Windows Installer (msi.dll), which is not here: only the functions Syrinex.Install.Msi calls.
 * A package (.msi) is a text file of Property=Value lines (ProductCode, UpgradeCode, ProductVersion, ProductName,
 * Manufacturer, any other property; "Component.{code}=relative path" lists a component's key file).
 * MsiInstallProduct keeps the installed product in the folder that MSI_STANDIN_DIR names (default /tmp/msi-standin),
 * one file <ProductCode>.product, and registers it for the machine under the installer's UserData key in Mono's
 * registry (MONO_REGISTRY_PATH, default /etc/mono/registry); REMOVE=ALL on the command line removes it.
 * Strings are UTF-8 (CharSet.Auto under Mono). */
#define _GNU_SOURCE
#include <ctype.h>
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

#define MAXP 256
typedef struct { int n; char *name[MAXP]; char *value[MAXP]; } props;
typedef struct { int kind; props p; } dbh;                       /* kind 1: database */
typedef struct { int kind; dbh *db; int match[MAXP]; int count, pos; } viewh; /* kind 2: view */
typedef struct { int kind; int n; char **f; } rech;             /* kind 3: record */

static int ui_level = 5;

static const char *store(void) { const char *d = getenv("MSI_STANDIN_DIR"); return d && *d ? d : "/tmp/msi-standin"; }

static void set_prop(props *p, const char *name, const char *value)
{
    for (int i = 0; i < p->n; i++)
        if (!strcasecmp(p->name[i], name)) { free(p->value[i]); p->value[i] = strdup(value); return; }
    if (p->n < MAXP) { p->name[p->n] = strdup(name); p->value[p->n++] = strdup(value); }
}

static const char *get_prop(props *p, const char *name)
{
    for (int i = 0; i < p->n; i++) if (!strcasecmp(p->name[i], name)) return p->value[i];
    return NULL;
}

static void free_props(props *p) { for (int i = 0; i < p->n; i++) { free(p->name[i]); free(p->value[i]); } p->n = 0; }

static int read_props(const char *path, props *p)
{
    char line[4096];
    FILE *f = fopen(path, "r");
    p->n = 0;
    if (!f) return 0;
    while (fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = 0;
        char *eq = strchr(line, '=');
        if (!eq || line[0] == '#') continue;
        *eq = 0;
        set_prop(p, line, eq + 1);
    }
    fclose(f);
    return 1;
}

static void product_file(const char *code, char *out, size_t size) { snprintf(out, size, "%s/%s.product", store(), code); }

static unsigned copy_out(const char *value, char *buf, int *len)
{
    int n = (int)strlen(value), room = *len;
    *len = n;
    if (!buf || n >= room) return 234; /* ERROR_MORE_DATA */
    memcpy(buf, value, n + 1);
    return 0;
}

static int is_guid(const char *s)
{
    if (!s || strlen(s) != 38 || s[0] != '{' || s[37] != '}') return 0;
    for (int i = 1; i < 37; i++)
        if ((i == 9 || i == 14 || i == 19 || i == 24) ? s[i] != '-' : !isxdigit((unsigned char)s[i])) return 0;
    return 1;
}

/* The installer's registry name of a product code: first three groups reversed, then each byte's digits swapped. */
static void compressed(const char *code, char *out)
{
    char h[33]; int n = 0;
    for (const char *c = code; *c && n < 32; c++) if (isxdigit((unsigned char)*c)) h[n++] = tolower((unsigned char)*c);
    h[n] = 0;
    if (n < 32) { out[0] = 0; return; }
    int k = 0;
    for (int i = 7; i >= 0; i--) out[k++] = h[i];
    for (int i = 11; i >= 8; i--) out[k++] = h[i];
    for (int i = 15; i >= 12; i--) out[k++] = h[i];
    for (int i = 16; i < 32; i += 2) { out[k++] = h[i + 1]; out[k++] = h[i]; }
    out[k] = 0;
}

static void mkdirs(char *path)
{
    for (char *s = path + 1; *s; s++) if (*s == '/') { *s = 0; mkdir(path, 0755); *s = '/'; }
    mkdir(path, 0755);
}

static void registry_key(const char *code, char *out, size_t size)
{
    const char *reg = getenv("MONO_REGISTRY_PATH");
    char c[33];
    compressed(code, c);
    snprintf(out, size, "%s/LocalMachine/software/microsoft/windows/currentversion/installer/userdata/s-1-5-18/products/%s",
             reg && *reg ? reg : "/etc/mono/registry", c);
}

unsigned MsiEnumRelatedProducts(const char *upgradeCode, int reserved, int index, char *product)
{
    if (!is_guid(upgradeCode) || reserved != 0) return 87; /* ERROR_INVALID_PARAMETER */
    struct dirent **list;
    int n = scandir(store(), &list, NULL, alphasort), found = -1;
    unsigned rc = 259; /* ERROR_NO_MORE_ITEMS */
    for (int i = 0; i < n; i++) {
        char path[4096]; props p;
        size_t l = strlen(list[i]->d_name);
        if (rc == 259 && l > 8 && !strcmp(list[i]->d_name + l - 8, ".product")) {
            snprintf(path, sizeof path, "%s/%s", store(), list[i]->d_name);
            read_props(path, &p);
            const char *u = get_prop(&p, "UpgradeCode"), *code = get_prop(&p, "ProductCode");
            if (u && code && !strcasecmp(u, upgradeCode) && ++found == index) { strcpy(product, code); rc = 0; }
            free_props(&p);
        }
        free(list[i]);
    }
    if (n >= 0) free(list);
    return rc;
}

unsigned MsiGetProductInfo(const char *productCode, const char *property, char *buf, int *len)
{
    char path[4096]; props p;
    if (!productCode || !property) return 87;
    product_file(productCode, path, sizeof path);
    if (!read_props(path, &p)) return 1605; /* ERROR_UNKNOWN_PRODUCT */
    const char *v = get_prop(&p, property);
    unsigned rc = v ? copy_out(v, buf, len) : 1608; /* ERROR_UNKNOWN_PROPERTY */
    free_props(&p);
    return rc;
}

/* Command line: PROPERTY=value pairs, a value may be in double quotes. */
static void parse_command_line(const char *cmd, props *p)
{
    char name[512], value[4096];
    while (cmd && *cmd) {
        while (*cmd == ' ' || *cmd == '\t') cmd++;
        int n = 0;
        while (*cmd && *cmd != '=' && *cmd != ' ' && n < 511) name[n++] = *cmd++;
        name[n] = 0;
        if (*cmd != '=') { while (*cmd && *cmd != ' ') cmd++; continue; }
        cmd++;
        n = 0;
        if (*cmd == '"') { cmd++; while (*cmd && *cmd != '"' && n < 4095) value[n++] = *cmd++; if (*cmd) cmd++; }
        else while (*cmd && *cmd != ' ' && n < 4095) value[n++] = *cmd++;
        value[n] = 0;
        set_prop(p, name, value);
    }
}

unsigned MsiInstallProduct(const char *packagePath, const char *commandLine)
{
    props p;
    char path[4096], key[4096];
    if (!read_props(packagePath, &p)) return 1619; /* ERROR_INSTALL_PACKAGE_OPEN_FAILED */
    parse_command_line(commandLine, &p);
    const char *code = get_prop(&p, "ProductCode"), *remove = get_prop(&p, "REMOVE");
    if (!is_guid(code)) { free_props(&p); return 1620; } /* ERROR_INSTALL_PACKAGE_INVALID */
    product_file(code, path, sizeof path);
    registry_key(code, key, sizeof key);
    if (remove && !strcasecmp(remove, "ALL")) {
        unsigned rc = unlink(path) ? 1605 : 0;
        char values[4200];
        snprintf(values, sizeof values, "%s/values.xml", key);
        unlink(values);
        rmdir(key);
        free_props(&p);
        return rc;
    }
    const char *location = get_prop(&p, "ARPINSTALLLOCATION");
    if (!location) location = get_prop(&p, "INSTALLDIR");
    if (!location) location = get_prop(&p, "TARGETDIR");
    char date[16];
    time_t now = time(NULL);
    strftime(date, sizeof date, "%Y%m%d", localtime(&now));
    char dir[4096];
    snprintf(dir, sizeof dir, "%s", store());
    mkdirs(dir);
    FILE *f = fopen(path, "w");
    if (!f) { free_props(&p); return 1603; } /* ERROR_INSTALL_FAILURE */
    fprintf(f, "ProductCode=%s\nUpgradeCode=%s\nVersionString=%s\nInstallLocation=%s\nInstalledProductName=%s\n"
               "Publisher=%s\nInstallDate=%s\n", code, get_prop(&p, "UpgradeCode") ? get_prop(&p, "UpgradeCode") : "",
            get_prop(&p, "ProductVersion") ? get_prop(&p, "ProductVersion") : "", location ? location : "",
            get_prop(&p, "ProductName") ? get_prop(&p, "ProductName") : "",
            get_prop(&p, "Manufacturer") ? get_prop(&p, "Manufacturer") : "", date);
    for (int i = 0; i < p.n; i++)
        if (!strncasecmp(p.name[i], "Component.", 10)) fprintf(f, "%s=%s\n", p.name[i], p.value[i]);
    fclose(f);
    mkdirs(key);
    free_props(&p);
    return 0;
}

/* Install states: 3 local, 2 absent (key file missing), -1 unknown product or component. */
unsigned MsiGetComponentPath(const char *productCode, const char *componentCode, char *buf, int *len)
{
    char path[4096], name[600], full[8192]; props p;
    product_file(productCode ? productCode : "", path, sizeof path);
    if (!componentCode || !read_props(path, &p)) return (unsigned)-1;
    snprintf(name, sizeof name, "Component.%s", componentCode);
    const char *rel = get_prop(&p, name), *loc = get_prop(&p, "InstallLocation");
    if (!rel) { free_props(&p); return (unsigned)-1; }
    snprintf(full, sizeof full, "%s/%s", loc ? loc : "", rel);
    free_props(&p);
    if (copy_out(full, buf, len)) return (unsigned)-1;
    return access(full, F_OK) ? 2 : 3;
}

unsigned MsiSetInternalUI(int uiLevel, void **window)
{
    int old = ui_level;
    ui_level = uiLevel;
    return (unsigned)old;
}

unsigned MsiOpenDatabase(const char *path, void *mode, void **database)
{
    dbh *db = calloc(1, sizeof *db);
    db->kind = 1;
    if (!path || !read_props(path, &db->p)) { free(db); *database = NULL; return 110; } /* ERROR_OPEN_FAILED */
    *database = db;
    return 0;
}

/* Only the Property table is held: SELECT ... FROM Property [WHERE Property=?]. */
unsigned MsiDatabaseOpenView(void *database, const char *query, void **view)
{
    dbh *db = database;
    *view = NULL;
    if (!db || db->kind != 1 || !query) return 6; /* ERROR_INVALID_HANDLE */
    if (strncasecmp(query, "SELECT", 6) || !strcasestr(query, "FROM Property")) return 1615; /* ERROR_BAD_QUERY_SYNTAX */
    viewh *v = calloc(1, sizeof *v);
    v->kind = 2;
    v->db = db;
    *view = v;
    return 0;
}

static const char *field(rech *r, unsigned i) { return r && r->kind == 3 && i <= (unsigned)r->n && r->f[i] ? r->f[i] : NULL; }

unsigned MsiViewExecute(void *view, void *parameters)
{
    viewh *v = view;
    if (!v || v->kind != 2) return 6;
    const char *name = field(parameters, 1);
    v->count = v->pos = 0;
    for (int i = 0; i < v->db->p.n; i++)
        if (!name || !strcmp(v->db->p.name[i], name)) v->match[v->count++] = i;
    return 0;
}

void *MsiCreateRecord(unsigned fieldCount)
{
    rech *r = calloc(1, sizeof *r);
    r->kind = 3;
    r->n = (int)fieldCount;
    r->f = calloc(fieldCount + 1, sizeof(char *));
    return r;
}

unsigned MsiRecordSetString(void *record, unsigned index, const char *value)
{
    rech *r = record;
    if (!r || r->kind != 3 || index > (unsigned)r->n) return 87;
    free(r->f[index]);
    r->f[index] = value ? strdup(value) : NULL;
    return 0;
}

unsigned MsiViewFetch(void *view, void **record)
{
    viewh *v = view;
    *record = NULL;
    if (!v || v->kind != 2) return 6;
    if (v->pos >= v->count) return 259;
    int i = v->match[v->pos++];
    rech *r = MsiCreateRecord(2);
    MsiRecordSetString(r, 1, v->db->p.name[i]);
    MsiRecordSetString(r, 2, v->db->p.value[i]);
    *record = r;
    return 0;
}

unsigned MsiRecordGetString(void *record, unsigned index, char *buf, int *len)
{
    rech *r = record;
    if (!r || r->kind != 3 || index > (unsigned)r->n) return 87;
    return copy_out(r->f[index] ? r->f[index] : "", buf, len);
}

unsigned MsiCloseHandle(void *handle)
{
    int *kind = handle;
    if (!kind) return 0;
    if (*kind == 1) free_props(&((dbh *)handle)->p);
    if (*kind == 3) { rech *r = handle; for (int i = 0; i <= r->n; i++) free(r->f[i]); free(r->f); }
    *kind = 0;
    free(handle);
    return 0;
}
