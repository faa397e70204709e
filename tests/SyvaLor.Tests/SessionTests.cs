/*
 * Drives IOrbocar sessions opened through EltalinSession against a server on the local machine at
 * port 6000. Each test gets its own session from a field, closed in Dispose. Items are sent as raw
 * bytes, either ASCII text or the small header from Tiff, through the Adv, Aiqa, Icr, Ppay and
 * payee-match calls. The tests then receive results in send order and check fields, scores and
 * statuses. Other tests cover configuration setters and getters, the queue counters, and engine
 * error codes carried by EltalinCarException.
 */
using System;
using System.IO;
using System.Text;
using SyvaLor;
using SyvaLor.Results;
using SyvaLor.Types;
using Xunit;

namespace SyvaLor.Tests
{
    public class SessionTests : IDisposable
    {
        /// <summary>
        /// Opened in the field initializer, so each test, including those that open a second
        /// session, starts with a fresh session. A failed connection fails the test before its body
        /// runs.
        /// </summary>
        private IOrbocar _ocar = Open("localhost", "6000");

        /// <summary>
        /// The port is passed as text, so a non-numeric or out-of-range port reaches the session
        /// call, which reports it as error 3.
        /// </summary>
        internal static IOrbocar Open(string server, string port)
        {
            return EltalinSession.OpenSession(new EltalinSession.ConnectionData { Server = server, Port = port, User = "tester", Pass = "secret", Version = "2.1" });
        }

        /// <summary>A little-endian TIFF header whose first directory gives the image width and height.</summary>
        internal static byte[] Tiff(int width, int height)
        {
            // 8 + 2 + 24 + 4 = 38 bytes. The header goes to offset 0 and the two 12-byte entries
            // to offsets 10 and 22, and the last 4 bytes stay zero.
            var b = new byte[8 + 2 + 24 + 4];
            new byte[] { (byte)'I', (byte)'I', 42, 0, 8, 0, 0, 0, 2, 0 }.CopyTo(b, 0);
            // Only the low 16 bits are kept, low byte first: 1200 is stored as 176 then 4, and
            // values over 65535 wrap.
            new byte[] { 0, 1, 3, 0, 1, 0, 0, 0, (byte)width, (byte)(width >> 8), 0, 0 }.CopyTo(b, 10);
            new byte[] { 1, 1, 3, 0, 1, 0, 0, 0, (byte)height, (byte)(height >> 8), 0, 0 }.CopyTo(b, 22);
            return b;
        }

        /// <summary>
        /// CloseSession takes the field by ref and sets it to null, as OpenAndCloseSession shows.
        /// The null check skips a session that is already closed.
        /// </summary>
        public void Dispose()
        {
            if (_ocar != null) EltalinSession.CloseSession(ref _ocar);
        }

        [Fact]
        public void OpenAndCloseSession()
        {
            var ocar = Open("127.0.0.1", "6000");
            // A successful close returns 0 and nulls the caller's variable through ref.
            Assert.Equal(0, EltalinSession.CloseSession(ref ocar));
            Assert.Null(ocar);
        }

        [Theory]
        [InlineData("localhost", "port", 3, "bad port")]
        [InlineData("localhost", "70000", 3, "bad port")]
        [InlineData("no-such-host.invalid", "6000", 2, "unknown server")]
        public void WrongServerOrPortGivesTheEngineError(string server, string port, int code, string text)
        {
            var ex = Assert.Throws<EltalinCarException>(() => Open(server, port));
            Assert.Equal(code, ex.GetErrorCode());
            Assert.Contains("orbocar error " + code + ": " + text, ex.Message);
        }

        [Fact]
        public void AdvancedSendWithMicrReturnsTheFields()
        {
            var img = Encoding.ASCII.GetBytes("PAY TO JOHN SMITH $125.00");
            _ocar.AdvSendWithMicr("chk1.tif", img, img.Length, "T123456789T 12345U 1001", "Default", "", DocSign.None, "", "", AppType.ELTALIN_APP_BANK, null, 0, "0", "0");
            int watermark;
            // The watermark counts sent items not yet received: 1 after this single send.
            Assert.Equal(0, _ocar.GetWatermark(out watermark));
            Assert.Equal(1, watermark);

            s_advres[] buf; string[] names; int num;
            // One item's results come back as parallel arrays, names and buf. Here they are FULL,
            // MICR and CAR, so index 1 is the MICR line (window type 4) and index 2 the amount
            // carrying the document name.
            Assert.Equal(0, _ocar.AdvMultiRecv(out buf, out names, out num, 0, 0));
            Assert.Equal(3, num);
            Assert.Equal(new[] { "FULL", "MICR", "CAR" }, names);
            Assert.Equal("T123456789T 12345U 1001", buf[1].rexp);
            Assert.Equal(4, buf[1].wintype);
            Assert.Equal("125.00", buf[2].rexp);
            Assert.Equal("chk1.tif", buf[2].docname);
        }

