/* Stand-in for WFAPI.dll, the Citrix server API that Syrinex.Capture's CitrixApi (003, Interop/Citrix.cs)
 * calls. This machine runs no Citrix server, so it answers as the API does outside an ICA session: a server
 * handle opens, the server has no sessions to enumerate, and no session has information to query. */
#include <stdlib.h>
#include <string.h>

void *WFOpenServer(const char *serverName) { return serverName && *serverName ? strdup(serverName) : NULL; }

void WFCloseServer(void *server) { free(server); }

void WFFreeMemory(void *memory) { free(memory); }

int WFEnumerateSessions(void *server, unsigned reserved, unsigned version, void **sessionInfo, unsigned *count)
{
    *sessionInfo = NULL;
    *count = 0;
    return 1;
}

int WFQuerySessionInformationA(void *server, int sessionId, int infoClass, void **buffer, int *bytesReturned)
{
    *buffer = NULL;
    *bytesReturned = 0;
    return 0;
}
