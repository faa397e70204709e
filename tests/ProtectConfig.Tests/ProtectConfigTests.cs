/*
 * Runs ProtectConfig.exe under mono as a child process for each case, on a new temp config file,
 * and checks its exit code, standard output and the file's contents afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace ProtectConfig.Tests
{
    // Main ends with Environment.Exit, so the program runs as its own process, as from the command line.
    public class ProtectConfigTests
    {
        /// <summary>
        /// One appSettings value whose text must vanish on encryption and return on decryption.
        /// </summary>
        const string Plain = "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings><add key=\"Password\" value=\"s3cret\" /></appSettings></configuration>";

        static int Run(string args, out string output)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProtectConfig.exe");
            var info = new ProcessStartInfo("mono", "\"" + exe + "\" " + args) { UseShellExecute = false, RedirectStandardOutput = true };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var process = Process.Start(info))
            {
                // Output is read before waiting, since a full pipe would block the child and
                // WaitForExit would never return.
                output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        static string NewConfig(string content)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".config");
            File.WriteAllText(path, content);
            return path;
        }

        [Fact]
        public void EncryptThenDecryptGivesBackTheSettings()
        {
            string file = NewConfig(Plain);
            Assert.Equal(0, Run("-e \"" + file + "\" appSettings", out string output));
            string encrypted = File.ReadAllText(file);
            Assert.Contains("configProtectionProvider=\"DataProtectionConfigurationProvider\"", encrypted);
            Assert.DoesNotContain("s3cret", encrypted);

            Assert.Equal(0, Run("-d \"" + file + "\" appSettings", out output));
            Assert.Contains("Decryption Completed", output);
            Assert.Contains("value=\"s3cret\"", File.ReadAllText(file));
        }

        [Fact]
        public void SectionAlreadyInTheAskedStateIsLeftAlone()
        {
            string file = NewConfig(Plain);
            // Uppercase -D on a plain section reports it already decrypted and still exits 0.
            Assert.Equal(0, Run("-D \"" + file + "\" appSettings", out string output));
            Assert.Contains("already decrypted", output);

            // Its exit code is not checked; it only puts the section into the encrypted state.
            Run("-E \"" + file + "\" appSettings", out output);
            string encrypted = File.ReadAllText(file);
            // Lowercase -e on an encrypted section reports it protected and leaves the file byte
            // for byte the same.
            Assert.Equal(0, Run("-e \"" + file + "\" appSettings", out output));
            Assert.Contains("already protected", output);
            Assert.Equal(encrypted, File.ReadAllText(file));
        }

        /// <summary>
        /// Expected exit codes: 2 for an unknown option, 1 for a missing or unknown section name, 2
        /// for decrypting malformed XML; in each case the file must stay unchanged.
        /// </summary>
        [Theory]
        [InlineData("-x {0} appSettings", Plain, 2)]
        [InlineData("-e {0}", Plain, 1)]
        [InlineData("-e {0} connectionStringz", Plain, 1)]
        [InlineData("-d {0} appSettings", "<configuration><appSettings>", 2)]
        public void FailuresGiveTheirExitCodes(string args, string content, int exitCode)
        {
            string file = NewConfig(content);
            Assert.Equal(exitCode, Run(string.Format(args, "\"" + file + "\""), out string output));
            Assert.Equal(content, File.ReadAllText(file));
        }
    }
}
