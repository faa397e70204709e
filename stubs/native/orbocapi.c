/*
 * Stand-in for orbocapi.dll, the client of the cheque-recognition engine server (not to be had here).
 * A session keeps what the caller sends in a queue and answers the receive calls with result XML built
 * from it: the MICR, reference amount and window references that were sent, text found in the image bytes
 * (amounts after '$', payee names of the dictionary or the issued name) and the size read from a TIFF header.
 * It recognises nothing else, holds no licence (get_info2 reports none) and checks no key.
 * Only the functions that the project calls are here; 004 adds its own beside them.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stddef.h>
#include <ctype.h>
#include <time.h>
#include <regex.h>
#include <netdb.h>

#define ERR_USERNAME 4
#define ERR_SERVER 2
#define ERR_PORT 3
#define ERR_HANDLE 11
#define ERR_RECODOC 12
#define ERR_NWINS 20
#define ERR_DOCNAME 31
#define ERR_IMGLEN 32
#define ERR_ENGINDRY 34
#define ERR_ENGINFULL 36
#define ERR_AMT_REGEXP 38
#define ERR_AMT_PBUF 39
#define ERR_AMT_UNITS 42
#define ERR_OPEN_CMD_FILE 49
#define ERR_MICR 76
#define ERR_RUNMODE 80
#define ERR_PAPER 101
#define ERR_BAD_PAYER 126
#define ERR_DICTIONARY_LEN 140
#define ERR_APEX_MODE 216
#define ERR_IQA_MODE 227
#define ERR_XML_CREATION 251

#define QUEUE_MAX 64
#define HIGH_WM 24
#define LOW_WM 16

/* Native layouts of the managed records in SyvaLor.Results (field order must match); s_recodoc and s_recowin are
   also those of Syrinex.Direct's IxvivikRecodoc and IxvivikRecowin. */
typedef struct { unsigned short origin, start_pixel, num_pixels, start_scan, num_scans, orient; char reference[32]; unsigned short wintype, winflags; } s_recowin;
typedef struct { unsigned imglen; char docname[32]; unsigned short dpi, nrows, ncols, doctype, docalign, imgorient, imgformat, flags, num_wins; s_recowin *win; void *p; const char *img; char fmask[32]; } s_recodoc;
typedef struct { char *batch_id; char *docname; int doctype; unsigned flags; char *img; unsigned imglen; char *issued_name; char *scan_name; int thresh; } s_ppay_params;
typedef struct { char docname[64]; char rexp[64]; char m_ref[64]; char reserved[1024]; unsigned short wintype, doctype; float score; unsigned flags, grade; } s_advres_api;
typedef struct { char docname[64]; char name1[64]; int name1_score; char name2[64]; int name2_score; char street[64]; int street_score;
                 char town[64]; int town_score; char state[64]; int state_score; char zip[64]; int zip_score; char phone[64]; int phone_score;
                 int overall_score; int doctype; unsigned flags; } s_p_payer;
typedef struct { int mode; int inclearing_mode; unsigned flags; } s_ApexCfg;
typedef struct { char engine_type[64]; char version[32]; int apex_mode; int iqa_enabled; } s_engine_info;
typedef struct { int pyv_k_items, ryv_k_items; unsigned flags; } s_license_info;
/* Only the leading scalars of inner_s_aiqadoc_cnfg are read or written; the field records follow them. */
typedef struct { int doctype, flags, iqa_field_mask, iqa_mode, iqa_reco_disabled_mask, reserved; } s_aiqadoc_head;
typedef struct { char begin, length, grade; float score; char prefix_symbol, suffix_symbol; } s_micrfield;
typedef struct { char docname[32]; char micr_line[128]; char parsed_line[128]; s_micrfield aux; char epc; s_micrfield routing, onus_account, onus_check, onus_trans, amount; unsigned flags; float micrlinescore; } s_micrmap;

enum kind { K_ADV, K_AIQA, K_ICR, K_PPAY, K_PAYEE };

typedef struct {
    enum kind kind;
    char name[64];
    char micr[128];
    char ref[128];      /* reference amount (adv/aiqa), window reference (icr), issued name (ppay) */
    char found[128];    /* amount or payee found in the image text */
    int doctype, wintype, width, height, found_conf;
    s_aiqadoc_head iqa;
} doc;

typedef struct {
    char server[128], port[16], user[64];
    int run_mode;
    char *global_params, *dictionary;
    s_ApexCfg apex;
    s_aiqadoc_head iqa;
    doc queue[QUEUE_MAX];
    int head, count, received;
    time_t opened;
} session;

