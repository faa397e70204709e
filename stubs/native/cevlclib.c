/* Stand-in for the native event-log client library behind CSEVLClnt (part 028): only CloseEventLog and
   delete, the calls the project makes. A client holds the descriptor of its open log (0 when none is
   open). CloseEventLog returns 0 when it closed the log, -1 when there is no client or no open log. */
#include <stdlib.h>
#include <unistd.h>

typedef struct { int logHandle; } CEVLCLib;

int CloseEventLog(CEVLCLib *client)
{
    if (!client || client->logHandle <= 0) return -1;
    close(client->logHandle);
    client->logHandle = 0;
    return 0;
}

void delete(void *client)
{
    CloseEventLog(client);
    free(client);
}
