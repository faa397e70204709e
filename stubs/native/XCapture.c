/* Stand-in for XCapture.dll, the native cheque-scanner capture library that Syrinex.Capture (003,
 * Interop/Device.cs) calls. There is no scanner here: the paper in the hopper is what the folder named by
 * CaptureConfig.VirtualInputFilePath holds. Its .tif/.jpg images, sorted by name, make one item per pair
 * (front, back), and its micr.txt gives one line per item: the MICR line, then optional tab-separated
 * KEY=VALUE fields (DBCR=Debit|Credit|Both sets the item's kind). When VirtualInputFilePath names a file,
 * its lines are the items and no images come with them (the virtual device). StartFeed copies each item's
 * images into DataDirectory as <DocId>f.tif/b.tif and, unless BitonalOnly, f.jpg/b.jpg, asks OnDuplicateCheck
 * about its MICR, writes <DocId>.xml there (the XML that XCaptureItem reads) and calls OnNewItem. A duplicate
 * suspends the feed until ApproveSuspendedItem. A hopper emptied and filled again holds new paper. Status values
 * are XCaptureStatus codes. */
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <time.h>

enum { Success, DeviceReferenceNull = 5, NoPaper = 8, HasPaper = 9, Scanning = 11, ReadFailure = 12, Null = 14 };

#define S(n) char n[256];
typedef struct {
    unsigned SortPattern; S(DataDirectory) S(Institution) S(VisionPath) S(ProcessDate) S(CaptureDeviceLibrary)
    int ICEnabled; S(ICDevice) S(ICServer) unsigned ICPort; S(RemoteDeviceServerName) unsigned RemoteDevicePort;
    int IQA, InlineDREAM, DownStreamDREAM, DupChecking, IVSpooling, ContinuousFeed;
    S(DupCheckingDirectory) S(IVSpoolingDirectory) double DupCheckingHistorySize; int BitonalOnly;
    double SequenceCurrent, SequenceReset, SequenceMax, SequenceWarn; S(SequenceExpression) double SequenceIncrement;
    unsigned SequenceLength; int RearEndorsement; S(EndorsementLine1) S(EndorsementLine2) S(EndorsementLine3)
    S(ConfigFilesDirectory) S(VirtualInputFilePath) int VirtualDeviceCapture, VirtualDeviceCaptureGui;
    unsigned BOFDEndorsementType; char Strings1[18][256]; unsigned PayeeEndorsementType; char Strings2[15][256];
    int AdminRescan, EnableBlankRearImage;
} CaptureConfig;

#pragma pack(push, 1)
typedef struct {
    unsigned size;
    void (*OnNewItem)(const char *itemPath);
    int (*OnDuplicateCheck)(const char *micr, const char *guid);
    void (*OnException)(int status);
    int (*OnDeviceTrace)(const char *info);
    char *(*OnGetLastDupGuid)(void);
} CallbackTable;
#pragma pack(pop)

typedef struct { const char *Key, *Value; } Field;

#define MAXSYM 64
typedef struct {
    CallbackTable cb; CaptureConfig cfg;
    int configured, started, feeding, suspended, autoSequence, adminRescan, fed, nsym;
    double sequence;
    struct stat firstImage; /* the hopper's first image when fed counted from it */
    char rescanMicr[256], symKey[MAXSYM][128], symValue[MAXSYM][256];
} Device;

typedef struct { int nlines, nimages; char **lines, **images; } Hopper;

/* The kind (DBCR) each MICR was given when fed, for all devices of the process. */
#define MAXKIND 1024
static char kindMicr[MAXKIND][256], kindOf[MAXKIND][16];
static int nkinds;

static void trace(Device *d, const char *msg) { if (d->cb.OnDeviceTrace) d->cb.OnDeviceTrace(msg); }

static void join(char *out, const char *dir, const char *name)
{
    size_t n = strlen(dir);
    snprintf(out, 1024, "%s%s%s", dir, (n && dir[n - 1] != '/' && dir[n - 1] != '\\') ? "/" : "", name);
}