static void copy(char *dst, size_t size, const char *src)
{
    snprintf(dst, size, "%s", src ? src : "");
}

/* Finds text in an image buffer that may hold zero bytes. */
static const char *find_text(const char *img, size_t len, const char *text)
{
    size_t n = text ? strlen(text) : 0;
    if (!img || n == 0 || len < n) return NULL;
    for (size_t i = 0; i + n <= len; i++)
        if (img[i] == text[0] && memcmp(img + i, text, n) == 0) return img + i;
    return NULL;
}

/* Copies the first "$123.45" of the image text (without '$') into out. */
static int find_amount(const char *img, size_t len, char *out, size_t size)
{
    for (size_t i = 0; img && i + 1 < len; i++) {
        if (img[i] != '$' || !isdigit((unsigned char)img[i + 1])) continue;
        size_t j = i + 1, k = 0;
        while (j < len && k + 1 < size && (isdigit((unsigned char)img[j]) || img[j] == '.' || img[j] == ',')) {
            if (img[j] != ',') out[k++] = img[j];
            j++;
        }
        out[k] = 0;
        return 1;
    }
    return 0;
}

/* Width and height from the first IFD of a TIFF (tags 256 and 257); 0 when the image is no TIFF. */
static void tiff_size(const unsigned char *p, size_t len, int *w, int *h)
{
    *w = *h = 0;
    if (!p || len < 8 || !((p[0] == 'I' && p[1] == 'I') || (p[0] == 'M' && p[1] == 'M'))) return;
    int le = p[0] == 'I';
#define U16(o) (le ? (p[o] | p[(o) + 1] << 8) : (p[o] << 8 | p[(o) + 1]))
#define U32(o) (le ? ((unsigned)U16(o) | (unsigned)U16((o) + 2) << 16) : ((unsigned)U16(o) << 16 | (unsigned)U16((o) + 2)))
    if (U16(2) != 42) return;
    size_t ifd = U32(4);
    if (ifd + 2 > len) return;
    int n = U16(ifd);
    for (int i = 0; i < n && ifd + 2 + 12 * (size_t)i + 12 <= len; i++) {
        size_t e = ifd + 2 + 12 * (size_t)i;
        int tag = U16(e), type = U16(e + 2);
        int val = type == 3 ? U16(e + 8) : (int)U32(e + 8);
        if (tag == 256) *w = val;
        if (tag == 257) *h = val;
    }
#undef U16
#undef U32
}

static session *S(void *cfd) { return (session *)cfd; }

static int enqueue(session *s, enum kind k, const char *name, const char *micr, const char *ref, int doctype, doc **out)
{
    if (!s) return ERR_HANDLE;
    if (!name || !*name) return ERR_DOCNAME;
    if (s->count >= QUEUE_MAX) return ERR_ENGINFULL;
    doc *d = &s->queue[(s->head + s->count) % QUEUE_MAX];
    memset(d, 0, sizeof *d);
    d->kind = k;
    copy(d->name, sizeof d->name, name);
    copy(d->micr, sizeof d->micr, micr);
    copy(d->ref, sizeof d->ref, ref);
    d->doctype = doctype;
    d->iqa = s->iqa;
    s->count++;
    *out = d;
    return 0;
}

int orbocar_open(void **pcfd, const char *server, const char *port, const char *user, const char *pass, const char *version)
{
    struct addrinfo *ai = NULL;
    char *end;
    long p = port ? strtol(port, &end, 10) : 0;
    *pcfd = NULL;
    if (!user || !*user) return ERR_USERNAME;
    if (!port || *end || p < 1 || p > 65535) return ERR_PORT;
    if (!server || !*server || getaddrinfo(server, NULL, NULL, &ai) != 0) return ERR_SERVER;
    freeaddrinfo(ai);
    session *s = calloc(1, sizeof *s);
    copy(s->server, sizeof s->server, server);
    copy(s->port, sizeof s->port, port);
    copy(s->user, sizeof s->user, user);
    s->opened = time(NULL);
    *pcfd = s;
    return 0;
}

int orbocar_close(void *cfd)
{
    session *s = S(cfd);
    if (!s) return ERR_HANDLE;
    free(s->global_params);
    free(s->dictionary);
    free(s);
    return 0;
}

