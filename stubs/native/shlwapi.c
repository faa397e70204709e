/* Stand-in for shlwapi.dll (Windows shell helpers; Mono has none): StrFormatByteSize, as
   Syrinex.Gui.Ultra.Forms.SafeNativeMethods declares it. Writes a size such as "532 bytes", "1.45 KB" or "12.3 MB"
   (three significant digits, units of 1024) into the caller's buffer and returns the buffer. Under Mono the
   CharSet.Auto string is UTF-8. */
#include <stdio.h>

long long StrFormatByteSize(long long size, char *buffer, int bufferSize)
{
	static const char *units[] = { "KB", "MB", "GB", "TB", "PB", "EB" };
	double value = (double)size;
	int unit = -1;

	if (!buffer || bufferSize <= 0) return 0;
	if (size < 1024) {
		snprintf(buffer, bufferSize, "%lld bytes", size);
		return (long long)(size_t)buffer;
	}
	while (value >= 1024 && unit < 5) { value /= 1024; unit++; }
	snprintf(buffer, bufferSize, value < 10 ? "%.2f %s" : value < 100 ? "%.1f %s" : "%.0f %s", value, units[unit]);
	return (long long)(size_t)buffer;
}