static void new_guid(char *out)
{
    unsigned char b[16]; FILE *f = fopen("/dev/urandom", "rb");
    if (!f || fread(b, 1, 16, f) != 16) { srand((unsigned)time(NULL) ^ (unsigned)clock()); for (int i = 0; i < 16; i++) b[i] = rand(); }
    if (f) fclose(f);
    b[6] = (b[6] & 0x0f) | 0x40; b[8] = (b[8] & 0x3f) | 0x80;
    sprintf(out, "%02x%02x%02x%02x-%02x%02x-%02x%02x-%02x%02x-%02x%02x%02x%02x%02x%02x", b[0], b[1], b[2], b[3],
            b[4], b[5], b[6], b[7], b[8], b[9], b[10], b[11], b[12], b[13], b[14], b[15]);
}

static void esc(FILE *f, const char *s)
{
    for (; s && *s; s++) {
        if (*s == '<') fputs("&lt;", f); else if (*s == '>') fputs("&gt;", f);
        else if (*s == '&') fputs("&amp;", f); else if (*s == '"') fputs("&quot;", f); else fputc(*s, f);
    }
}

static unsigned rd(FILE *f, int n, int big)
{
    unsigned v = 0;
    for (int i = 0; i < n; i++) { int c = fgetc(f) & 0xff; v = big ? (v << 8) | c : v | ((unsigned)c << (8 * i)); }
    return v;
}

/* Width and height from the TIFF's first directory or the JPEG's frame header. */
static void image_size(const char *path, int *w, int *h)
{
    FILE *f = fopen(path, "rb"); *w = *h = 0;
    if (!f) return;
    int c0 = fgetc(f), c1 = fgetc(f);
    if ((c0 == 'I' || c0 == 'M') && c1 == c0) {
        int big = c0 == 'M'; rd(f, 2, big); fseek(f, rd(f, 4, big), SEEK_SET);
        for (unsigned n = rd(f, 2, big); n > 0 && !feof(f); n--) {
            unsigned tag = rd(f, 2, big), type = rd(f, 2, big); rd(f, 4, big);
            unsigned v = type == 3 ? rd(f, 2, big) : rd(f, 4, big);
            if (type == 3) rd(f, 2, big);
            if (tag == 256) *w = v; else if (tag == 257) *h = v;
        }
    } else if (c0 == 0xff && c1 == 0xd8) {
        while (!feof(f)) {
            int c; while ((c = fgetc(f)) != 0xff && c != EOF);
            while (c == 0xff) c = fgetc(f);
            if (c == EOF) break;
            unsigned len = rd(f, 2, 1);
            if (c >= 0xc0 && c <= 0xcf && c != 0xc4 && c != 0xc8 && c != 0xcc) {
                fgetc(f); *h = rd(f, 2, 1); *w = rd(f, 2, 1); break;
            }
            fseek(f, len - 2, SEEK_CUR);
        }
    }
    fclose(f);
}

static void write_image(FILE *f, const char *tag, const char *dir, const char *guid, const char *suffix)
{
    char name[128], path[1024]; struct stat st; int w = 0, h = 0;
    snprintf(name, sizeof name, "%s%s", guid, suffix);
    join(path, dir, name);
    if (stat(path, &st) == 0) image_size(path, &w, &h); else name[0] = 0;
    fprintf(f, "  <%s><FileName>%s</FileName><Rotation>0</Rotation><Width>%d</Width><Height>%d</Height></%s>\n", tag, name, w, h, tag);
}

static void write_field(FILE *f, const char *key, const char *value)
{
    fputs("      <Field Key=\"", f); esc(f, key); fputs("\" Value=\"", f); esc(f, value); fputs("\" />\n", f);
}

/* Writes <xmlPath> for item guid; images are looked up in imageDir. extra holds KEY=VALUE fields
 * separated by tabs (from micr.txt) and fields the item request gave. */
