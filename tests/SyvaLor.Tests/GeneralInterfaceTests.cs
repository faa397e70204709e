/*
 * Tests the engine's batch call: a folder of .tif files is sent in one call, and the result array
 * is filled in file order. Two modes are covered: a regular mode that reads an amount field and a
 * payee mode that checks the payee against a list of issued names. The engine must be started
 * first and closed afterwards.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace SyvaLor.Tests
{
    public class GeneralInterfaceTests
    {
        private static FileInfo[] MakeFolder(params string[] contents)
        {
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            for (var i = 0; i < contents.Length; i++)
                File.WriteAllText(Path.Combine(dir.FullName, "doc" + i + ".tif"), contents[i]);
            // Sorting by name keeps results in the order of the contents; this holds only below
            // ten files, since doc10 would sort before doc2.
            return dir.GetFiles().OrderBy(f => f.Name).ToArray();
        }

        [Fact]
        public void MultysendSendsTheBatchAndReceivesEveryResult()
        {
            var files = MakeFolder("$10.00", "$20.50", "$7.25");
            var gi = new GeneralInterface();
            Assert.Equal(0, gi.StartEngine());
            var result = new EngineResult[files.Length];
            gi.Multysend(result, SendMode.Regular, files[0].DirectoryName, files, null, false);
            // The amount field holds the value without its "$".
            Assert.Equal(new[] { "10.00", "20.50", "7.25" }, result.Select(r => r.Fields[FieldType.Car].Value));
            Assert.Equal(100, result[0].Fields[FieldType.Car].Score);
            Assert.Equal(0, gi.CloseEngine());
            // After CloseEngine the open flag is false.
            Assert.False(gi.MEngineOpen);
        }

        [Fact]
        public void MultysendInPayeeModeFillsThePayee()
        {
            var files = MakeFolder("PAY JOHN SMITH", "PAY MARY JONES");
            var gi = new GeneralInterface();
            gi.StartEngine();
            var result = new EngineResult[files.Length];
            // The first document's payee is on the issued list and scores 100. The second
            // document's payee is not, so it scores 0, and the call still returns 0.
            Assert.Equal(0, gi.Multysend(result, SendMode.Payee, files[0].DirectoryName, files, new[] { "JOHN SMITH", "ANN LEE" }, false));
            Assert.Equal("JOHN SMITH", result[0].Fields[FieldType.Payee].Value);
            Assert.Equal(100, result[0].Fields[FieldType.Payee].Score);
            Assert.Equal(0, result[1].Fields[FieldType.Payee].Score);
            // One issued name for two documents: the batch fails, and says so.
            Assert.NotEqual(0, gi.Multysend(new EngineResult[files.Length], SendMode.Payee, files[0].DirectoryName, files, new[] { "JOHN SMITH" }, false));
            gi.CloseEngine();
        }
    }
}