void orbocar_perror(int rc, char *s, int size)
{
    static const struct { int rc; const char *text; } texts[] = {
        {0, "no error"}, {ERR_SERVER, "unknown server"}, {ERR_PORT, "bad port"}, {ERR_USERNAME, "missing user name"},
        {ERR_HANDLE, "no open session"}, {ERR_RECODOC, "bad recognition document"}, {ERR_NWINS, "no recognition windows"},
        {ERR_DOCNAME, "missing document name"}, {ERR_IMGLEN, "empty image"}, {ERR_ENGINDRY, "no result pending"},
        {ERR_ENGINFULL, "engine queue full"}, {ERR_AMT_REGEXP, "bad amount expression"}, {ERR_AMT_PBUF, "no amount buffer"},
        {ERR_AMT_UNITS, "bad amount units"}, {ERR_OPEN_CMD_FILE, "cannot read reference file"}, {ERR_MICR, "bad MICR line"},
        {ERR_RUNMODE, "bad run mode"}, {ERR_PAPER, "no paper for this MICR"}, {ERR_BAD_PAYER, "no payer data in result"},
        {ERR_DICTIONARY_LEN, "empty dictionary"}, {ERR_APEX_MODE, "bad Apex mode"}, {ERR_IQA_MODE, "bad IQA mode"},
        {ERR_XML_CREATION, "result XML creation failed"}};
    if (!s || size <= 0) return;
    for (size_t i = 0; i < sizeof texts / sizeof texts[0]; i++)
        if (texts[i].rc == rc) { snprintf(s, size, "orbocar error %d: %s", rc, texts[i].text); return; }
    snprintf(s, size, "orbocar error %d", rc);
}

int orbocar_set_run_mode(void *cfd, int mode)
{
    if (!cfd) return ERR_HANDLE;
    if (mode < 0) return ERR_RUNMODE;
    S(cfd)->run_mode = mode;
    return 0;
}

int orbocar_set_session_global_params(void *cfd, const char *xml)
{
    session *s = S(cfd);
    if (!s) return ERR_HANDLE;
    while (xml && isspace((unsigned char)*xml)) xml++;
    if (!xml || (*xml != '<' && *xml != '{')) return ERR_XML_CREATION;
    free(s->global_params);
    s->global_params = strdup(xml);
    return 0;
}

int orbocar_get_watermark(void *cfd, int *wm)
{
    if (!cfd) return ERR_HANDLE;
    *wm = S(cfd)->count;
    return 0;
}

/* dpm: results received per minute since the session opened. */
int orbocar_get_dpm(void *cfd, int *dpm, int *high, int *low)
{
    session *s = S(cfd);
    if (!s) return ERR_HANDLE;
    double minutes = difftime(time(NULL), s->opened) / 60.0;
    *dpm = minutes > 0 ? (int)(s->received / minutes) : s->received;
    *high = HIGH_WM;
    *low = LOW_WM;
    return 0;
}

static void fill_found(doc *d, const char *img, size_t len)
{
    if (!find_amount(img, len, d->found, sizeof d->found)) d->found[0] = 0;
    tiff_size((const unsigned char *)img, len, &d->width, &d->height);
}

int orbocar_adv_send_with_micr(void *cfd, const char *docname, const char *img, int len, const char *micr, const char *scanname,
                               const char *ref, int sign, const char *sorter, const char *bank, int apptype, int *thresh,
                               int threshsize, const char *batchid, const char *transid)
{
    doc *d;
    if (!img || len <= 0) return ERR_IMGLEN;
    int rc = enqueue(S(cfd), K_ADV, docname, micr, ref, 0, &d);
    if (rc == 0) fill_found(d, img, (size_t)len);
    return rc;
}

int orbocar_aiqa_send_with_micr(void *cfd, const char *docname, const char *img, int len, const char *micr, const char *scanname,
                                const char *ref, int sign, const char *sorter, const char *bank, int apptype, int *thresh,
                                int threshsize, const char *batchid, const char *transid, s_aiqadoc_head *aiqadoc)
{
    doc *d;
    if (!img || len <= 0) return ERR_IMGLEN;
    int rc = enqueue(S(cfd), K_AIQA, docname, micr, ref, aiqadoc ? aiqadoc->doctype : 0, &d);
    if (rc == 0) {
        fill_found(d, img, (size_t)len);
        if (aiqadoc) d->iqa = *aiqadoc;
    }
    return rc;
}