        [Fact]
        public void ReferenceAmountWinsOverTheImageAmount()
        {
            var img = Encoding.ASCII.GetBytes("$125.00");
            // With a reference amount of 99.10, the CAR field reports it instead of the 125.00 in
            // the image, and the MICR field, sent empty, scores 0.
            _ocar.AdvSendWithMicr("chk2.tif", img, img.Length, "", "Default", "99.10", DocSign.None, "", "", AppType.ELTALIN_APP_BANK, null, 0, "0", "0");
            s_advres[] buf; string[] names; int num;
            _ocar.AdvMultiRecv(out buf, out names, out num, 0, 0);
            Assert.Equal("99.10", buf[2].rexp);
            Assert.Equal(0f, buf[1].score);
        }

        [Fact]
        public void ReceiveWithNothingSentGivesTheEngineError()
        {
            s_advres[] buf; string[] names; int num;
            // A new session has an empty queue, so receiving throws with engine error 34.
            var ex = Assert.Throws<EltalinCarException>(() => _ocar.AdvMultiRecv(out buf, out names, out num, 0, 0));
            Assert.Equal(34, ex.GetErrorCode());
        }

        [Fact]
        public void AiqaSendAndReceive()
        {
            var cfg = new s_aiqadoc_cnfg();
            // SetAiqadocByParameters fills the passed cfg in place, and the assertions read the
            // mode and field mask back from it.
            Assert.Equal(0, _ocar.SetAiqadocByParameters(cfg, new s_aiqa_filter { filter_mask = 1, iqa_threshold = 50 }, IqaMode.IqaModeFull,
                IqaDetectionMode.MULTIPLE_SHADES, IqaPerformanceMode.FASTEST, IqaField.IqFieldCar | IqaField.IqDocument, IqaField.NONE, 0));
            Assert.Equal(IqaMode.IqaModeFull, cfg.iqa_mode);
            Assert.Equal(IqaField.IqFieldCar | IqaField.IqDocument, cfg.iqa_field_mask);

            var good = Tiff(1200, 550);
            var small = Tiff(600, 300);
            // Only the first item carries the configuration; the second is sent with null.
            _ocar.AiqaSendWithMicr("good.tif", good, good.Length, "", "Default", "", 0, "", "", AppType.ELTALIN_APP_BANK, null, 0, "0", "0", cfg);
            _ocar.AiqaSendWithMicr("small.tif", small, small.Length, "", "Default", "", 0, "", "", AppType.ELTALIN_APP_BANK, null, 0, "0", "0", null);

            var res = new s_aiqares_doc();
            s_advres[] buf; string[] names; int num;
            // Takes the first queued item, good.tif: its image-quality result fills res in place,
            // and its three recognition fields come back in buf.
            Assert.Equal(0, _ocar.AiqaAdvMultiRecv(out buf, out names, out num, 0, res, 0));
            Assert.Equal("good.tif", res.docname);
            Assert.Equal(IqaMode.IqaModeFull, res.aiqadoc.iqa_mode);
            // Two detectors are active on the first field, and for the 1200 by 550 image the first
            // one reports EngineCleared.
            Assert.Equal(2, res.fields_buf[0].num_active_detectors);
            Assert.Equal((uint)IqaDetectionStatus.EngineCleared, res.fields_buf[0].detectors_buf[0].status);
            Assert.Equal(3, num);

            var res2 = new s_aiqares_doc();
            // The second receive takes small.tif without recognition fields. For its 600 by 300
            // image the first detector is expected to score 0 with EngineSuspect.
            Assert.Equal(0, _ocar.AiqaMultiRecv(res2, 0));
            Assert.Equal("small.tif", res2.docname);
            Assert.Equal(0, res2.fields_buf[0].detectors_buf[0].score);
            Assert.Equal((uint)IqaDetectionStatus.EngineSuspect, res2.fields_buf[0].detectors_buf[0].status);
        }

