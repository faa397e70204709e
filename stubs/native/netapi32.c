/* Stand-in for netapi32's NetGetJoinInformation (Windows networking is not here): this machine counts as joined to
 * the domain that getdomainname() gives, else as a member of the workgroup WORKGROUP. The name is returned as UTF-16
 * (the caller declares CharSet.Unicode). */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

enum { NetSetupWorkgroupName = 2, NetSetupDomainName = 3 };

int NetGetJoinInformation(const uint16_t *server, uint16_t **name, int *status)
{
    char domain[256] = "";
    if (getdomainname(domain, sizeof domain - 1) != 0 || !strcmp(domain, "(none)")) domain[0] = 0;
    *status = domain[0] ? NetSetupDomainName : NetSetupWorkgroupName;
    const char *text = domain[0] ? domain : "WORKGROUP";
    size_t n = strlen(text);
    *name = calloc(n + 1, sizeof(uint16_t));
    for (size_t i = 0; i < n; i++) (*name)[i] = (unsigned char)text[i];
    return 0;
}