int orbocar_icr_send(void *cfd, s_recodoc *r)
{
    doc *d;
    if (!r) return ERR_RECODOC;
    if (r->num_wins == 0 || !r->win) return ERR_NWINS;
    int rc = enqueue(S(cfd), K_ICR, r->docname, "", r->win[0].reference, r->doctype, &d);
    if (rc == 0) d->wintype = r->win[0].wintype;
    return rc;
}

int orbocar_set_recodoc(void *cfd, s_recodoc *r, int mode)
{
    if (!cfd) return ERR_HANDLE;
    return r && r->num_wins > 0 && r->win ? 0 : ERR_RECODOC;
}

int orbocar_configure(void *cfd, s_recodoc *r)
{
    return orbocar_set_recodoc(cfd, r, 0);
}

int orbocar_ppay_send(void *cfd, s_ppay_params *p)
{
    doc *d;
    if (!p) return ERR_RECODOC;
    int rc = enqueue(S(cfd), K_PPAY, p->docname, "", p->issued_name, p->doctype, &d);
    if (rc == 0 && p->img && find_text(p->img, strlen(p->img), p->issued_name)) {
        copy(d->found, sizeof d->found, p->issued_name);
        d->found_conf = 100;
    }
    return rc;
}

int orbocar_set_dictionary(void *cfd, const char *dict, unsigned long long size, int type, long long flags)
{
    session *s = S(cfd);
    if (!s) return ERR_HANDLE;
    if (!dict || !*dict || size == 0) return ERR_DICTIONARY_LEN;
    free(s->dictionary);
    s->dictionary = strdup(dict);
    return 0;
}

/* Looks for each line of the session's dictionary in the image text. */
int orbocar_payee_match_send(void *cfd, const char *docname, const char *img, unsigned long long len, const char *scanname,
                             const char *dict, unsigned long long dictsize, int type, long long flags)
{
    session *s = S(cfd);
    doc *d;
    if (!img || len == 0) return ERR_IMGLEN;
    int rc = enqueue(s, K_PAYEE, docname, "", "", 0, &d);
    if (rc != 0 || !s->dictionary) return rc;
    char *copyd = strdup(s->dictionary), *save = NULL;
    for (char *line = strtok_r(copyd, "\n", &save); line; line = strtok_r(NULL, "\n", &save))
        if (*line && find_text(img, (size_t)len, line)) { copy(d->found, sizeof d->found, line); d->found_conf = 100; break; }
    free(copyd);
    return 0;
}

int orbocar_get_apex_configuration(void *cfd, s_ApexCfg *cfg)
{
    if (!cfd) return ERR_HANDLE;
    *cfg = S(cfd)->apex;
    return 0;
}

int orbocar_set_apex_configuration(void *cfd, s_ApexCfg *cfg)
{
    if (!cfd) return ERR_HANDLE;
    if (!cfg || cfg->mode < 0 || cfg->mode > 8) return ERR_APEX_MODE;
    S(cfd)->apex = *cfg;
    return 0;
}

int orbocar_get_aiqa_configuration(void *cfd, s_aiqadoc_head *cfg)
{
    if (!cfd) return ERR_HANDLE;
    *cfg = S(cfd)->iqa;
    return 0;
}

int orbocar_set_aiqa_configuration(void *cfd, s_aiqadoc_head *cfg, int mode)
{
    if (!cfd) return ERR_HANDLE;
    if (!cfg || cfg->iqa_mode < 0 || cfg->iqa_mode > 3) return ERR_IQA_MODE;
    S(cfd)->iqa = *cfg;
    return 0;
}

int orbocar_set_aiqadoc_by_parameters(void *cfd, s_aiqadoc_head *cfg, const void *filter, int iqa_mode, int detect_mode,
                                      int perf_mode, int fields_mask, int reco_disabled_mask, unsigned flags)
{
    session *s = S(cfd);
    if (!s) return ERR_HANDLE;
    if (iqa_mode < 0 || iqa_mode > 3) return ERR_IQA_MODE;
    cfg->iqa_mode = iqa_mode;
    cfg->iqa_field_mask = fields_mask;
    cfg->iqa_reco_disabled_mask = reco_disabled_mask;
    s->iqa = *cfg;
    return 0;
}

int orbocar_get_info2(void *cfd, s_engine_info *eng, s_license_info *lic)
{
    session *s = S(cfd);
    if (!s) return ERR_HANDLE;
    memset(eng, 0, sizeof *eng);
    memset(lic, 0, sizeof *lic);
    copy(eng->engine_type, sizeof eng->engine_type, "orbocapi stand-in");
    copy(eng->version, sizeof eng->version, "stand-in");
    eng->apex_mode = s->apex.mode;
    eng->iqa_enabled = s->iqa.iqa_mode != 0;
    return 0;
}

