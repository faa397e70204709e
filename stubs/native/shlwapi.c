/* Stand-in for shlwapi.dll (Windows shell helpers; Mono has none): StrFormatByteSize, as
   Syrinex.Gui.Ultra.Forms.SafeNativeMethods declares it, and PathCanonicalize (below). Writes a size such as "532 bytes", "1.45 KB" or "12.3 MB"
   (three significant digits, units of 1024) into the caller's buffer and returns the buffer. Under Mono the
   CharSet.Auto string is UTF-8. */
#include <stdio.h>
#include <string.h>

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

/* PathCanonicalize, as Syrinex.Direct.DepositGateway.Common.Utility declares it: removes "." and ".." segments
   and repeated separators from a path of this platform ('/'), keeping a leading and a trailing separator, into the
   caller's buffer, which Windows takes to hold MAX_PATH (260) characters. Returns 0 when the result would not fit. */

int PathCanonicalize(char *destination, const char *source)
{
	char result[260];
	size_t length = 0, size;
	const char *segment = source, *end;

	if (!destination || !source) return 0;
	while (*segment) {
		while (*segment == '/') segment++;
		if (!*segment) break;
		end = strchr(segment, '/');
		size = end ? (size_t)(end - segment) : strlen(segment);
		if (size == 2 && segment[0] == '.' && segment[1] == '.') {
			while (length > 0 && result[length - 1] != '/') length--;
			if (length > 0) length--;
		} else if (size != 1 || segment[0] != '.') {
			if (length + size + 2 >= sizeof result) return 0;
			if (length > 0 || source[0] == '/') result[length++] = '/';
			memcpy(result + length, segment, size);
			length += size;
		}
		segment += size;
	}
	if (length == 0 && source[0] == '/') result[length++] = '/';
	else if (length > 0 && source[strlen(source) - 1] == '/') result[length++] = '/';
	result[length] = '\0';
	memcpy(destination, result, length + 1);
	return 1;
}
