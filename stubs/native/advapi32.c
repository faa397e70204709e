/* Stand-in for the advapi32 calls of Syrinex.Install (Windows logon and the local security policy are not here).
 * LogonUser(A) signs in no one new: it accepts only the account this process already runs as (already signed in
 * here, so nothing is gained), giving its uid as the token; any other account fails with ERROR_LOGON_FAILURE.
 * LookupAccountName maps a local account of this machine ("name" or "DOMAIN\name") to the SID S-1-5-21-<uid>.
 * LsaOpenPolicy/LsaAddAccountRights keep the rights granted to a SID as "S-1-5-21-<uid><TAB>right" lines in the
 * file that LSA_POLICY_FILE names (default /tmp/lsa-policy). Strings are UTF-8, LSA strings UTF-16. */
#include <errno.h>
#include <pwd.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

typedef struct { uint16_t Length, MaximumLength; uint16_t *Buffer; } LSA_UNICODE_STRING;

int LogonUser(const char *user, const char *domain, const char *password, int type, int provider, int *token)
{
    struct passwd *self = getpwuid(geteuid());
    *token = 0;
    if (!user || !self || strcmp(user, self->pw_name)) { errno = 1326; return 0; } /* ERROR_LOGON_FAILURE */
    *token = (int)self->pw_uid; /* Mono's WindowsIdentity takes a uid as its token */
    return 1;
}

int LogonUserA(const char *user, const char *domain, const char *password, int type, int provider, int *token)
{
    return LogonUser(user, domain, password, type, provider, token);
}

int DuplicateToken(void *token, int level, void **duplicate) { *duplicate = token; return 1; }

int RevertToSelf(void) { return 1; }

int LookupAccountName(const char *system, const char *account, uint8_t *sid, int *sidLength, char *domain,
                      int *domainLength, int *use)
{
    const char *slash = account ? strrchr(account, '\\') : NULL;
    struct passwd *pw = account ? getpwnam(slash ? slash + 1 : account) : NULL;
    char host[256] = "";
    if (!pw) { errno = 1332; return 0; } /* ERROR_NONE_MAPPED */
    gethostname(host, sizeof host - 1);
    int hostLength = (int)strlen(host) + 1;
    if (!sid || *sidLength < 16 || !domain || *domainLength < hostLength) {
        *sidLength = 16;
        *domainLength = hostLength;
        errno = 122; /* ERROR_INSUFFICIENT_BUFFER */
        return 0;
    }
    uint8_t value[16] = { 1, 2, 0, 0, 0, 0, 0, 5 };
    uint32_t sub[2] = { 21, (uint32_t)pw->pw_uid };
    memcpy(value + 8, sub, 8);
    memcpy(sid, value, 16);
    strcpy(domain, host);
    *sidLength = 16;
    *domainLength = hostLength - 1;
    *use = 1; /* SidTypeUser */
    return 1;
}

uint32_t LsaOpenPolicy(LSA_UNICODE_STRING *system, void *attributes, int access, void **policy)
{
    const char *path = getenv("LSA_POLICY_FILE");
    *policy = strdup(path && *path ? path : "/tmp/lsa-policy");
    return 0;
}

uint32_t LsaAddAccountRights(void *policy, const uint8_t *sid, const LSA_UNICODE_STRING *rights, int count)
{
    uint32_t sub[2];
    if (!policy || !sid || sid[1] != 2) return 0xC000000D; /* STATUS_INVALID_PARAMETER */
    memcpy(sub, sid + 8, 8);
    FILE *f = fopen((const char *)policy, "a");
    if (!f) return 0xC0000022; /* STATUS_ACCESS_DENIED */
    for (int i = 0; i < count; i++) {
        fprintf(f, "S-1-5-%u-%u\t", sub[0], sub[1]);
        for (int c = 0; c < rights[i].Length / 2; c++) fputc(rights[i].Buffer[c] & 0x7f, f);
        fputc('\n', f);
    }
    fclose(f);
    return 0;
}

int LsaNtStatusToWinError(uint32_t status)
{
    switch (status) {
    case 0: return 0;
    case 0xC0000022: return 5;  /* ERROR_ACCESS_DENIED */
    case 0xC000000D: return 87; /* ERROR_INVALID_PARAMETER */
    default: return 317;        /* ERROR_MR_MID_NOT_FOUND */
    }
}

int LsaClose(void *policy) { free(policy); return 0; }

void FreeSid(void *sid) { }