/* Splits a MICR line "T<routing>T <account>U <serial>" (T transit, U on-us symbols). */
static int parse_micr(const char *micr, char *routing, char *account, char *serial)
{
    const char *t1 = micr ? strchr(micr, 'T') : NULL, *t2 = t1 ? strchr(t1 + 1, 'T') : NULL;
    *routing = *account = *serial = 0;
    if (!t2 || t2 - t1 - 1 != 9) return ERR_MICR;
    memcpy(routing, t1 + 1, 9);
    routing[9] = 0;
    const char *p = t2 + 1, *u = strchr(p, 'U');
    size_t k = 0;
    for (; *p && p != u && k < 31; p++) if (isdigit((unsigned char)*p)) account[k++] = *p;
    account[k] = 0;
    k = 0;
    for (p = u ? u + 1 : p; *p && k < 31; p++) if (isdigit((unsigned char)*p)) serial[k++] = *p;
    serial[k] = 0;
    return 0;
}

int orbocar_get_paper_by_micr(void *cfd, const char *micr, char *buf, int size)
{
    char routing[16], account[32], serial[32];
    if (!cfd) return ERR_HANDLE;
    if (parse_micr(micr, routing, account, serial)) return ERR_PAPER;
    snprintf(buf, size, "Routing=%s;Account=%s;Serial=%s", routing, account, serial);
    return 0;
}

/* Compares the MICR fields of the recognised MICR result with the magnetic line; micrcode gets the fields that differ. */
int orbocar_adv_micr(s_advres_api *advres, int n, int *micrcode, const char *magnetic, unsigned micrmode, s_micrmap *map)
{
    char r1[16], a1[32], s1[32], r2[16], a2[32], s2[32];
    const char *optical = NULL;
    for (int i = 0; i < n; i++) if (advres[i].wintype == 4) optical = advres[i].rexp;
    if (parse_micr(magnetic, r1, a1, s1)) return ERR_MICR;
    memset(map, 0, sizeof *map);
    copy(map->docname, sizeof map->docname, n > 0 ? advres[0].docname : "");
    copy(map->micr_line, sizeof map->micr_line, magnetic);
    *micrcode = 0;
    if (!optical || parse_micr(optical, r2, a2, s2)) *micrcode = 1 << 12;
    else {
        if (strcmp(r1, r2)) *micrcode |= 1 << 2;
        if (strcmp(a1, a2)) *micrcode |= 1 << 3;
        if (strcmp(s1, s2)) *micrcode |= 1 << 4;
    }
    map->micrlinescore = *micrcode ? 0 : 100;
    return 0;
}

/* Parses "Payer=Nm1=JOHN SMITH[87]|St=1 MAIN ST[80]|Score=85|Win=..." from the result's reserved text. */
int orbocar_adv_to_payer(s_advres_api *adv, s_p_payer *p)
{
    static const struct { const char *key; size_t text, score; } keys[] = {
        {"Nm1", offsetof(s_p_payer, name1), offsetof(s_p_payer, name1_score)}, {"Nm2", offsetof(s_p_payer, name2), offsetof(s_p_payer, name2_score)},
        {"St", offsetof(s_p_payer, street), offsetof(s_p_payer, street_score)}, {"Twn", offsetof(s_p_payer, town), offsetof(s_p_payer, town_score)},
        {"State", offsetof(s_p_payer, state), offsetof(s_p_payer, state_score)}, {"Zip", offsetof(s_p_payer, zip), offsetof(s_p_payer, zip_score)},
        {"Ph", offsetof(s_p_payer, phone), offsetof(s_p_payer, phone_score)}};
    const char *start = strstr(adv->reserved, "Payer=");
    if (!start) return ERR_BAD_PAYER;
    memset(p, 0, sizeof *p);
    const char *win = strstr(start, "Win=");
    if (win) copy(p->docname, sizeof p->docname, adv->docname);
    char text[1024];
    snprintf(text, sizeof text, "%.*s", (int)((win ? win : start + strlen(start)) - start - 6), start + 6);
    char *save = NULL;
    for (char *item = strtok_r(text, "|", &save); item; item = strtok_r(NULL, "|", &save)) {
        char *eq = strchr(item, '=');
        if (!eq) continue;
        *eq = 0;
        char *value = eq + 1, *br = strchr(value, '[');
        int score = br ? atoi(br + 1) : 0;
        if (br) *br = 0;
        if (!strcmp(item, "Score")) p->overall_score = atoi(value);
        else if (!strcmp(item, "Dt")) p->doctype = atoi(value);
        else if (!strcmp(item, "Flags")) p->flags = (unsigned)strtoul(value, NULL, 10);
        for (size_t i = 0; i < sizeof keys / sizeof keys[0]; i++)
            if (!strcmp(item, keys[i].key)) {
                copy((char *)p + keys[i].text, 64, value);
                *(int *)((char *)p + keys[i].score) = score;
            }
    }
    return 0;
}

