/*
 * Stand-in for dbghelp.dll (Windows debug help library), which Linux lacks: only MiniDumpWriteDump, which
 * Auditor.MiniDumpToFile calls. It writes to the file handle it is given (a file descriptor under Mono) a
 * minidump header ("MDMP", no streams) followed by the process's /proc status and memory map as text.
 */
#include <stdio.h>
#include <stdint.h>
#include <string.h>
#include <time.h>
#include <unistd.h>
#include <fcntl.h>

static int copy_file(int out, const char *path)
{
    char buf[4096];
    ssize_t n;
    int in = open(path, O_RDONLY);
    if (in < 0) return 0;
    while ((n = read(in, buf, sizeof buf)) > 0)
        if (write(out, buf, (size_t)n) != n) { close(in); return 0; }
    close(in);
    return 1;
}

int MiniDumpWriteDump(void *process, int32_t pid, void *file, int32_t type, void *exc, void *user, void *callback)
{
    int fd = (int)(intptr_t)file;
    uint32_t header[8] = { 0x504d444d /* MDMP */, 0xa793, 0, 32, 0, (uint32_t)time(NULL), (uint32_t)type, 0 };
    char path[64];
    if (write(fd, header, sizeof header) != sizeof header) return 0;
    snprintf(path, sizeof path, "/proc/%d/status", (int)pid);
    if (!copy_file(fd, path)) return 0;
    snprintf(path, sizeof path, "/proc/%d/maps", (int)pid);
    return copy_file(fd, path);
}