        [Fact]
        public void IcrSendReturnsTheWindowField()
        {
            // One window of type 13 with reference 1001; the result is expected to carry that type
            // and the reference as recognized text.
            var win = new s_recowin { num_scans = 1, orient = 1, wintype = 13, reference = "1001" };
            var img = Tiff(1200, 550);
            Assert.Equal(0, _ocar.IcrSendWithWindows("serial.tif", img, img.Length, 0, 1, new[] { win }, 0));
            s_advres res;
            // AdvRecv returns a single result instead of the arrays AdvMultiRecv gives.
            Assert.Equal(0, _ocar.AdvRecv(out res, 0, 0));
            Assert.Equal("serial.tif", res.docname);
            Assert.Equal(13, res.wintype);
            Assert.Equal("1001", res.rexp);
        }

        [Fact]
        public void PositivePayMatchesTheIssuedName()
        {
            var img = Encoding.ASCII.GetBytes("PAY TO THE ORDER OF SMITH & SONS");
            // The same image is sent once against the issued name it contains and once against a
            // name it does not.
            _ocar.PpaySend(OrbocarHelper.SetPPayParams("p1.tif", img, img.Length, "SMITH & SONS", "Default"));
            _ocar.PpaySend(OrbocarHelper.SetPPayParams("p2.tif", img, img.Length, "MARY JONES", "Default"));
            s_ppay_result r1, r2;
            // Results come in send order: the issued name found in the image is accepted (1), and
            // the other is rejected (0).
            Assert.Equal(0, _ocar.PpayRecv(out r1, 0));
            Assert.Equal(0, _ocar.PpayRecv(out r2, 0));
            Assert.Equal("SMITH & SONS", r1.payee);
            Assert.Equal(1, r1.accept);
            Assert.Equal("p2.tif", r2.docname);
            Assert.Equal(0, r2.accept);
        }

        [Fact]
        public void PayeeMatchLooksUpTheDictionary()
        {
            // Entries are CRLF-separated, and the length is passed as a ulong: 9 + 2 + 10 + 2 =
            // 23.
            const string dictionary = "ACME CORP\r\nJOHN SMITH\r\n";
            Assert.Equal(0, _ocar.OrbocarSetDictionary(dictionary, (ulong)dictionary.Length, 0, 0));
            var img = Encoding.ASCII.GetBytes("PAY TO ACME CORP");
            // Payee-match results are received with PpayRecv, like positive-pay results, and an
            // exact dictionary name in the image gives confidence 100.
            Assert.Equal(0, _ocar.OrbocarPayeeMatchSend("m1.tif", img, (ulong)img.Length, null, null, 0, 0, 0));
            s_ppay_result r;
            _ocar.PpayRecv(out r, 0);
            Assert.Equal("ACME CORP", r.payee);
            Assert.Equal(100, r.match_confidence);
        }

        [Fact]
        public void VerifyAmountAndPaperByMicr()
        {
            string matches = null;
            int n = 0;
            // n gets the number of pattern matches in the text, and matches gets them joined by
            // newlines, here 12.50 and 3.75.
            Assert.Equal(0, _ocar.VerifyAmount("[0-9]+\\.[0-9]{2}", "paid 12.50 and 3.75", ref matches, 0, 100, ref n));
            Assert.Equal(2, n);
            Assert.Equal("12.50\n3.75", matches);

            string paper = null;
            // A full MICR line is split into routing, account and serial, while a bare "12345"
            // throws error 101.
            Assert.Equal(0, _ocar.GetPaperByMicr("T123456789T 12345U 1001", ref paper, 100));
            Assert.Equal("Routing=123456789;Account=12345;Serial=1001", paper);
            var ex = Assert.Throws<EltalinCarException>(() => _ocar.GetPaperByMicr("12345", ref paper, 100));
            Assert.Equal(101, ex.GetErrorCode());
        }