/* Writes every match of the expression in refBuffer, one per line. */
int orbocar_verify_amount(const char *expr, const char *text, char *buf, int size, int units, int *nmatch)
{
    regex_t re;
    regmatch_t m;
    *nmatch = 0;
    if (!buf || size <= 0) return ERR_AMT_PBUF;
    if (units <= 0) return ERR_AMT_UNITS;
    if (!expr || regcomp(&re, expr, REG_EXTENDED)) return ERR_AMT_REGEXP;
    buf[0] = 0;
    for (const char *p = text ? text : ""; *p && regexec(&re, p, 1, &m, p == text ? 0 : REG_NOTBOL) == 0; p += m.rm_eo > 0 ? m.rm_eo : 1) {
        size_t used = strlen(buf);
        snprintf(buf + used, size - used, "%s%.*s", *nmatch ? "\n" : "", (int)(m.rm_eo - m.rm_so), p + m.rm_so);
        ++*nmatch;
    }
    regfree(&re);
    return 0;
}

/* Turns each amount in the expression ("12.50 or 128.50") into whole units (units per currency unit, e.g. 100). */
int orbocar_icr_amount(const char *expr, char *buf, int size, int units, int *namounts)
{
    *namounts = 0;
    if (!buf || size <= 0) return ERR_AMT_PBUF;
    if (units <= 0) return ERR_AMT_UNITS;
    if (!expr) return ERR_AMT_REGEXP;
    buf[0] = 0;
    for (const char *p = expr; *p;) {
        if (!isdigit((unsigned char)*p)) { p++; continue; }
        char *end;
        double v = strtod(p, &end);
        size_t used = strlen(buf);
        snprintf(buf + used, size - used, "%s%lld", *namounts ? "\n" : "", (long long)(v * units + 0.5));
        ++*namounts;
        p = end;
    }
    return *namounts ? 0 : ERR_AMT_REGEXP;
}

/* Checks the reference file: one "filename, authentication indicator" entry a line. */
int orbocar_update_refDB(const char *filename)
{
    char line[512], name[256];
    int indicator, n = 0;
    FILE *f = filename ? fopen(filename, "r") : NULL;
    if (!f) return ERR_OPEN_CMD_FILE;
    while (fgets(line, sizeof line, f)) {
        if (line[strspn(line, " \t\r\n")] == 0) continue;
        if (sscanf(line, " %255[^,], %d", name, &indicator) != 2) { fclose(f); return ERR_OPEN_CMD_FILE; }
        n++;
    }
    fclose(f);
    return n > 0 ? 0 : ERR_OPEN_CMD_FILE;
}

#define OUT(...) (used += snprintf(buf + used, used < size ? size - used : 0, __VA_ARGS__))

/* Size limits of a cheque at 200 dpi: 5.5-9 in wide and 2.5-4.25 in high. */
#define MIN_W 1100
#define MIN_H 500
#define MAX_W 1800
#define MAX_H 850

static int size_ok(const doc *d)
{
    return d->width >= MIN_W && d->height >= MIN_H && d->width <= MAX_W && d->height <= MAX_H;
}

