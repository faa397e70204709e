/*
 * Exercises ControlCenter against a folder-based hopper: Load writes numbered TIFF pairs and lines
 * of micr.txt into a temporary hopper, and Start points a new ControlCenter at that hopper and a
 * data folder, subscribes to its item and error events, and starts the device. Each test then
 * feeds and checks the items and statuses gathered in the shared lists, in the order the events
 * fired. The duplicate folder sits under the same root, so duplicate history lasts across restarts
 * within one test but not between tests. Dispose deletes the whole root.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Syrinex.Capture;
using Syrinex.Capture.Interop;
using Syrinex.Imaging;
using Xunit;

// ControlCenter keeps its duplicate checker in a static field, so these tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ControlCenterTests : IDisposable
{
    /// <summary>
    /// The "N" format gives 32 hex digits without dashes, so each test instance works in its own
    /// folder under the temp path.
    /// </summary>
    readonly string root = Path.Combine(Path.GetTempPath(), "xcap" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Filled by newItemEvent in delivery order, so tests index items across several feeds and
    /// restarts.
    /// </summary>
    readonly List<XCaptureItem> items = new List<XCaptureItem>();
    readonly List<XCaptureStatus> errors = new List<XCaptureStatus>();
    /// <summary>
    /// Ends with "/" so tests can join file names by plain concatenation, as in the file move of
    /// the processed-item test.
    /// </summary>
    string Data { get { return Path.Combine(root, "data") + "/"; } }
    string Hopper { get { return Path.Combine(root, "hopper"); } }

    public void Dispose()
    {
        if (Directory.Exists(root))
            Directory.Delete(root, true);
    }

    // Puts one item per MICR line into the hopper folder: a front and a back TIFF and its line in micr.txt.
    void Load(params string[] micrLines)
    {
        Directory.CreateDirectory(Hopper);
        foreach (string line in micrLines)
        {
            // Recounted for each line because micr.txt grows inside the loop and across calls, so
            // image numbers stay in step with MICR lines: the third line ever loaded gets 002a.tif
            // and 002b.tif.
            int n = File.Exists(Path.Combine(Hopper, "micr.txt")) ? File.ReadAllLines(Path.Combine(Hopper, "micr.txt")).Length : 0;
            // The 40x20 size is what DeviceSessionDeliversEachItemWithItsImages checks on the
            // delivered front image.
            using (var b = new Bitmap(40, 20))
            {
                b.Save(Path.Combine(Hopper, n.ToString("000") + "a.tif"), ImageFormat.Tiff);
                b.Save(Path.Combine(Hopper, n.ToString("000") + "b.tif"), ImageFormat.Tiff);
            }
            // A line may carry tab-separated key=value fields after the MICR, such as DBCR=Credit.
            File.AppendAllText(Path.Combine(Hopper, "micr.txt"), line + "\n");
        }
    }

    /// <summary>
    /// A history size of 0 is what most tests pass; HistoryDropsItsOldestFileWhenFull passes 2 to
    /// make the limit matter.
    /// </summary>
    ControlCenter Start(bool dupChecking = false, double historySize = 0)
    {
        Directory.CreateDirectory(Data);
        var cc = new ControlCenter();
        cc.Config.DataDirectory = Data;
        cc.Config.VirtualInputFilePath = Hopper;
        cc.Config.DupChecking = dupChecking;
        cc.Config.DupCheckingDirectory = Path.Combine(root, "dup");
        cc.Config.DupCheckingHistorySize = historySize;
        // With a start of 1 and an increment of 1, the first fed item gets SEQUENCE "1" and the
        // second "2".
        cc.Config.SequenceCurrent = 1;
        cc.Config.SequenceIncrement = 1;
        cc.Config.ContinuousFeed = false;
        cc.newItemEvent += (s, e) => items.Add(e.Item);
        cc.captureExceptionEvent += (s, e) => errors.Add(e.Status);
        // Callers always get a started device, because a failed startup fails the test here.
        Assert.Equal(XCaptureStatus.Success, cc.DeviceStartUp());
        return cc;
    }

    static ImageTemplate Template(string name)
    {
        // The single Amount element fills the whole 120x40 canvas, and that size is what the BOFD
        // test expects back.
        var t = new ImageTemplate { Name = name, Size = new Size(120, 40) };
        t.Elements.Add(new DynamicTextElement { Key = "Amount", DefaultValue = "0.00", FontName = "DejaVu Sans", EmSize = 12, Location = new Point(0, 0), Size = new Size(120, 40) });
        return t;
    }

    [Fact]
    public void DeviceSessionDeliversEachItemWithItsImages()
    {
        Load(">123456789>1234567<", ">987654321>7654321<\tDBCR=Credit");
        var cc = Start();
        // HasPaper while the hopper holds items; after both are fed it reports NoPaper, and after
        // Dispose it reports Null.
        Assert.Equal(XCaptureStatus.HasPaper, cc.DeviceGetStatus());
        Assert.Equal(XCaptureStatus.Success, cc.DeviceStartFeed());
        Assert.Equal(2, items.Count);
        Assert.Equal(">123456789>1234567<", items[0].CaptureItemData.MICR);
        Assert.Equal(XCaptureItemData.DebitCredit.Credit, items[1].CaptureItemData.DBCR);
        // The same field is read as "Sequence" and "SEQUENCE", so the lookup must ignore case.
        Assert.Equal(new[] { "1", "2" }, new[] { items[0].CaptureItemData.GetValue("Sequence"), items[1].CaptureItemData.GetValue("SEQUENCE") });
        Assert.True(File.Exists(Path.Combine(Data, items[1].BackImage1.FileName)));
        Assert.Equal(40, items[0].FrontImage1.Width);
        Assert.Equal(20, items[0].FrontImage1.Height);
        // No per-item XML file is written next to the images in the data folder.
        Assert.False(File.Exists(Path.Combine(Data, items[0].DocId + ".xml")));
        Assert.Equal(XCaptureStatus.NoPaper, cc.DeviceGetStatus());
        Assert.Equal(XCaptureStatus.Success, cc.DeviceStopFeed());
        cc.Dispose();
        Assert.Equal(XCaptureStatus.Null, cc.DeviceGetStatus());
    }

    [Fact]
    public void FeedingAnEmptyHopperReportsNoPaper()
    {
        using (var cc = Start())
        {
            // An empty hopper both returns NoPaper and raises exactly one captureExceptionEvent
            // carrying NoPaper.
            Assert.Equal(XCaptureStatus.NoPaper, cc.DeviceStartFeed(false));
            Assert.Equal(XCaptureStatus.NoPaper, Assert.Single(errors));
            Assert.Empty(items);
        }
    }

    [Fact]
    public void StartUpNeedsTheDataDirectory()
    {
        var cc = new ControlCenter();
        cc.Config.DataDirectory = Path.Combine(root, "missing");
        // Startup throws when the data directory is absent, and the device stays unstarted, so a
        // later feed returns Null.
        Assert.Throws<DirectoryNotFoundException>(() => cc.DeviceStartUp());
        Assert.Equal(XCaptureStatus.Null, cc.DeviceStartFeed());
    }

    [Fact]
    public void SecondItemWithTheSameMicrIsADuplicateAcrossRestarts()
    {
        // The first session records >1> and >2>; the hopper is then rebuilt with only >1>, so
        // items[2] is the repeat seen after a restart.
        Load(">1>", ">2>");
        using (var cc = Start(true))
            cc.DeviceStartFeed();
        Assert.False(items[0].Duplicate || items[1].Duplicate);
        Directory.Delete(Hopper, true);
        Load(">1>");
        using (var cc = Start(true))
        {
            cc.DeviceStartFeed();
            Assert.True(items[2].Duplicate);
            Assert.Equal(items[0].DocId, items[2].DuplicateDocIdGUID);
            Assert.Equal(items[0].DocId.ToString(), cc.DeviceDuplicateHistoryGetItemID(">1>"));
            // The recorded data directory comes back as the root folder's name joined with "data".
            Assert.Equal(Path.Combine(Path.GetFileName(root), "data"), cc.DeviceDuplicateHistoryGetDataDirectory(">1>"));
            // Removing by GUID drops only that entry: >1> then yields "" while >2> still maps to
            // its item, until Reset clears everything.
            Assert.True(cc.DeviceDuplicateHistoryRemoveByGuid(items[0].DocId.ToString()));
            Assert.Equal("", cc.DeviceDuplicateHistoryGetItemID(">1>"));
            Assert.Equal(items[1].DocId.ToString(), cc.DeviceDuplicateHistoryGetItemID(">2>"));
            Assert.True(cc.DeviceDuplicateHistoryReset());
            Assert.Equal("", cc.DeviceDuplicateHistoryGetItemID(">2>"));
        }
    }

    [Fact]
    public void HistoryDropsItsOldestFileWhenFull()
    {
        // With a history of 2, the expected flags show >1> is no longer remembered by the fourth
        // item, while the repeat of >3> still counts.
        Load(">1>", ">2>", ">3>", ">1>", ">3>");
        using (var cc = Start(true, 2))
        {
            cc.DeviceStartFeed();
            Assert.Equal(new[] { false, false, false, false, true }, items.ConvertAll(i => i.Duplicate).ToArray());
        }
    }

    [Fact]
    public void VirtualItemsAreRenderedFromTemplates()
    {
        using (var cc = Start())
        {
            cc.ImageTemplateCollection.Add(Template("Check"));
            // The MICR overload takes the next sequence number, "1", and writes all four images
            // into the data folder.
            XCaptureItem xi = cc.DeviceGetVirtualItem(">123456789>", "Check");
            Assert.True(xi.Virtual);
            Assert.Equal(">123456789>", xi.CaptureItemData.MICR);
            Assert.Equal("1", xi.CaptureItemData.GetValue("SEQUENCE"));
            foreach (var image in new[] { xi.FrontImage1, xi.BackImage1, xi.FrontImage2, xi.BackImage2 })
                Assert.True(File.Exists(Path.Combine(Data, image.FileName)));

            var fields = new StringDictionary { { "MICR", ">2>" }, { "Amount", "5.00" } };
            // The dictionary overload takes its MICR and the Amount field from the dictionary;
            // with the final flag true the front image is named DocId + ".frontBitonal".
            xi = cc.DeviceGetVirtualItem(fields, "Check", "Check", false, new StringDictionary(), true);
            Assert.Equal(xi.DocId + ".frontBitonal", xi.FrontImage1.FileName);
            Assert.True(File.Exists(Path.Combine(Data, xi.BackImage2.FileName)));
            Assert.Equal("5.00", xi.CaptureItemData.GetValue("Amount"));
            Assert.Equal("", xi.CaptureItemData.GetValue("SEQUENCE"));
            // Neither form of the dictionary overload, with or without the final flag, sets a
            // SEQUENCE.
            Assert.Equal("", cc.DeviceGetVirtualItem(fields, "Check", "Check", false, new StringDictionary()).CaptureItemData.GetValue("SEQUENCE"));

            XCaptureItem low = cc.DeviceGetLowSpeedItem(fields);
            Assert.False(low.Virtual);
            Assert.Equal(">2>", low.CaptureItemData.MICR);
            // Naming a template not in ImageTemplateCollection throws ApplicationException.
            Assert.Throws<ApplicationException>(() => cc.DeviceGetVirtualItem(">3>", "Missing"));
        }
    }

    [Fact]
    public void VirtualDeviceFeedRendersTheImagesOfEachMicrLine()
    {
        Directory.CreateDirectory(root);
        File.WriteAllText(Path.Combine(root, "virtual.txt"), ">1>\n");
        var cc = new ControlCenter();
        Directory.CreateDirectory(Data);
        cc.Config.DataDirectory = Data;
        cc.Config.VirtualInputFilePath = Path.Combine(root, "virtual.txt");
        // Here VirtualInputFilePath names a text file of MICR lines rather than a hopper folder,
        // and images come from the front and back templates.
        cc.Config.CaptureDeviceLibrary = ControlCenter.VirtualDeviceLibrary;
        cc.ImageTemplateCollection.Add(Template("Check"));
        cc.VirtualCaptureTemplateFront = cc.VirtualCaptureTemplateBack = "Check";
        cc.newItemEvent += (s, e) => items.Add(e.Item);
        // Disposing before the asserts shows the delivered item and its files outlive the
        // ControlCenter.
        using (cc)
        {
            cc.DeviceStartUp();
            cc.DeviceStartFeed();
        }
        Assert.Equal(">1>", items[0].CaptureItemData.MICR);
        Assert.True(File.Exists(Path.Combine(Data, items[0].DocId + "f.tif")));
    }

    [Fact]
    public void ProcessedItemCarriesTheSequenceSymbolsAndImages()
    {
        Load(">1>");
        using (var cc = Start())
        {
            cc.DeviceStartFeed();
            string guid = items[0].DocId.ToString();
            // The rebuilt item keeps the DocId and image file names of the original, taking the
            // sequence number passed in.
            XCaptureItem xi = cc.DeviceGetProcessedItem(guid, ">1>", 42);
            Assert.Equal(items[0].DocId, xi.DocId);
            Assert.Equal("42", xi.CaptureItemData.GetValue("SEQUENCE"));
            Assert.Equal(items[0].FrontImage1.FileName, xi.FrontImage1.FileName);
            // Symbols passed in become item fields, and the rebuilt item is not virtual.
            xi = cc.DeviceGetProcessedItem(guid, ">1>", 43, Data, new StringDictionary { { "WorkType", "Retail" } });
            Assert.Equal("Retail", xi.CaptureItemData.GetValue("WorkType"));
            Assert.False(xi.Virtual);
            // An item kept in another folder is read with its images from the folder the caller names.
            string other = Directory.CreateDirectory(Path.Combine(root, "other")).FullName + "/";
            File.Move(Data + guid + "f.tif", other + guid + "f.tif");
            // With only the front image moved, reading from the named folder still gives the same
            // file name and new sequence.
            xi = cc.DeviceGetProcessedItem(guid, ">1>", 44, other);
            Assert.Equal("44", xi.CaptureItemData.GetValue("SEQUENCE"));
            Assert.Equal(items[0].FrontImage1.FileName, xi.FrontImage1.FileName);
        }
    }

    [Fact]
    public void DefaultDictionaryParsesTheMicrAmountAndCaptureSequence()
    {
        var cc = new ControlCenter();
        cc.Config.DeviceId = "12";
        var xi = new XCaptureItem();
        // The amount sits between the two $ signs; its "?" comes out as 0, so "00012?45" gives
        // Amount "00012045" and FormattedAmount 120.45.
        xi.CaptureItemData.MICR = ">123456789>$00012?45$";
        xi.CaptureItemData.CaptureItemFields = new[] { new XCaptureItemField("SEQUENCE", "1000000015") };
        StringDictionary d = cc.GetDefaultDictionary(xi);
        // Compared with the current culture's rendering of 120.45 so the decimal separator
        // matches.
        Assert.Equal(120.45m.ToString(), d["FormattedAmount"]);
        Assert.Equal("00012045", d["Amount"]);
        // Device id "12" is followed by "0000000015", the ten-digit sequence without its leading
        // 1; with device id "1234567" the same tail follows.
        Assert.Equal("120000000015", d["CaptureSequence"]);
        cc.Config.DeviceId = "1234567";
        Assert.Equal("12345670000000015", cc.GetDefaultDictionary(xi)["CaptureSequence"]);
        xi.CaptureItemData.MICR = ">123456789>";
        d = cc.GetDefaultDictionary(xi);
        // Without a $-delimited field, FormattedAmount is "0" and Amount is empty.
        Assert.Equal("0", d["FormattedAmount"]);
        Assert.Equal("", d["Amount"]);
    }

    [Fact]
    public void BofdEndorsementImageIsRenderedFromItsTemplate()
    {
        var cc = new ControlCenter();
        cc.ImageTemplateCollection.Add(Template("Bofd"));
        var xi = new XCaptureItem();
        xi.CaptureItemData.MICR = "$00000500$";
        using (Bitmap b = cc.CreateBOFDEndorsementImage("Bofd", xi))
            Assert.Equal(new Size(120, 40), b.Size);
        Assert.Throws<ApplicationException>(() => cc.CreateBOFDEndorsementImage("Other", xi));
    }

    [Fact]
    public void SessionSymbolsAndConfigChangesReachTheItems()
    {
        Load(">1>");
        using (var cc = Start())
        {
            // The symbol and the new starting sequence are applied by DeviceUpdateConfigChanges
            // before the feed, so the item gets WorkType "Retail" and SEQUENCE "100".
            cc.SetSymbol("WorkType", "Retail");
            cc.Config.SequenceCurrent = 100;
            Assert.True(cc.DeviceUpdateConfigChanges());
            cc.DeviceStartFeed();
            Assert.Equal("Retail", items[0].CaptureItemData.GetValue("WorkType"));
            Assert.Equal("100", items[0].CaptureItemData.GetValue("SEQUENCE"));
            // Config updates are refused with InvalidOperationException until DeviceStopFeed is
            // called.
            Assert.Throws<InvalidOperationException>(() => cc.DeviceUpdateConfigChanges());
            cc.DeviceStopFeed();
            cc.ClearSymbols();
            Assert.Equal(0, cc.GetSymbols().Count);
            Load(">2>");
            cc.DeviceStartFeed();
            Assert.Equal("", items[1].CaptureItemData.GetValue("WorkType"));
            // Cleared symbols leave the field empty, while the sequence carries on from 100 to
            // 101.
            Assert.Equal("101", items[1].CaptureItemData.GetValue("SEQUENCE"));
        }
    }

    [Fact]
    public void ApprovingASuspendedDuplicateResumesTheFeed()
    {
        // With duplicate checking on, the feed stops after delivering the first duplicate, so only
        // two of the four items arrive.
        Load(">1>", ">1>", ">2>", ">3>");
        using (var cc = Start(true))
        {
            cc.DeviceStartFeed();
            Assert.Equal(2, items.Count);
            Assert.True(items[1].Duplicate);
            // Approving with true resumes the feed, delivering >2> and >3>.
            cc.ApproveSuspendedItem(true);
            Assert.Equal(4, items.Count);
            Load(">2>", ">4>");
            cc.DeviceStartFeed();
            // The repeat of >2> is delivered as item five and then suspends the feed; declining
            // leaves >4> unfed, so the status stays HasPaper.
            cc.ApproveSuspendedItem(false);
            Assert.Equal(5, items.Count);
            Assert.Equal(XCaptureStatus.HasPaper, cc.DeviceGetStatus());
        }
    }

    [Fact]
    public void RescansAreNotDuplicates()
    {
        Load(">1>");
        using (var cc = Start(true))
        {
            cc.DeviceStartFeed();
            // The next item with this MICR is not flagged as a duplicate.
            cc.SetRescanProperties(">1>");
            Load(">1>");
            cc.DeviceStartFeed();
            Assert.False(items[1].Duplicate);
            // Admin rescan switches Config.DupChecking off, and turning it off switches it back
            // on, after which the repeat of >1> is flagged again.
            cc.SetAdminRescan(true);
            Assert.False(cc.Config.DupChecking);
            Load(">1>");
            cc.DeviceStartFeed();
            Assert.False(items[2].Duplicate);
            cc.SetAdminRescan(false);
            Assert.True(cc.Config.DupChecking);
            Load(">1>");
            cc.DeviceStartFeed();
            Assert.True(items[3].Duplicate);
        }
    }

    [Fact]
    public void CitrixOutsideASessionHasNoClientAddress()
    {
        using (var api = new CitrixApi())
        {
            // Outside a session the client address is empty and no sessions are listed.
            api.Open();
            Assert.Equal("", api.GetClientAddress());
            Assert.Empty(api.ListSessions());
        }
    }
}
