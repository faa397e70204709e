/* Stand-in for the kernel32 calls of Syrinex.Install and Syrinex.Install.Msi that Mono lacks (Mono itself maps only
 * CopyMemory, FillMemory, MoveMemory and ZeroMemory of kernel32, which this file leaves alone).
 * MoveFileEx renames at once; with MOVEFILE_DELAY_UNTIL_REBOOT it records "source<TAB>target" (empty target: delete)
 * in the file that PENDING_FILE_RENAMES names (default /tmp/PendingFileRenameOperations), as Windows keeps them for
 * the next start. GetLastError gives the code the last stand-in call set. Strings are UTF-8. */
#include <errno.h>
#include <stdlib.h>
#include <stdio.h>
#include <sys/stat.h>
#include <unistd.h>

#define MOVEFILE_REPLACE_EXISTING 1
#define MOVEFILE_DELAY_UNTIL_REBOOT 4

int CloseHandle(void *handle) { return 1; }

int GetLastError(void) { return errno; }

int MoveFileEx(const char *existing, const char *target, int flags)
{
    struct stat st;
    if (!existing || stat(existing, &st)) { errno = 2; return 0; } /* ERROR_FILE_NOT_FOUND */
    if (flags & MOVEFILE_DELAY_UNTIL_REBOOT) {
        const char *path = getenv("PENDING_FILE_RENAMES");
        FILE *f = fopen(path && *path ? path : "/tmp/PendingFileRenameOperations", "a");
        if (!f) { errno = 5; return 0; } /* ERROR_ACCESS_DENIED */
        fprintf(f, "%s\t%s\n", existing, target ? target : "");
        fclose(f);
        return 1;
    }
    if (!target) {
        if ((S_ISDIR(st.st_mode) ? rmdir(existing) : unlink(existing)) == 0) return 1;
        errno = 5;
        return 0;
    }
    if (!(flags & MOVEFILE_REPLACE_EXISTING) && access(target, F_OK) == 0) { errno = 183; return 0; } /* ERROR_ALREADY_EXISTS */
    if (rename(existing, target) == 0) return 1;
    errno = 5;
    return 0;
}