static size_t field_xml(char *buf, size_t size, size_t used, const char *name, int wt, const char *rexp, int score, const doc *d, int iqa)
{
    OUT("<Field wintype=\"%s\" wt=\"%d\">", name, wt);
    if (iqa) {
        /* Size detectors from the TIFF header. */
        int known = d->width > 0 && d->height > 0;
        int minok = d->width >= MIN_W && d->height >= MIN_H, maxok = d->width <= MAX_W && d->height <= MAX_H;
        int s1 = known && minok ? 100 : 0, s2 = known && maxok ? 100 : 0;
        int st1 = !known ? 0x10 : minok ? 0x4 : 0x8, st2 = !known ? 0x10 : maxok ? 0x4 : 0x8;
        OUT("<IQA_Results IQNAD=\"2\" IQA_score=\"%d\" field_type=\"%x\" IQACoord=\"Lft=0, Top=0, Rht=%d, Bot=%d\" IQKD=\"\" IQFFlags=\"%d\" perf_mode=\"0\">"
            "<Detectors><Detector DetF=\"0\" MRN=\"0\" IQMD=\"\" MIR=\"%d\" Score=\"%d\" Status=\"%d\" Type=\"16\" Dcnfg=\"\"/>"
            "<Detector DetF=\"0\" MRN=\"0\" IQMD=\"\" MIR=\"%d\" Score=\"%d\" Status=\"%d\" Type=\"32\" Dcnfg=\"\"/></Detectors></IQA_Results>",
            s1 < s2 ? s1 : s2, d->iqa.iqa_field_mask & 0x80 ? 0x80 : 1, d->width, d->height, 2 | (!known ? 0x10 : (st1 | st2) & 0x8 ? 0x8 : 0x4),
            d->width, s1, st1, d->height, s2, st2);
    }
    OUT("<Reco_Results fname=\"%s\" rexp=\"%s\" Car_score=\"%d\" grade=\"0\" flags=\"0\" ref=\"%s\" sCoordinates=\"Lft=0, Top=0, Rht=%d, Bot=%d\"/></Field>",
        name, rexp, score, d->ref, d->width, d->height);
    return used;
}

/* Copies text with the XML special characters escaped, as far as it fits. */
static void xml_escape(char *dst, size_t size, const char *src)
{
    size_t k = 0;
    for (; *src; src++) {
        const char *e = *src == '&' ? "&amp;" : *src == '<' ? "&lt;" : *src == '>' ? "&gt;" : *src == '"' ? "&quot;" : NULL;
        size_t n = e ? strlen(e) : 1;
        if (k + n >= size) break;
        memcpy(dst + k, e ? e : src, n);
        k += n;
    }
    dst[k] = 0;
}

static int build_xml(const doc *raw, const char *function, char *buf, size_t size)
{
    size_t used = 0;
    doc x = *raw, *d = &x;
    xml_escape(x.name, sizeof x.name, raw->name);
    xml_escape(x.micr, sizeof x.micr, raw->micr);
    xml_escape(x.ref, sizeof x.ref, raw->ref);
    xml_escape(x.found, sizeof x.found, raw->found);
    const char *amount = d->ref[0] && d->kind != K_ICR ? d->ref : d->found;
    if (!strcmp(function, "orbocar_adv_recv")) {
        OUT("<Image docname=\"%s\" name=\"%s\" rc=\"0\" doctype=\"%d\" wintype=\"%s\" fname=\"%s\" rexp=\"%s\" score=\"%d\" grade=\"0\" sCoordinates=\"Lft=0, Top=0, Rht=0, Bot=0\"/>",
            d->name, d->name, d->doctype, d->wintype == 13 ? "SERIAL" : d->wintype == 0 ? "CAR" : "ALNUM", d->ref, d->ref, d->ref[0] ? 100 : 0);
    } else if (d->kind == K_PPAY || d->kind == K_PAYEE) {
        OUT("<Image name=\"%s\" docname=\"%s\" rc=\"0\" doctype=\"%d\" format=\"2\" dpi=\"200\"><Configuration reco_fields_number=\"0\"/>"
            "<PNV_DATA Payee_res=\"%s\" accept=\"%d\" Reference=\"%s\" match_threshold=\"100\" fraud_threshold=\"0\" match_confidence=\"%d\" "
            "fraud_confidence=\"%d\" lockscore=\"0\" engnmask=\"0\" flags=\"0\" payee_score=\"%d\" grade=\"0\" sCoordinates=\"Lft=0, Top=0, Rht=0, Bot=0\"/></Image>",
            d->name, d->name, d->doctype, d->found, d->found_conf >= 100, d->ref, d->found_conf, 100 - d->found_conf, d->found_conf);
    } else {
        int iqa = d->kind == K_AIQA && d->iqa.iqa_mode != 0;
        if (iqa)
            OUT("<Image name=\"%s\" docname=\"%s\" rc=\"0\" dpi=\"200\" format=\"2\" doctype=\"%d\" IQA_total_score=\"%d\"><Configuration reco_fields_number=\"3\" "
                "IQA_fields_number=\"1\" IQA_cnfg_flags=\"%d\" IQA_field_mask=\"%d\" IQA_mode=\"%d\" IQA_reco_disabled_mode=\"%d\" IQA_result_flags=\"%d\"/>",
                d->name, d->name, d->doctype, d->width > 0 ? 100 : 0, d->iqa.flags, d->iqa.iqa_field_mask, d->iqa.iqa_mode, d->iqa.iqa_reco_disabled_mask,
                8 | (d->width <= 0 ? 0x40 : size_ok(d) ? 0x10 : 0x20));
        else
            OUT("<Image name=\"%s\" docname=\"%s\" rc=\"0\" dpi=\"200\" format=\"2\" doctype=\"%d\"><Configuration reco_fields_number=\"3\"/>", d->name, d->name, d->doctype);
        used = field_xml(buf, size, used, "FULL", 18, "", 0, d, iqa);
        used = field_xml(buf, size, used, "MICR", 4, d->micr, d->micr[0] ? 100 : 0, d, 0);
        used = field_xml(buf, size, used, "CAR", 0, amount, amount[0] ? 100 : 0, d, 0);
        OUT("</Image>");
    }
    return used < size ? 0 : ERR_XML_CREATION;
}