static int write_item(Device *d, const char *xmlPath, const char *imageDir, const char *guid, const char *micr,
                      int isVirtual, int useSequence, double sequence, const char *extra, Field *fields, int nfields,
                      int duplicate, const char *dupGuid)
{
    FILE *f = fopen(xmlPath, "w");
    if (!f) return ReadFailure;
    char dbcr[16] = "Unknown", buf[64];
    for (int i = 0; i < nfields; i++)
        if (!strcasecmp(fields[i].Key, "DBCR") && fields[i].Value) snprintf(dbcr, sizeof dbcr, "%s", fields[i].Value);
    const char *p = extra ? strstr(extra, "DBCR=") : NULL;
    if (p) snprintf(dbcr, sizeof dbcr, "%.*s", (int)strcspn(p + 5, "\t\r\n"), p + 5);
    /* As a MICR parse would, a MICR gives the same kind again (the low-speed parse after an edit). */
    if (micr && *micr) {
        int k = 0;
        while (k < nkinds && strcmp(kindMicr[k], micr)) k++;
        if (strcmp(dbcr, "Unknown") && k < MAXKIND) {
            if (k == nkinds) nkinds++;
            snprintf(kindMicr[k], sizeof kindMicr[k], "%s", micr); snprintf(kindOf[k], sizeof kindOf[k], "%s", dbcr);
        } else if (k < nkinds) snprintf(dbcr, sizeof dbcr, "%s", kindOf[k]);
    }
    fprintf(f, "<?xml version=\"1.0\"?>\n<XCaptureItem>\n  <DocId>%s</DocId>\n  <Virtual>%s</Virtual>\n", guid, isVirtual ? "true" : "false");
    write_image(f, "FrontImage1", imageDir, guid, "f.tif"); write_image(f, "BackImage1", imageDir, guid, "b.tif");
    write_image(f, "FrontImage2", imageDir, guid, "f.jpg"); write_image(f, "BackImage2", imageDir, guid, "b.jpg");
    fputs("  <CaptureItemData>\n    <MICR>", f); esc(f, micr); fprintf(f, "</MICR>\n    <DBCR>%s</DBCR>\n    <CaptureItemFields>\n", dbcr);
    if (useSequence) { snprintf(buf, sizeof buf, "%.0f", sequence); write_field(f, "SEQUENCE", buf); }
    time_t now = time(NULL); strftime(buf, sizeof buf, "%m/%d/%Y %H:%M:%S", localtime(&now));
    write_field(f, "TIME2", buf);
    write_field(f, "NOMICR", micr && *micr ? "0" : "1");
    for (const char *e = extra; e && *e; e += strcspn(e, "\t"), e += *e == '\t') {
        char kv[512]; snprintf(kv, sizeof kv, "%.*s", (int)strcspn(e, "\t\r\n"), e);
        char *eq = strchr(kv, '=');
        if (eq && strncmp(kv, "DBCR=", 5)) { *eq = 0; write_field(f, kv, eq + 1); }
    }
    for (int i = 0; i < nfields; i++)
        if (strcasecmp(fields[i].Key, "DBCR") && strcasecmp(fields[i].Key, "MICR")) write_field(f, fields[i].Key, fields[i].Value ? fields[i].Value : "");
    for (int i = 0; i < d->nsym; i++)
        if (d->symValue[i][0]) write_field(f, d->symKey[i], d->symValue[i]);
    fprintf(f, "    </CaptureItemFields>\n  </CaptureItemData>\n  <Duplicate>%s</Duplicate>\n  <DuplicateDocIdGUID>%s</DuplicateDocIdGUID>\n"
            "  <IQA1>0</IQA1>\n  <IQA2>0</IQA2>\n</XCaptureItem>\n", duplicate ? "true" : "false",
            dupGuid && *dupGuid ? dupGuid : "00000000-0000-0000-0000-000000000000");
    fclose(f);
    return Success;
}

/* The next capture sequence number; SequenceMax wraps it to SequenceReset. */
static double next_sequence(Device *d)
{
    double s = d->sequence;
    d->sequence += d->cfg.SequenceIncrement;
    if (d->cfg.SequenceMax > 0 && d->sequence > d->cfg.SequenceMax) d->sequence = d->cfg.SequenceReset;
    if (d->cfg.SequenceWarn > 0 && s >= d->cfg.SequenceWarn) trace(d, "Capture sequence reached the warning level");
    return s;
}

