/*
 * Runs DLLWrapperTest.exe under mono from its build folder and passes only when the program is
 * still running after 8 seconds; an earlier exit fails with its standard error as the message.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace DLLWrapperTest.Tests
{
    public class ProgramStartTests
    {
        [Fact]
        public void ProgramStartsAsTheReadmeSays()
        {
            // README: cd 027_DLLWrapperTest/bin/Debug && MONO_IOMAP=all xvfb-run -a mono net48/DLLWrapperTest.exe (the display comes from the test's xvfb-run).
            var home = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../027_DLLWrapperTest/bin/Debug"));
            var start = new ProcessStartInfo("mono", "net48/DLLWrapperTest.exe") { WorkingDirectory = home, UseShellExecute = false, RedirectStandardError = true };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var program = Process.Start(start))
            {
                var exited = program.WaitForExit(8000);
                // Killing a still-running program closes its error stream, so the ReadToEnd below
                // can return.
                if (!exited) program.Kill();
                Assert.False(exited, program.StandardError.ReadToEnd());
            }
        }
    }
}