        [Fact]
        public void ConfigurationCalls()
        {
            Assert.Equal(0, _ocar.SetRunMode(RunMode.ELTALIN_ONLINE_ASYNCH_MODE));
            // Global parameters are an XML element, and text that is not XML throws
            // EltalinCarException.
            Assert.Equal(0, _ocar.SetSessionGlobalParams("<ORB_GLOBAL_PARAMS Logging_Level=\"50\"/>"));
            Assert.Throws<EltalinCarException>(() => _ocar.SetSessionGlobalParams("not xml"));

            Assert.Equal(0, _ocar.SetApexConfiguration(new s_ApexCfg { mode = ApexMode.ApexModeLocalKeying, flags = 3 }));
            var apex = new s_ApexCfg();
            // The getter fills the passed object in place and returns the mode and flags set just
            // before.
            Assert.Equal(0, _ocar.GetApexConfiguration(apex));
            Assert.Equal(ApexMode.ApexModeLocalKeying, apex.mode);
            Assert.Equal(3u, apex.flags);

            var cfg = new s_aiqadoc_cnfg { doctype = 3, iqa_mode = IqaMode.IqaModeSuspect, iqa_field_mask = IqaField.IqFieldMicr };
            // A configuration set here is read back into a new object, with doctype 3 and the MICR
            // field mask.
            Assert.Equal(0, _ocar.SetAiqadocConfiguration(cfg, 1));
            var back = new s_aiqadoc_cnfg();
            Assert.Equal(0, _ocar.GetAiqadocConfiguration(back));
            Assert.Equal(3, back.doctype);
            Assert.Equal(IqaField.IqFieldMicr, back.iqa_field_mask);

            var eng = new s_engine_info();
            var lic = new s_license_info();
            // The engine info shows the Apex mode set earlier in this test, so settings persist
            // within the session.
            Assert.Equal(0, _ocar.GetInfo(eng, lic));
            Assert.Equal(ApexMode.ApexModeLocalKeying, eng.apex_mode);
            Assert.Equal(0, lic.pyv_k_items);
        }

        [Fact]
        public void DpmAndWatermarkFollowTheQueue()
        {
            int dpm, high, low, watermark;
            // GetDpm reports a rate with high and low marks, and the high mark must be above the
            // low one.
            Assert.Equal(0, _ocar.GetDpm(out dpm, out high, out low));
            Assert.True(high > low);
            var img = Encoding.ASCII.GetBytes("$1.00");
            for (var i = 0; i < 3; i++)
                _ocar.AdvSendWithMicr("w" + i, img, img.Length, "", "", "", DocSign.None, "", "", AppType.ELTALIN_APP_BANK, null, 0, "0", "0");
            _ocar.GetWatermark(out watermark);
            Assert.Equal(3, watermark);
            s_advres[] buf; string[] names; int num;
            _ocar.AdvMultiRecv(out buf, out names, out num, 0, 0);
            _ocar.GetWatermark(out watermark);
            Assert.Equal(2, watermark);
        }
        [Fact]
        public void AdvMicrComparesTheMagneticLineAndAdvToPayerSplitsThePayer()
        {
            var optical = new s_advres { docname = "c.tif", wintype = 4, rexp = "T123456789T 12345U 1001" };
            int code;
            var map = new s_micrmap();
            // The optical result and the magnetic line passed as text differ only in the last
            // serial digit (1001 against 1002). The code is still ValidCheck, and map receives the
            // magnetic line.
            Assert.Equal(0, _ocar.AdvMicr(new[] { optical }, out code, "T123456789T 12345U 1002", 1, ref map));
            Assert.Equal(SyvaLor.Const.MicrReturnCodes.ValidCheck, code);
            Assert.Equal("T123456789T 12345U 1002", map.micr_line);

            // Payer fields arrive packed in reserved as "Payer=" followed by |-separated Key=value
            // entries, with a name or zip carrying its score in brackets. AdvToPayer splits them
            // into s_p_payer and copies the document name.
            var payer = new s_advres { docname = "c.tif", wintype = 9, reserved = "Payer=Nm1=JOHN SMITH[87]|Zip=12345[90]|Score=85|Win=1" };
            s_p_payer p;
            Assert.Equal(0, _ocar.AdvToPayer(payer, out p));
            Assert.Equal("JOHN SMITH", p.name1);
            Assert.Equal(87, p.name1_score);
            Assert.Equal("12345", p.zip);
            Assert.Equal(85, p.overall_score);
            Assert.Equal("c.tif", p.docname);
        }
    }
}
