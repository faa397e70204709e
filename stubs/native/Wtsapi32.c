/* Stand-in for Wtsapi32.dll (Remote Desktop Services API), called by 005's WinAPI.GetHostName.
   This machine has no terminal-services sessions: WTSQuerySessionInformation fails as it does
   outside a remote session (ERROR_INVALID_PARAMETER set with errno), so the caller falls back to
   the machine name. */
#include <errno.h>
#include <stdlib.h>
#include <stdint.h>

int WTSQuerySessionInformation(void *server, int sessionId, int infoClass, void **buffer, uint32_t *bytes)
{
    (void)server; (void)sessionId; (void)infoClass;
    if (buffer) *buffer = NULL;
    if (bytes) *bytes = 0;
    errno = 87;
    return 0;
}

void WTSFreeMemory(void *memory)
{
    free(memory);
}