int orbocar_xml_multi_recv(void *cfd, int mode, char *xml, int xmlsize, char *docname, int docsize, const char *function)
{
    session *s = S(cfd);
    if (!s) return ERR_HANDLE;
    if (s->count == 0) return ERR_ENGINDRY;
    doc *d = &s->queue[s->head];
    int rc = build_xml(d, function ? function : "", xml, (size_t)xmlsize);
    if (rc) return rc;
    snprintf(docname, docsize, "%s", d->name);
    s->head = (s->head + 1) % QUEUE_MAX;
    s->count--;
    s->received++;
    return 0;
}

/* 004 (Syrinex.Direct IxvivikSession): documents sent with their MICR are answered, oldest first, as advres
   records: "car" with the reference amount sent or else the first "$amount" of the image text, then the
   routing, account and serial numbers read from the MICR line sent. */
typedef struct { char docName[32]; char regExp[1024]; char reference[64]; char cbuf[2048]; char cmap[2048]; char win[16];
                 unsigned flags, engnmask, grade, ptime; float score;
                 unsigned short doctype, imgformat, imgorient, dpi, bpp, imgalign, imgquality, lockscore, wintype, winorient;
                 char reserved[874]; } s_ixadvres;
typedef struct { char reserved[32]; } s_ixfield;

int orbocar_get_run_mode(void *cfd, int *mode)
{
    if (!cfd) return ERR_HANDLE;
    *mode = S(cfd)->run_mode;
    return 0;
}

int orbocar_icr_send_with_micr(void *cfd, const char *docname, const char *img, unsigned imglen, const char *micr,
                               const char *scanname, const char *ref)
{
    doc *d;
    if (!img || imglen == 0) return ERR_IMGLEN;
    int rc = enqueue(S(cfd), K_ADV, docname, micr, ref, 0, &d);
    if (rc == 0) fill_found(d, img, imglen);
    return rc;
}

static void ix_field(s_ixadvres *r, s_ixfield *f, const doc *d, const char *name, const char *value)
{
    memset(r, 0, sizeof *r);
    copy(r->docName, sizeof r->docName, d->name);
    copy(r->regExp, sizeof r->regExp, value);
    copy(r->reference, sizeof r->reference, d->ref);
    copy(r->reserved, sizeof r->reserved, name);
    copy(f->reserved, sizeof f->reserved, name);
    r->score = value[0] ? 100 : 0;
    r->doctype = (unsigned short)d->doctype;
}

/* Returns 0 with *num 0 when nothing is pending. */
int orbocar_adv_multi_recv(void *cfd, s_ixadvres *res, s_ixfield *names, int bufsize, int *num, int mode, int pack)
{
    session *s = S(cfd);
    char routing[16], account[32], serial[32];
    if (!s) return ERR_HANDLE;
    *num = 0;
    if (s->count == 0) return 0;
    doc *d = &s->queue[s->head];
    const char *fields[4][2] = { { "car", d->ref[0] ? d->ref : d->found }, { "RoutingNumber", routing }, { "Account", account }, { "Serial", serial } };
    int n = parse_micr(d->micr, routing, account, serial) == 0 ? 4 : 1;
    for (int i = 0; i < n && i < bufsize; i++) ix_field(&res[i], &names[i], d, fields[i][0], fields[i][1]);
    *num = n < bufsize ? n : bufsize;
    s->head = (s->head + 1) % QUEUE_MAX;
    s->count--;
    s->received++;
    return 0;
}