static int by_name(const void *a, const void *b) { return strcmp(*(char *const *)a, *(char *const *)b); }

static void read_hopper(Device *d, Hopper *h)
{
    char path[1024], line[1024]; struct stat st; const char *src = d->cfg.VirtualInputFilePath;
    memset(h, 0, sizeof *h);
    if (!*src || stat(src, &st) != 0) return;
    if (S_ISDIR(st.st_mode)) {
        DIR *dir = opendir(src); struct dirent *e;
        while (dir && (e = readdir(dir))) {
            const char *x = strrchr(e->d_name, '.');
            if (x && (!strcasecmp(x, ".tif") || !strcasecmp(x, ".tiff") || !strcasecmp(x, ".jpg") || !strcasecmp(x, ".jpeg"))) {
                h->images = realloc(h->images, sizeof(char *) * (h->nimages + 1));
                join(path, src, e->d_name); h->images[h->nimages++] = strdup(path);
            }
        }
        if (dir) closedir(dir);
        qsort(h->images, h->nimages, sizeof(char *), by_name);
        /* Another first image than the one fed counted from is a refilled hopper: its paper is new. */
        if (h->nimages && stat(h->images[0], &st) == 0 && (st.st_ino != d->firstImage.st_ino
                || st.st_mtim.tv_sec != d->firstImage.st_mtim.tv_sec || st.st_mtim.tv_nsec != d->firstImage.st_mtim.tv_nsec)) {
            d->fed = 0; d->firstImage = st;
        }
        join(path, src, "micr.txt");
    } else snprintf(path, sizeof path, "%s", src);
    FILE *f = fopen(path, "r");
    while (f && fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = 0;
        h->lines = realloc(h->lines, sizeof(char *) * (h->nlines + 1)); h->lines[h->nlines++] = strdup(line);
    }
    if (f) fclose(f);
}

static int hopper_items(Hopper *h) { return h->nimages ? h->nimages / 2 : h->nlines; }

static void free_hopper(Hopper *h)
{
    for (int i = 0; i < h->nlines; i++) free(h->lines[i]);
    for (int i = 0; i < h->nimages; i++) free(h->images[i]);
    free(h->lines); free(h->images);
}

/* Unless the scanner is bitonal only, a side comes as a bitonal .tif and a grayscale .jpg, as a real scanner gives
 * both; here both hold the hopper's picture. */
static int copy_image(const char *from, const char *dataDir, const char *guid, char side, int bitonalOnly)
{
    const char *x = strrchr(from, '.'); char name[128], to[1024], buf[65536]; size_t n; int ok = 1;
    const char *own = strncasecmp(x, ".tif", 4) ? "jpg" : "tif", *exts[] = { own, *own == 't' ? "jpg" : "tif" };
    for (int e = 0; ok && e < (bitonalOnly ? 1 : 2); e++) {
        snprintf(name, sizeof name, "%s%c.%s", guid, side, exts[e]);
        join(to, dataDir, name);
        FILE *in = fopen(from, "rb"), *out = in ? fopen(to, "wb") : NULL;
        if (!out) ok = 0;
        while (ok && (n = fread(buf, 1, sizeof buf, in)) > 0) ok = fwrite(buf, 1, n, out) == n;
        if (in) fclose(in);
        if (out) fclose(out);
    }
    return ok;
}

