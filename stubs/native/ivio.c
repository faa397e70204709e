/* Stand-in for ivio, the native client of the ImageVision file store (not to be had). Only the calls
   Syrinex.ImageVision makes. The store's files are kept under the folder that the environment variable
   IVIO_ROOT names; a store path "\dir\file" is the file IVIO_ROOT/dir/file. Results: 0 done, Win32 error
   codes (below 5000) for file errors, 5001 when the store is not available (IVIO_ROOT unset or missing),
   6001 when a database file cannot be opened, 6002 for a database handle that is not open. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <errno.h>
#include <fcntl.h>
#include <unistd.h>
#include <sys/stat.h>

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_PATH_NOT_FOUND 3
#define ERROR_ACCESS_DENIED 5
#define ERROR_INVALID_HANDLE 6
#define ERROR_GEN_FAILURE 31
#define ERROR_FILE_EXISTS 80
#define ERROR_INVALID_PARAMETER 87
#define ERROR_NEGATIVE_SEEK 131
#define IV_NET_STORE_UNAVAILABLE 5001
#define IV_DB_OPEN_FAILED 6001
#define IV_DB_NOT_OPEN 6002

#define OPEN_IF_EXISTS 0x1
#define REPLACE_IF_EXISTS 0x2
#define CREATE_IF_NEW 0x10

typedef struct { int fd; } Handle;
typedef struct { int Creation, LastAccess, LastWrite, Size, AllocatedSize, Attributes; } FileStatus;

static int win32(int e)
{
    switch (e) {
    case ENOENT: return ERROR_FILE_NOT_FOUND;
    case ENOTDIR: return ERROR_PATH_NOT_FOUND;
    case EACCES: case EPERM: case EBADF: return ERROR_ACCESS_DENIED;
    case EEXIST: return ERROR_FILE_EXISTS;
    case EINVAL: return ERROR_INVALID_PARAMETER;
    default: return ERROR_GEN_FAILURE;
    }
}

/* Maps a store path to a local one; returns 0 or a result code. */
static int local(const char *name, char *out, size_t size)
{
    const char *root = getenv("IVIO_ROOT");
    struct stat st;
    if (!root || !*root || stat(root, &st) != 0 || !S_ISDIR(st.st_mode)) return IV_NET_STORE_UNAVAILABLE;
    if (!name || name[0] != '\\' || strstr(name, "..")) return ERROR_INVALID_PARAMETER;
    if ((size_t)snprintf(out, size, "%s/%s", root, name + 1) >= size) return ERROR_INVALID_PARAMETER;
    for (char *p = out + strlen(root); *p; p++) if (*p == '\\') *p = '/';
    return 0;
}

int IVOpen(const char *name, Handle **handle, int *action, int fileSize, int creation, int openFlag,
    int openMode, void *reserved)
{
    char path[4096];
    struct stat st;
    int r, flags, fd, exists;
    *handle = NULL;
    *action = 0;
    if ((r = local(name, path, sizeof path)) != 0) return r;
    switch (openMode & 0xF) {
    case 0: flags = O_RDONLY; break;
    case 1: flags = O_WRONLY; break;
    case 2: flags = O_RDWR; break;
    default: return ERROR_INVALID_PARAMETER;
    }
    exists = stat(path, &st) == 0;
    if (exists && (openFlag & (OPEN_IF_EXISTS | REPLACE_IF_EXISTS)) == 0) return ERROR_FILE_EXISTS;
    if (!exists && !(openFlag & CREATE_IF_NEW)) return openFlag ? ERROR_FILE_NOT_FOUND : ERROR_INVALID_PARAMETER;
    if (!exists) flags |= O_CREAT | O_EXCL;
    else if (!(openFlag & OPEN_IF_EXISTS)) flags |= O_TRUNC;
    if ((flags & O_TRUNC || flags & O_CREAT) && (flags & O_ACCMODE) == O_RDONLY) flags = (flags & ~O_ACCMODE) | O_RDWR;
    if ((fd = open(path, flags, 0644)) < 0) return win32(errno);
    if (fileSize > 0 && !exists && ftruncate(fd, fileSize) != 0) { r = win32(errno); close(fd); return r; }
    *handle = malloc(sizeof(Handle));
    (*handle)->fd = fd;
    *action = !exists ? 2 : (flags & O_TRUNC) ? 3 : 1;
    return 0;
}

int IVClose(Handle *h)
{
    if (!h) return ERROR_INVALID_HANDLE;
    close(h->fd);
    free(h);
    return 0;
}

int IVRead(Handle *h, void *buffer, int length, int *bytesRead)
{
    ssize_t n;
    *bytesRead = 0;
    if (!h) return ERROR_INVALID_HANDLE;
    if ((n = read(h->fd, buffer, length)) < 0) return win32(errno);
    *bytesRead = (int)n;
    return 0;
}

int IVWrite(Handle *h, const void *buffer, int length, int *bytesWritten)
{
    ssize_t n;
    *bytesWritten = 0;
    if (!h) return ERROR_INVALID_HANDLE;
    if ((n = write(h->fd, buffer, length)) < 0) return win32(errno);
    *bytesWritten = (int)n;
    return 0;
}

int IVSetFilePtr(Handle *h, int distance, int origin, int *newPosition)
{
    off_t at;
    if (!h) return ERROR_INVALID_HANDLE;
    if (origin < 0 || origin > 2) return ERROR_INVALID_PARAMETER;
    at = lseek(h->fd, distance, origin == 0 ? SEEK_SET : origin == 1 ? SEEK_CUR : SEEK_END);
    if (at < 0) return errno == EINVAL ? ERROR_NEGATIVE_SEEK : win32(errno);
    *newPosition = (int)at;
    return 0;
}

int IVQueryFileInfo(Handle *h, int level, FileStatus *status, int size)
{
    struct stat st;
    if (!h) return ERROR_INVALID_HANDLE;
    if (level != 1 || size < (int)sizeof(FileStatus)) return ERROR_INVALID_PARAMETER;
    if (fstat(h->fd, &st) != 0) return win32(errno);
    status->Creation = (int)st.st_ctime;
    status->LastAccess = (int)st.st_atime;
    status->LastWrite = (int)st.st_mtime;
    status->Size = (int)st.st_size;
    status->AllocatedSize = (int)(st.st_blocks * 512);
    status->Attributes = (st.st_mode & S_IWUSR) ? 0 : 1;
    return 0;
}

int IVSetFileSize(Handle *h, int size)
{
    if (!h) return ERROR_INVALID_HANDLE;
    if (size < 0) return ERROR_INVALID_PARAMETER;
    return ftruncate(h->fd, size) == 0 ? 0 : win32(errno);
}

/* A database is its file, held open for the life of the handle; a missing file is created only when a
   record definition is given. */
int DbOpenDatabase(FILE **handle, const char *name, int openMode, const unsigned char *recordDefinition,
    long long sortPattern)
{
    char path[4096];
    int r;
    *handle = NULL;
    if ((r = local(name, path, sizeof path)) != 0) return r;
    *handle = fopen(path, (openMode & 0xF) == 0 ? "rb" : recordDefinition ? "a+b" : "r+b");
    return *handle ? 0 : IV_DB_OPEN_FAILED;
}

int DbCloseDatabase(FILE *handle)
{
    if (!handle) return IV_DB_NOT_OPEN;
    fclose(handle);
    return 0;
}
