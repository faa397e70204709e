using System;
using System.IO;
using System.Linq;

namespace Syrinex.EvvaDex.Extensions
{
    /// <summary>
    /// Checks on file and folder paths before they are used, and small path helpers.
    /// Null passes the checks unchanged; a path with a character Windows refuses throws.
    /// </summary>
    public static class IoExtensions
    {
        private static readonly char[] InvalidPathChars =
            "\"<>|*?".ToCharArray().Concat(Enumerable.Range(0, 32).Select(i => (char)i)).ToArray();

        private static readonly char[] InvalidFileNameChars = InvalidPathChars.Concat(@"\/:".ToCharArray()).ToArray();

        public static string ThrowIfNotValidFilePath(this string path)
        {
            ThrowIfNotValid(path, InvalidPathChars, "file path");
            if (path != null)
                ThrowIfNotValid(Path.GetFileName(path.Replace('\\', '/')), InvalidFileNameChars, "file path");
            return path;
        }

        public static string ThrowIfNotValidFolderPath(this string path)
        {
            return ThrowIfNotValid(path, InvalidPathChars, "folder path");
        }

        public static string ThrowIfNotValidFileName(this string fileName)
        {
            return ThrowIfNotValid(fileName, InvalidFileNameChars, "file name");
        }

        private static string ThrowIfNotValid(string value, char[] invalidChars, string kind)
        {
            if (value != null && value.IndexOfAny(invalidChars) >= 0)
                throw new ArgumentException(string.Format("'{0}' is not a valid {1}.", value, kind));
            return value;
        }

        /// <summary>
        /// Path.Combine of this path and the given parts.
        /// </summary>
        public static string PathCombine(this string path, params string[] parts)
        {
            return Path.Combine(new[] { path }.Concat(parts).ToArray());
        }

        /// <summary>
        /// Deletes the folder and its content; false when it is missing or could not be deleted.
        /// </summary>
        public static bool TryDelete(this DirectoryInfo directory)
        {
            try
            {
                if (!directory.Exists)
                    return false;
                directory.Delete(true);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }
    }
}