static int feed(Device *d)
{
    Hopper h; read_hopper(d, &h);
    int status = d->fed < hopper_items(&h) ? Success : NoPaper;
    d->feeding = status == Success;
    while (d->feeding && !d->suspended && d->fed < hopper_items(&h)) {
        int i = d->fed++;
        char guid[40], xml[1024], micr[512] = "", *dupGuid = NULL, *tab;
        const char *extra = NULL;
        new_guid(guid);
        if (i < h.nlines) {
            snprintf(micr, sizeof micr, "%s", h.lines[i]);
            if ((tab = strchr(micr, '\t'))) { *tab = 0; extra = h.lines[i] + (tab - micr) + 1; }
        }
        if (h.nimages && (!copy_image(h.images[2 * i], d->cfg.DataDirectory, guid, 'f', d->cfg.BitonalOnly) || !copy_image(h.images[2 * i + 1], d->cfg.DataDirectory, guid, 'b', d->cfg.BitonalOnly))) {
            if (d->cb.OnException) d->cb.OnException(ReadFailure);
            continue;
        }
        int rescan = d->rescanMicr[0] && !strcmp(d->rescanMicr, micr), duplicate = 0;
        if (rescan) d->rescanMicr[0] = 0;
        if (*micr && !rescan && !d->adminRescan && d->cb.OnDuplicateCheck && d->cb.OnDuplicateCheck(micr, guid)) {
            duplicate = 1;
            if (d->cb.OnGetLastDupGuid) dupGuid = d->cb.OnGetLastDupGuid();
        }
        snprintf(xml, sizeof xml, "%s.xml", guid);
        char path[1024]; join(path, d->cfg.DataDirectory, xml);
        int s = write_item(d, path, d->cfg.DataDirectory, guid, micr, 0, d->autoSequence, d->autoSequence ? next_sequence(d) : 0, extra, NULL, 0, duplicate, dupGuid);
        free(dupGuid);
        if (s != Success) { if (d->cb.OnException) d->cb.OnException(s); continue; }
        if (duplicate) { d->suspended = 1; trace(d, "Duplicate item: feed suspended until approved"); }
        if (d->cb.OnNewItem) d->cb.OnNewItem(path);
    }
    if (!d->cfg.ContinuousFeed && !d->suspended) d->feeding = 0;
    free_hopper(&h);
    return status;
}

void *GetNewHandle(void) { return calloc(1, sizeof(Device)); }

int RegisterCallbackTable(Device *d, const CallbackTable *cb, int registerCallbacks)
{
    if (!d) return DeviceReferenceNull;
    if (registerCallbacks) d->cb = *cb; else memset(&d->cb, 0, sizeof d->cb);
    return Success;
}

int SetConfig(Device *d, const CaptureConfig *config)
{
    if (!d) return DeviceReferenceNull;
    CaptureConfig cfg = *config;
    if (!d->configured || cfg.SequenceCurrent != d->cfg.SequenceCurrent) d->sequence = cfg.SequenceCurrent;
    d->cfg = cfg; d->configured = 1; d->adminRescan = cfg.AdminRescan;
    return Success;
}

int StartUp(Device *d)
{
    if (!d) return DeviceReferenceNull;
    if (!d->configured) return Null;
    d->started = 1; trace(d, "Device started");
    return Success;
}

int ShutDown(Device *d)
{
    if (!d) return DeviceReferenceNull;
    trace(d, "Device shut down"); free(d);
    return Success;
}

static int start_feed(Device *d, int autoSequence)
{
    if (!d) return DeviceReferenceNull;
    if (!d->started) return Null;
    d->autoSequence = autoSequence; d->suspended = 0;
    return feed(d);
}

int StartFeed(Device *d) { return start_feed(d, 1); }
int StartFeedNoSequence(Device *d) { return start_feed(d, 0); }

int StopFeed(Device *d)
{
    if (!d) return DeviceReferenceNull;
    d->feeding = d->suspended = 0;
    return Success;
}

int GetStatus(Device *d)
{
    if (!d) return DeviceReferenceNull;
    if (d->feeding) return Scanning;
    Hopper h; read_hopper(d, &h);
    int status = d->fed < hopper_items(&h) ? HasPaper : NoPaper;
    free_hopper(&h);
    return status;
}

int SetSymbol(Device *d, const char *key, const char *value)
{
    if (!d) return DeviceReferenceNull;
    int i = 0;
    while (i < d->nsym && strcasecmp(d->symKey[i], key)) i++;
    if (i == MAXSYM) return Null;
    if (i == d->nsym) d->nsym++;
    snprintf(d->symKey[i], 128, "%s", key); snprintf(d->symValue[i], 256, "%s", value ? value : "");
    return Success;
}

