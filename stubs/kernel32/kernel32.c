/* Stand-in for kernel32's GetVolumeInformation, which Mono lacks on Linux (see README).
   Preloaded with LD_PRELOAD, it answers the serial of the file system that holds the root
   path (statvfs's f_fsid), and 0 (failure) when the path doesn't exist. */
#include <string.h>
#include <sys/statvfs.h>

int GetVolumeInformation(const char *rootPathName, char *volumeNameBuffer, int volumeNameSize,
                         unsigned *volumeSerialNumber, unsigned *maximumComponentLength,
                         unsigned *fileSystemFlags, char *fileSystemNameBuffer, int fileSystemNameSize)
{
    char path[4096];
    struct statvfs info;
    size_t length = strlen(rootPathName);

    if (length == 0 || length >= sizeof path)
        return 0;
    memcpy(path, rootPathName, length + 1);
    if (length > 1 && path[length - 1] == '\\')
        path[length - 1] = '\0';
    if (statvfs(path, &info) != 0)
        return 0;

    *volumeSerialNumber = (unsigned)info.f_fsid;
    *maximumComponentLength = (unsigned)info.f_namemax;
    *fileSystemFlags = 0;
    if (volumeNameSize > 0)
        volumeNameBuffer[0] = '\0';
    if (fileSystemNameSize > 0)
        fileSystemNameBuffer[0] = '\0';
    return 1;
}
