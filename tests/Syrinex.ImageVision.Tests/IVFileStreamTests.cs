/*
 * Exercises a file stream whose paths starting with a backslash resolve under the folder named by
 * the IVIO_ROOT environment variable. Each test gets a fresh temporary folder: the constructor
 * creates it and points the variable at it, and Dispose clears the variable and deletes the
 * folder. The tests cover create, write, seek and read-back, append, the release of handles after
 * a failed open, and how store and system errors surface as exceptions.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Syrinex.ImageVision;
using Xunit;

namespace Syrinex.ImageVision.Tests
{
    public class IVFileStreamTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own folder; the "N"
        /// format gives 32 hex digits with no dashes.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "ivio-" + Guid.NewGuid().ToString("N"));

        public IVFileStreamTests()
        {
            Directory.CreateDirectory(root);
            // The file checks after each stream closes show that a path such as \item.tif lands
            // directly in this folder.
            Environment.SetEnvironmentVariable("IVIO_ROOT", root);
        }

        public void Dispose()
        {
            // The variable is process-wide, so it is cleared before the folder goes, so that
            // nothing later resolves paths into a deleted folder.
            Environment.SetEnvironmentVariable("IVIO_ROOT", null);
            Directory.Delete(root, true);
        }

        [Fact]
        public void CreateWriteSeekAndReadBack()
        {
            var data = Encoding.ASCII.GetBytes("cheque image 0001");
            using (var stream = new IVFileStream(@"\item.tif", FileMode.Create))
            {
                stream.Write(data, 0, data.Length);
                Assert.Equal(data.Length, stream.Position);
                Assert.Equal(data.Length, stream.Length);
                // Flush must not change the length that the earlier write established.
                stream.Flush();
                Assert.Equal(data.Length, stream.Length);

                // The data is 17 bytes, so 10 back from the end is 17 - 10 = 7.
                Assert.Equal(7, stream.Seek(-10, SeekOrigin.End));
                var read = new byte[12];
                // This reads 10 bytes into the buffer from index 2. All 10 are available because
                // positions 7 to 16 remain, and the position ends at 17.
                Assert.Equal(10, stream.Read(read, 2, 10));
                Assert.Equal("image 0001", Encoding.ASCII.GetString(read, 2, 10));
                Assert.Equal(data.Length, stream.Position);
            }
            // After the stream is disposed, the file on disk holds exactly the written bytes.
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(root, "item.tif")));

            using (var stream = new IVFileStream(@"\item.tif", FileMode.Open, FileAccess.Read))
            {
                Assert.Equal(data.Length, stream.Length);
                // On a read-only stream, the test expects a write to raise
                // InvalidOperationException.
                Assert.Throws<InvalidOperationException>(() => stream.Write(data, 0, 1));
            }
            using (var stream = new IVFileStream(@"\item.tif", FileMode.OpenOrCreate))
            {
                // OpenOrCreate on an existing file keeps its 17 bytes rather than truncating them.
                Assert.Equal(data.Length, stream.Length);
            }
            using (var stream = new IVFileStream(@"\new.tif", FileMode.OpenOrCreate))
            {
                Assert.Equal(0, stream.Length);
                // SetLength grows an empty file to 3 bytes.
                stream.SetLength(3);
                Assert.Equal(3, stream.Length);
            }
        }

        [Fact]
        public void AppendWritesAfterTheEnd()
        {
            File.WriteAllText(Path.Combine(root, "item.log"), "head ");
            using (var stream = new IVFileStream(@"\item.log", FileMode.Append))
            {
                // Append opens positioned after the existing "head ", which is 5 bytes, so the
                // write follows it.
                Assert.Equal(5, stream.Position);
                var data = Encoding.ASCII.GetBytes("tail");
                stream.Write(data, 0, data.Length);
            }
            Assert.Equal("head tail", File.ReadAllText(Path.Combine(root, "item.log")));
        }

        /// <summary>
        /// This is libc's readlink, which returns the byte count of the link target or -1 on
        /// failure. Math.Max turns failure into an empty string, and the explicit length matters
        /// because readlink does not null-terminate.
        /// </summary>
        [DllImport("libc")]
        private static extern int readlink(string path, byte[] buffer, int size);

        [Fact]
        public void FailedFileOpenClosesTheDatabase()
        {
            string file = Path.Combine(root, "item.dbf");
            File.WriteAllText(file, "");
            // CreateNew on a file that already exists must fail in the constructor.
            Assert.ThrowsAny<Exception>(() => new IVFileStream(@"\item.dbf", FileMode.CreateNew));
            var link = new byte[4096];
            // Each entry in /proc/self/fd is a link to a file this process holds open. No entry
            // may still point at the file, so the failed open must have released everything it
            // opened.
            Assert.DoesNotContain(Directory.GetFileSystemEntries("/proc/self/fd"), fd => Encoding.UTF8.GetString(link, 0, Math.Max(0, readlink(fd, link, link.Length))) == file);
        }

        [Fact]
        public void StoreErrorComesBackAsIOExceptionWithItsMessage()
        {
            // The root points at a folder that was never created, so the store itself cannot be
            // reached.
            Environment.SetEnvironmentVariable("IVIO_ROOT", Path.Combine(root, "missing"));
            var error = Assert.Throws<IOException>(() => new IVFileStream(@"\item.tif", FileMode.Create));
            Assert.Equal("The image store is not available.", error.Message);
        }

        [Fact]
        public void Win32ErrorComesBackAsItsSystemException()
        {
            // With only a path given, a missing file surfaces as FileNotFoundException.
            Assert.Throws<FileNotFoundException>(() => new IVFileStream(@"\absent.tif"));
            // A path without the leading backslash is refused as an argument error.
            Assert.Throws<ArgumentException>(() => new IVFileStream("absent.tif"));
        }
    }
}
