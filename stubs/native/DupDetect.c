/* Stand-in for DupDetect.dll, the client of the enterprise duplicate-detection server (not to be had).
   Only the calls VectorDuplicateDetector makes. A context checks the server name and port, then keeps the
   items sent to it: an item whose matching fields equal those of an earlier kept item is reported as its
   duplicate. Each item sent queues one result for GetDupDetResults. Codes are those of VectorStatusCodes. */
#include <stdlib.h>
#include <string.h>
#include <netdb.h>

#define OK 0
#define INVALID_CONTEXT -1
#define INVALID_SERVER_NAME -2
#define INVALID_PORT_SPEC -3
#define UNABLE_TO_CONNECT -4
#define NOT_CONNECTED -7
#define INVALID_WORK_DATE_FMT -12
#define INVALID_INSERT_PARM -48
#define NO_DATA_AVAILABLE -45
#define KEYS 9

typedef struct Item {
    char *key[KEYS];              /* field1..field7, fieldalt1, isn */
    char date[9], seq[16], alt[50];
    int review;
    struct Item *next;
} Item;

typedef struct Result {
    int duplicate, review;
    char dupDate[9], dupSeq[16], dupAlt[50], date[9], seq[16], alt[50];
    struct Result *next;
} Result;

typedef struct { int connected; Item *items; Result *head, *tail; } Context;

static void copy(char *to, const char *from, size_t size)
{
    strncpy(to, from ? from : "", size - 1);
    to[size - 1] = 0;
}

static int same(const Item *a, const Item *b, int skipIsn)
{
    for (int i = 0; i < KEYS - (skipIsn ? 1 : 0); i++)
        if (strcmp(a->key[i], b->key[i]) != 0) return 0;
    return 1;
}

static void freeItem(Item *it)
{
    for (int i = 0; i < KEYS; i++) free(it->key[i]);
    free(it);
}

void *CreateDupDetectContext(void) { return calloc(1, sizeof(Context)); }

int InitializeDupDetect(Context *c, const char *server, int port)
{
    struct addrinfo *ai;
    if (!c) return INVALID_CONTEXT;
    if (!server || !*server) return INVALID_SERVER_NAME;
    if (port <= 0 || port > 65535) return INVALID_PORT_SPEC;
    if (getaddrinfo(server, NULL, NULL, &ai) != 0) return UNABLE_TO_CONNECT;
    freeaddrinfo(ai);
    c->connected = 1;
    return OK;
}

int SendItemImmediateDupTest(Context *c, const char *f1, const char *f2, const char *f3, const char *f4,
    const char *f5, const char *f6, const char *f7, const char *date, const char *isn, const char *alt1,
    const char *alt2, const char *siteId, int insert, int ignore, int skipIsn, int review, int pocket,
    const char *bank, unsigned itemType, unsigned itemSource, unsigned workSource, unsigned doNotOverWrite,
    const char *institution)
{
    const char *keys[KEYS] = { f1, f2, f3, f4, f5, f6, f7, alt1, isn };
    Item *it, **p, *found = NULL;
    Result *r;
    if (!c) return INVALID_CONTEXT;
    if (!c->connected) return NOT_CONNECTED;
    if (!date || strlen(date) != 8 || strspn(date, "0123456789") != 8) return INVALID_WORK_DATE_FMT;
    if (insert < 0 || insert > 2) return INVALID_INSERT_PARM;
    it = calloc(1, sizeof(Item));
    for (int i = 0; i < KEYS; i++) it->key[i] = strdup(keys[i] ? keys[i] : "");
    copy(it->date, date, sizeof it->date);
    copy(it->seq, isn, sizeof it->seq);
    copy(it->alt, alt2, sizeof it->alt);
    it->review = review;
    for (p = &c->items; *p && !found; ) {
        if (!ignore && same(*p, it, skipIsn)) found = *p; else p = &(*p)->next;
    }
    r = calloc(1, sizeof(Result));
    r->duplicate = found != NULL;
    copy(r->date, it->date, sizeof r->date);
    copy(r->seq, it->seq, sizeof r->seq);
    copy(r->alt, it->alt, sizeof r->alt);
    if (found) {
        r->review = found->review;
        copy(r->dupDate, found->date, sizeof r->dupDate);
        copy(r->dupSeq, found->seq, sizeof r->dupSeq);
        copy(r->dupAlt, found->alt, sizeof r->dupAlt);
    }
    if (c->tail) c->tail->next = r; else c->head = r;
    c->tail = r;
    if (insert == 2 && found) { *p = found->next; freeItem(found); }
    if (insert == 1 && (!found || !doNotOverWrite)) {
        if (found) { *p = found->next; freeItem(found); }
        it->next = c->items;
        c->items = it;
    } else freeItem(it);
    return OK;
}

int GetDupDetResults(Context *c, int *duplicate, int *dbStatus, char *epc, int *review, char *origDate,
    char *origSequence, char *submittedDate, char *submittedSequence, char *duplicateAlt, char *operatorId,
    int *jobRejected, char *alt)
{
    Result *r;
    *duplicate = *dbStatus = *review = *jobRejected = 0;
    if (!c) return INVALID_CONTEXT;
    if (!c->connected) return NOT_CONNECTED;
    if (!(r = c->head)) return NO_DATA_AVAILABLE;
    if (!(c->head = r->next)) c->tail = NULL;
    *duplicate = r->duplicate;
    *review = r->review;
    epc[0] = operatorId[0] = 0;
    strcpy(origDate, r->dupDate);
    strcpy(origSequence, r->dupSeq);
    strcpy(duplicateAlt, r->dupAlt);
    strcpy(submittedDate, r->date);
    strcpy(submittedSequence, r->seq);
    strcpy(alt, r->alt);
    free(r);
    return OK;
}

int DestroyDupDetectContext(Context *c)
{
    if (!c) return INVALID_CONTEXT;
    while (c->items) { Item *n = c->items->next; freeItem(c->items); c->items = n; }
    while (c->head) { Result *n = c->head->next; free(c->head); c->head = n; }
    free(c);
    return OK;
}
