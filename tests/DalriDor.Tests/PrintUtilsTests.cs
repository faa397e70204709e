/*
 * Writes results through EltalinPrintUtils and EltalinIQUAStat into log files in a fresh temp
 * directory and checks the text read back. Each test opens the log, prints records, closes the
 * online log, then asserts on its lines.
 */
using System.IO;
using DalriDor.Types;
using DalriDor.Utils;
using SyvaLor.Results;
using SyvaLor.Types;
using Xunit;

namespace DalriDor.Tests
{
    public class PrintUtilsTests
    {
        private readonly string _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        [Fact]
        public void PayeeIsAcceptedOnlyAtTheThresholdWithoutMatchUnder()
        {
            var log = Path.Combine(_dir, "payee.txt");
            var print = new EltalinPrintUtils();
            print.OpenLogFiles(log, "");
            // Confidence 80 against threshold 80 is accepted, while 79 below it is not.
            print.PrintPayeeResults(LogFiles.FileMode.online, new s_ppay_result { docname = "a.tif", match_confidence = 80, match_threshold = 80 });
            print.PrintPayeeResults(LogFiles.FileMode.online, new s_ppay_result { docname = "b.tif", match_confidence = 79, match_threshold = 80 });
            // Confidence 90 clears the threshold, yet with the MATCH_UNDER flag the line reads
            // Acpt=FALSE SubStr=YES.
            print.PrintPayeeResults(LogFiles.FileMode.online, new s_ppay_result { docname = "c.tif", match_confidence = 90, match_threshold = 80, flags = (ulong)e_ppay_flags.PPAY_FLAG_MATCH_UNDER });
            // An offline record does not reach the online log, which is why only three lines are
            // expected.
            print.PrintPayeeResults(LogFiles.FileMode.offline, new s_ppay_result { docname = "d.tif" });
            print.CloseLogFile(LogFiles.FileMode.online);

            var lines = File.ReadAllLines(log);
            Assert.Equal(3, lines.Length);
            Assert.Contains("Acpt=TRUE SubStr=NO", lines[0]);
            Assert.Contains("Acpt=FALSE SubStr=NO", lines[1]);
            Assert.Contains("Acpt=FALSE SubStr=YES", lines[2]);
        }

        [Fact]
        public void AFieldWithoutTextAndAnUnknownDetectorAreStillLogged()
        {
            var log = Path.Combine(_dir, "results.txt");
            var print = new EltalinPrintUtils();
            print.OpenLogFiles(log, "");
            // The record carries only a document name; its empty result shows as "Rs=".
            print.PrintResults(LogFiles.FileMode.online, new[] { new s_advres { docname = "a.tif" } }, new[] { "FULL" }, 1, null);
            var doc = new s_aiqares_doc { docname = "b.tif", num_active_fields = 1 };
            // Both active detectors get suspect status and score 40 below; only their types
            // differ.
            doc.fields_buf[0].num_active_detectors = 2;
            foreach (var detector in doc.fields_buf[0].detectors_buf)
            {
                detector.status = (uint)e_aiqa_detector_status.AIQA_DETECTOR_ENGN_SUSPECT;
                detector.score = 40;
            }
            doc.fields_buf[0].detectors_buf[0].detector_type = 1 << 22;
            doc.fields_buf[0].detectors_buf[1].detector_type = 2;
            print.PrintIQUAResults(LogFiles.FileMode.online, doc);
            print.CloseLogFile(LogFiles.FileMode.online);

            var lines = File.ReadAllLines(log);
            Assert.Equal(2, lines.Length);
            Assert.Contains("Id=a.tif#FULL Rs= Rcf=Long ", lines[0]);
            Assert.EndsWith(" TooDark=EngnSusp(40) ", lines[1]);
        }

        [Fact]
        public void IqaStatisticsCountASuspectDocumentBeforeOtherOutcomes()
        {
            var log = Path.Combine(_dir, "stat.txt");
            var stat = new EltalinIQUAStat(log);
            stat.OpenLogFiles(log, "");
            // Carries both the suspect and the internal-error flag, yet counts only as a suspect
            // (Internal Errors: 0).
            stat.ProcessIQUAResult(new s_aiqares_doc { flags = (uint)(IqaDocResultFlags.IqaDocResEngSuspect | IqaDocResultFlags.IqaDocResInternalError) });
            stat.ProcessIQUAResult(new s_aiqares_doc { flags = (uint)IqaDocResultFlags.IqaDocResEngClear });
            stat.PrintIQUAStat(LogFiles.FileMode.online);
            stat.CloseLogFile(LogFiles.FileMode.online);

            var text = File.ReadAllText(log);
            Assert.Contains("Total items = 2", text);
            Assert.Contains("Suspects: 1", text);
            Assert.Contains("Internal Errors: 0", text);
            Assert.Contains("Cleared: 1", text);
        }
    }
}