/* A virtual item: written to dir (DataDirectory when empty), its path returned in itemPath. */
static int virtual_item(Device *d, const char *micr, Field **fields, int n, char *itemPath, int autoSequence)
{
    if (!d) return DeviceReferenceNull;
    char guid[40], name[64], dir[1024], path[1024], m[512] = "";
    Field f[128]; int k = 0;
    for (int i = 0; i < n && k < 128; i++) {
        if (!fields[i] || !fields[i]->Key) continue;
        if (!strcasecmp(fields[i]->Key, "MICR")) snprintf(m, sizeof m, "%s", fields[i]->Value ? fields[i]->Value : "");
        f[k++] = *fields[i];
    }
    if (micr) snprintf(m, sizeof m, "%s", micr);
    snprintf(dir, sizeof dir, "%s", itemPath && *itemPath ? itemPath : d->cfg.DataDirectory);
    new_guid(guid); snprintf(name, sizeof name, "%s.xml", guid); join(path, dir, name);
    int s = write_item(d, path, dir, guid, m, 1, autoSequence, autoSequence ? next_sequence(d) : 0, NULL, f, k, 0, NULL);
    if (s == Success) snprintf(itemPath, 256, "%s", path);
    return s;
}

int GetVirtualItem(Device *d, const char *micr, char *itemPath) { if (itemPath) *itemPath = 0; return virtual_item(d, micr, NULL, 0, itemPath, 1); }
int GetVirtualItemNoSequence(Device *d, const char *micr, char *itemPath) { if (itemPath) *itemPath = 0; return virtual_item(d, micr, NULL, 0, itemPath, 0); }
int GetVirtualItemPredefined(Device *d, Field **fields, int n, char *itemPath) { return virtual_item(d, NULL, fields, n, itemPath, 1); }
int GetVirtualItemPredefinedNoSequence(Device *d, Field **fields, int n, char *itemPath) { return virtual_item(d, NULL, fields, n, itemPath, 0); }

/* The processed (committed) item: written to itemPath + guid + ".xml", with the given sequence and the
 * item's images found in itemPath. */
int GetProcessedItemEx(Device *d, const char *guid, const char *micr, double sequence, const char *itemPath, Field **fields, int n)
{
    if (!d) return DeviceReferenceNull;
    char path[1024]; Field f[128]; int k = 0;
    for (int i = 0; i < n && k < 128; i++) if (fields[i] && fields[i]->Key) f[k++] = *fields[i];
    snprintf(path, sizeof path, "%s%s.xml", itemPath, guid);
    return write_item(d, path, itemPath, guid, micr, 0, 1, sequence, NULL, f, k, 0, NULL);
}

int GetProcessedItem(Device *d, const char *guid, const char *micr, double sequence, const char *itemPath)
{
    return GetProcessedItemEx(d, guid, micr, sequence, itemPath, NULL, 0);
}

/* The next item fed with this MICR is a rescan of it, not a duplicate. */
int SetRescanProperties(Device *d, const char *origMicr)
{
    if (!d) return DeviceReferenceNull;
    snprintf(d->rescanMicr, sizeof d->rescanMicr, "%s", origMicr ? origMicr : "");
    return Success;
}

int SetAdminRescan(Device *d, int adminRescan)
{
    if (!d) return DeviceReferenceNull;
    d->adminRescan = adminRescan;
    return Success;
}

/* Approving the suspended duplicate resumes the feed; refusing it ends the feed. */
int ApproveSuspendedItem(Device *d, int approve)
{
    if (!d) return DeviceReferenceNull;
    if (!d->suspended) return Success;
    d->suspended = 0;
    if (approve) return feed(d);
    d->feeding = 0;
    return Success;
}

/* The run was submitted: a pending rescan or suspended item no longer applies. */
int SubmitCalled(Device *d)
{
    if (!d) return DeviceReferenceNull;
    d->rescanMicr[0] = 0; d->suspended = 0;
    trace(d, "Run submitted");
    return Success;
}
