using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using Syrinex.EvvaDex;
using Syrinex.Imaging;

namespace Syrinex.Direct.Branch {
  /// <summary>
  /// this class implements an image provider that pulls images from
  /// the Capture Engine over the network; it provides caching
  /// </summary>
  public class CaptureEngineImageProvider : Syrinex.Direct.Imaging.ImageFileProviderBase {
    /// <summary>
    /// Null when the parameterless constructor is used; it must be assigned before images are
    /// fetched from the server.
    /// </summary>
    IEngineAdapter _engine = null;
    static Hashtable _appendTable = null;

    /// <summary>
    /// Built lazily with no locking, so two threads may each build a table on first use.
    /// </summary>
    protected static Hashtable FileAppendTable {
      get {
        if (_appendTable == null) {
          _appendTable = new Hashtable();
          InitFileAppendTable(_appendTable);
        }
        return _appendTable;
      }
    }

    public CaptureEngineImageProvider(IEngineAdapter engine) {
      Engine = engine;
    }

    public CaptureEngineImageProvider()  : this(null) {}
    /// <summary>
    /// Cached images go in a "servercache" subfolder under the date folder, with the name suffix
    /// from FileAppendTable.
    /// </summary>
    public override string GetFileName(ImageType type, CaptureItemBase item) {
      string[] dirs = {
        CaptureEngineCacheDirectoryInfo.DateFolder, 
        "servercache"
      };
      return AppendPathAndFileName(type, item.Id, FileAppendTable, dirs);
    }
    /// <summary>
    /// Black and colour images of one side share a suffix; their extensions (BitonalFormat,
    /// GrayscaleFormat) keep the cached files apart.
    /// </summary>
    protected static void InitFileAppendTable(Hashtable table) {
      table[ImageType.BackBitonal] = "b_cs";
      table[ImageType.BackGrayscale] = "b_cs";
      table[ImageType.FrontBitonal] = "f_cs";
      table[ImageType.FrontGrayscale] = "f_cs";
    }
    /// <summary>
    /// Serves from the local cache when present; otherwise fetches from the engine and writes the
    /// cache. A failed fetch is logged as a warning and returns null; a failed cache write is
    /// logged as a warning and the fetched bytes are returned.
    /// </summary>
    public override byte[] GetImageBytes(ImageType type, CaptureItemBase item) {
      if(File.Exists(GetPath(type, item))) {
        return base.GetImageBytes(type, item);
      }
      byte[] data = null;
      try {
        data = Engine.GetImageBytes(item.Id, type);
      } catch (Exception ex) {
        const EventLogEntryType type2 = EventLogEntryType.Warning;
        Auditor.LogEvent(ex.ToString(), type2);
        return null;
      }
      try {
        WriteImageFile(data, item, type);
      } catch (Exception ex) {
        Auditor.LogEvent(ex.ToString(), EventLogEntryType.Warning);
      }
      return data;
    }
    public override Image GetImage(ImageType type, CaptureItemBase item) {
      if(File.Exists(GetPath(type, item))) {
        return base.GetImage(type, item);
      }
      byte[] data = GetImageBytes(type, item);
      if (data == null) {
        return null;
      }
      // The stream stays open; Image.FromStream needs it for the image's lifetime.
      return Image.FromStream(new MemoryStream(data));
    }
    public IEngineAdapter Engine {
      get {
        return _engine; 
      }
      set {
        _engine = value;
      }
    }
  }
}
