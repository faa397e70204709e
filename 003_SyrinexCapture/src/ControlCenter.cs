/*
 * Drives a native check-capture device through the Device interop calls and turns what it produces
 * into XCaptureItem objects and rendered image files. DeviceStartUp gets a native handle,
 * registers a table of managed callbacks and sends Config; DeviceStartFeed and DeviceStopFeed then
 * control scanning. Each native call uses that handle. The device calls back into
 * OnNewItemHandler, OnExceptionHandler, OnDeviceTraceHandler and the duplicate-check handlers,
 * which raise newItemEvent or captureExceptionEvent. Virtual items are made by marshalling field
 * dictionaries to unmanaged memory, reading back the XML file the device writes, and rendering
 * front and back templates into TIF and JPEG files. A static duplicate checker is shared by every
 * instance, and Dispose shuts the device down, frees the callback handles and saves that checker.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Serialization;
using System.Threading;
using Syrinex.Imaging;
using Syrinex.Capture.Interop;
using Syrinex.EvvaDex.Extensions;

namespace Syrinex.Capture
{
	/// <summary>
	/// ControlCenter class
	/// </summary>
	[ComVisible(false)]
	public class ControlCenter : IDisposable
	{
		/// <summary>
		/// Duplicate checker shared by every ControlCenter in the process. StartDupChecker creates
		/// it once and Dispose(bool) clears it, so disposing one instance removes it for all the
		/// others.
		/// </summary>
		private static DuplicateChecker _dc = null;
		/// <summary>
		/// Lock object that guards creation of the shared duplicate checker.
		/// </summary>
		private static object _sync = new object();
		// CallbackTable
		private GCHandle[] _gcHandles;
		/// <summary>
		/// Set only when the native StartUp succeeds. While it is false, the feed, status and
		/// shutdown paths skip the device and return XCaptureStatus.Null.
		/// </summary>
		private bool _deviceStarted = false;
		/// <summary>
		/// Raised by a successful feed start or by any arriving item, and cleared only by a
		/// successful StopFeed. DeviceUpdateConfigChanges refuses to run while it is true.
		/// </summary>
		private bool _feedStarted = false;
		private CallbackTable _callbackTable;
		/// <summary>
		/// When false, DeviceStartUp registers an empty callback table and never starts the
		/// duplicate checker.
		/// </summary>
		private bool _registerCallbacks = true;
		public CaptureConfig Config;
		public string VirtualCaptureTemplateFront = String.Empty;
		public string VirtualCaptureTemplateBack = String.Empty;
		/// <summary>
		/// Last trace text written. Together with _dupTraceMessage it lets OnDeviceTraceHandler
		/// hold back consecutive repeats.
		/// </summary>
		private string _lastTraceMessage = null;
		private bool _dupTraceMessage = false;
		/// <summary>
		/// GUID found by the last positive duplicate search; OnGetLastDupGuid hands it to native
		/// code.
		/// </summary>
		private string _lastDupGuid = null;
		/// <summary>
		/// Handle from Device.GetNewHandle that every native call takes. It is zero before startup
		/// and after shutdown.
		/// </summary>
		private IntPtr _sortHandle;
		/// <summary>
		/// Compared by exact string with Config.CaptureDeviceLibrary to decide whether
		/// OnNewItemHandler renders template images.
		/// </summary>
		public const string VirtualDeviceLibrary = "SyrinexDevice_VirtualDevice.dll";

		public bool RegisterCallbacks
		{
			get { return _registerCallbacks; }
			set { _registerCallbacks = value; }
		}

		public ImageTemplateCollection ImageTemplateCollection
		{
			get { return _imageTemplateCollection; }
			set { _imageTemplateCollection = value; }
		}

		public bool FeedStarted
		{
			get { return _feedStarted; }
		}

		public event UserItemCaptureEvent newItemEvent;
		public event UserCaptureExceptionEvent captureExceptionEvent;

		public ImageTemplateCollection _imageTemplateCollection = new ImageTemplateCollection();
		private StringDictionary _symbols = new StringDictionary();
		private bool _deleteXCaptureItemXML = true;

		/// <summary>
		/// Changed with Interlocked by IncrementReference and DecrementReference. The finalizer
		/// only disposes when it is zero.
		/// </summary>
		public int _referenceCount = 0;

		/// <summary>
		/// One serializer per instance, reused for every item XML file read by
		/// DeserializeXCaptureItem.
		/// </summary>
		XmlSerializer xItemSerializer = new XmlSerializer(typeof(XCaptureItem));

		/// <summary>
		/// Delete the XCaptureItem XML document once it has been read.
		/// This keeps the overall disk usage of the captured items down.
		/// </summary>
		public bool DeleteXCaptureItemXML
		{
			get { return _deleteXCaptureItemXML; }
			set { _deleteXCaptureItemXML = value; }
		}
		#region Construction
		/// <summary>
		/// Fills Config with defaults through SetupOptions; no native handle exists until
		/// DeviceStartUp runs.
		/// </summary>
		public ControlCenter()
		{
			_deviceStarted = false;
			_sortHandle = IntPtr.Zero;
			VirtualCaptureTemplateFront = String.Empty;
			VirtualCaptureTemplateBack = String.Empty;
			SetupOptions();
		}
		#endregion
		#region Handlers
		private void OnNewItemHandler(string itemPath)
		{
			// An arriving item shows the device is feeding, so the flag is raised here whether or
			// not this instance started the feed.
			_feedStarted = true;

			// Get XCaptureItem object first so we know how to name the files
			XCaptureItem xi = DeserializeXCaptureItem(itemPath);

			// This section is the post-processing implementation of template rendering
			// Since we do not have info about the docId and file names until all the fields are
			// populated with the MICR data, we must wait until we receiver them from the device
			// so that we can name our virtual images
			if (Config.CaptureDeviceLibrary == VirtualDeviceLibrary && !File.Exists(Path.Combine(Config.DataDirectory, xi.FrontImage1.FileName)))
			{
				StringDictionary dictionary = new StringDictionary();
				dictionary = GetDefaultDictionary(xi);
				CreateVirtualImages(VirtualCaptureTemplateFront, VirtualCaptureTemplateBack, dictionary, xi, false);
			}

			// Raised after any rendered images are on disk, so handlers can open the files named
			// in the item.
			OnNewItem(xi);
		}

		/// <summary>
		/// Builds the symbol set used by image templates. Each listed key first gets an empty value
		/// so it is present even when nothing fills it; values then come from the MICR line, the
		/// item fields and Config, with later assignments overwriting the blanks.
		/// </summary>
		public StringDictionary GetDefaultDictionary(XCaptureItem xi)
		{
			StringDictionary symbols = new StringDictionary();

			symbols["MerchantAddress1"] = String.Empty;
			symbols["MerchantAddress2"] = String.Empty;
			symbols["MerchantAddress3"] = String.Empty;
			symbols["MerchantCity"] = String.Empty;
			symbols["MerchantState"] = String.Empty;
			symbols["MerchantCountryCode"] = String.Empty;
			symbols["MerchantContactName"] = String.Empty;
			symbols["MerchantContactPhone"] = String.Empty;
			symbols["MerchantContactFax"] = String.Empty;

			symbols["LocationAddress1"] = String.Empty;
			symbols["LocationAddress2"] = String.Empty;
			symbols["LocationAddress3"] = String.Empty;
			symbols["LocationCity"] = String.Empty;
			symbols["LocationState"] = String.Empty;
			symbols["LocationCountryCode"] = String.Empty;
			symbols["LocationContactName"] = String.Empty;
			symbols["LocationContactPhone"] = String.Empty;
			symbols["LocationContactFax"] = String.Empty;

			symbols["CaptureSequence"] = String.Empty;
			symbols["CaptureDate"] = String.Empty;
			symbols["InstitutionTR"] = String.Empty;
			symbols["InstitutionName"] = String.Empty;
			symbols["InstitutionContactPhone"] = String.Empty;
			symbols["CaptureProfileName"] = String.Empty;
			symbols["CDATE"] = String.Empty;
			symbols["MDY"] = String.Empty;
			symbols["BOFDEndorsement"] = String.Empty;
			symbols["BranchName"] = String.Empty;
			symbols["DeviceId"] = String.Empty;
			symbols["CaptureUserName"] = String.Empty;
			symbols["APILocation"] = String.Empty;
			symbols["APIOrganization"] = String.Empty;
			symbols["APIUserName"] = String.Empty;
			symbols["CashDrawer"] = String.Empty;
			symbols["ReferenceNumber"] = String.Empty;
			symbols["WorkType"] = String.Empty;
			symbols["ConstraintName"] = String.Empty;
			symbols["CustomID1"] = String.Empty;
			symbols["CustomID2"] = String.Empty;


			//
			// Parse relevant MICR information from supplied MICR
			//
			string strMicr = string.Empty;
			string strMicrWithDecimalPoint = string.Empty;
			string strCheckNbr = string.Empty;

			// The end of the MICR line may contain the sucessful check amount detection $xxyy?
			decimal nAmount = new Decimal();

			if (String.IsNullOrEmpty(xi.CaptureItemData.MICR) != true)
			{
				// Example: a MICR ending "$0000012345$" splits so that s[1] is "0000012345". With
				// '?' read failures turned into '0' and a point placed before the last two digits,
				// this becomes "00000123.45", which parses as 123.45. With fewer than three
				// pieces, Amount stays empty and FormattedAmount stays 0.
				string[] s = xi.CaptureItemData.MICR.Split(new Char[] { '$' });
				if (s.Length > 2)
				{
					strMicr = s[1];
					if (!String.IsNullOrEmpty(strMicr))
					{
						// Replace failed reads '?' with zeros
						strMicr = strMicr.Replace('?', '0');

						// Parse out the amount into a numeric field
						// we want decimal positions
						strMicrWithDecimalPoint =
							strMicr.Substring(0, strMicr.Length - 2) +
							"." +
							strMicr.Substring(strMicr.Length - 2, 2);

						Decimal.TryParse(strMicrWithDecimalPoint, out nAmount);
					}
				}
			}


			// FormattedAmount is the parsed decimal; Amount is the raw digits after the '?'
			// replacement.
			symbols["FormattedAmount"] = nAmount.ToString();
			symbols["Amount"] = strMicr;
			symbols["MicrAccount"] = xi.CaptureItemData.MICR;
			symbols["Account"] = xi.CaptureItemData.GetValue("Account");	
			symbols["MicrAuxOnUs"] = xi.CaptureItemData.GetValue("MicrAuxOnUs");
			symbols["MicrOnUsA"] = xi.CaptureItemData.GetValue("MicrOnUsA");
			symbols["MicrOnUsB"] = xi.CaptureItemData.GetValue("MicrOnUsB");
			symbols["MicrOnUsC"] = xi.CaptureItemData.GetValue("MicrOnUsC");
			symbols["ItemTypeName"] = xi.CaptureItemData.GetValue("ItemTypeName");
			symbols["RoutingNumber"] = xi.CaptureItemData.GetValue("RoutingNumber");

			// API/Driver region

			symbols["MerchantName"] = Config.MerchantName;

			//According to the specification
			//Capture sequence should contains 17 digits=7(deviceId) + 10(sequenceLength).
			int length = (Int32)Config.SequenceLength;
			//Return 0 if deviceId is empty.
			double deviceId = (Config.DeviceId != String.Empty ? Convert.ToDouble(Config.DeviceId) : 0);
			decimal diviceIdDigitsBase = (decimal)deviceId * (decimal)Math.Pow(10, length);
			string sequence = xi.CaptureItemData.GetValue("SEQUENCE");
			// An empty SEQUENCE field counts as sequence 0.
			if (sequence == String.Empty)
				sequence = "0";
			//Every lane/device can process 999999999 item, it implies the 1000000000 item of the lane/device will start with count 1.
			decimal captureSequenceDigits = diviceIdDigitsBase + (decimal)(Convert.ToDouble(sequence) % Math.Pow(10, length - 1));
			symbols["CaptureSequence"] = captureSequenceDigits.ToString();

			symbols["CaptureDate"] = xi.CaptureItemData.GetValue("TIME2");
			symbols["InstitutionTR"] = Config.InstitutionTR;
			symbols["InstitutionName"] = Config.InstitutionName;
			symbols["InstitutionContactPhone"] = Config.InstitutionContactPhone;
			symbols["BOFDEndorsement"] = Config.BOFDEndorsementType.ToString();

			// Capture profile
			symbols["CaptureProfileName"] = Config.CaptureProfileName;
			symbols["CDATE"] = Config.CDATE;
			symbols["MDY"] = Config.MDY;
			symbols["BranchName"] = Config.BranchName;
			symbols["DeviceId"] = Config.DeviceId;
			symbols["CaptureUserName"] = Config.CaptureUserName;
			symbols["APILocation"] = Config.APILocation;
			symbols["APIOrganization"] = Config.APIOrganization;
			symbols["APIUserName"] = Config.APIUserName;
			symbols["CashDrawer"] = Config.CashDrawer;
			symbols["ReferenceNumber"] = Config.ReferenceNumber;
			symbols["WorkType"] = Config.WorkType;
			symbols["ConstraintName"] = Config.ConstraintName;
			symbols["CustomID1"] = Config.CustomID1;
			symbols["CustomID2"] = Config.CustomID2;

			return symbols;
		}

		/// <summary>
		/// Returns true when the MICR is already in the shared history. A new MICR is inserted with
		/// its GUID and a shortened directory; a known one stores the matching GUID for
		/// OnGetLastDupGuid. The shared checker must already exist, which StartDupChecker ensures
		/// when DupChecking is on.
		/// </summary>
		public bool DeviceDuplicateHistoryIsDuplicate(string micr, string guid)
		{
			string dupDirectory = "";
			// DuplicateItemDirectory takes precedence when set; otherwise the data directory is
			// recorded.
			if (!String.IsNullOrEmpty(DuplicateItemDirectory))
				dupDirectory = DuplicateItemDirectory;
			else
				dupDirectory = Config.DataDirectory;

			string[] strSplitFilePath = dupDirectory.Split(new Char[] { '\\', '/' });
			int nStringElements = 0;
			nStringElements = strSplitFilePath.GetLength(0);
			// Keeps only the last two path segments, joined by the separator: for
			// "C:\\data\\lane1\\items\\" the split ends with an empty element, so this yields
			// "lane1\\items". A directory with fewer than three segments makes the index negative
			// and throws.
			dupDirectory = Path.Combine(strSplitFilePath[nStringElements - 3], strSplitFilePath[nStringElements - 2]);

			// Make call to Interop Duplicate Checker implementation
			bool res = _dc.Search(micr);
			// Only first sightings are inserted, so the history keeps the GUID and directory of
			// the original item rather than of its duplicates.
			if (!res)
			{
				_dc.Insert(micr, guid, dupDirectory);
			}
			else
			{
				// Stores the GUID the checker reports for its current index, ready for the native
				// side to fetch through OnGetLastDupGuid.
				_lastDupGuid = _dc.DupChecker.GetGUID(_dc.DupChecker.IndexList[_dc._insertIndex]);
			}

			return res;
		}

		/// <summary>
		/// Native callback. The &amp;&amp; short-circuits, so no search or insert happens while
		/// DupChecking is off, for example during an admin rescan.
		/// </summary>
		private bool OnDuplicateCheckHandler(string MICR, string GUID)
		{
			// If DupCheckEnabled is false in the request and
			// the admin options for capture library, then
			// do not check for a duplicate item
			return Config.DupChecking && DeviceDuplicateHistoryIsDuplicate(MICR, GUID);
		}

		/// <summary>
		/// Native callback. It copies the last duplicate GUID into unmanaged ANSI memory that this
		/// method does not free; a null GUID yields IntPtr.Zero.
		/// </summary>
		private IntPtr OnGetLastDupGuid()
		{
			IntPtr guid = Marshal.StringToHGlobalAnsi(_lastDupGuid);
			return guid;
		}

		/// <summary>
		/// Implements general exception handling policy
		/// </summary>
		/// <param name="cexIndex"></param>
		private void OnExceptionHandler(int cexIndex)
		{
			// If we cannot load a referenced device capture library,
			// then we throw an application exception
			XCaptureStatus cex = (XCaptureStatus)cexIndex;
			// The status arrives from native code as an int. DeviceReferenceNull is thrown from
			// inside the callback, while every other status goes to captureExceptionEvent.
			if (cex == XCaptureStatus.DeviceReferenceNull)
			{
				throw new ApplicationException("The device reference is null");
			}

			OnException(cex);
		}

		/// <summary>
		/// Writes device trace messages, collapsing repeated messages
		/// </summary>
		/// <param name="traceInfo"></param>
		/// <returns></returns>
		private int OnDeviceTraceHandler(string traceInfo)
		{
			// Comparing against a null last message returns nonzero, so the first message is
			// always written. Identical consecutive messages are not written; the next different
			// message is preceded by a note that the previous one repeated.
			if (traceInfo.CompareTo(_lastTraceMessage) == 0)
			{
				_dupTraceMessage = true;
			}
			else
			{
				string dateTime = DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss");
				if (_dupTraceMessage == true)
				{
					Trace.WriteLine("Previous message occured multiple times");
					Trace.WriteLine(String.Format("UTI: [{0}] : {1}", dateTime, traceInfo));
				}
				else
				{
					Trace.WriteLine(String.Format("UTI: [{0}] : {1}", dateTime, traceInfo));
				}
				_lastTraceMessage = traceInfo;
				_dupTraceMessage = false;
			}
			// The native caller always receives 1.
			return 1;
		}

		/// <summary>
		/// Raises newItemEvent only when a handler is attached; derived classes may override it.
		/// </summary>
		protected virtual void OnNewItem(XCaptureItem item)
		{
			XCaptureItemEventArgs e = new XCaptureItemEventArgs(item);
			if (newItemEvent != null)
			{
				newItemEvent(this, e);
			}
		}

		/// <summary>
		/// Reached from native callbacks and also from startup, feed and image-conversion failures,
		/// so handlers can run on either the device's callback path or the caller's thread.
		/// </summary>
		protected virtual void OnException(XCaptureStatus cex)
		{
			XCaptureExceptionEventArgs e = new XCaptureExceptionEventArgs(cex);
			if (captureExceptionEvent != null)
			{
				captureExceptionEvent(this, e);
			}
		}

		#endregion

		// Current method simply calls SetSymbol on all symbols and then
		// resets symbols collection
		public void ClearSymbols()
		{
			// The local cache is the only record of which symbols were sent, so each one is
			// blanked on the device before the cache is emptied.
			foreach (string key in _symbols.Keys)
			{
				Device.SetSymbol(_sortHandle, key, "");
			}

			_symbols.Clear();
		}

		#region Reference Counting
		public void IncrementReference()
		{
			Interlocked.Increment(ref _referenceCount);
		}

		/// <summary>
		/// Disposes the object once the last reference is released.
		/// </summary>
		public void DecrementReference()
		{
			// Dispose runs on the call that brings the count to zero. A decrement without a
			// matching increment drives the count negative, and then neither this method nor the
			// finalizer disposes.
			if (Interlocked.Decrement(ref _referenceCount) == 0)
			{
				Dispose();
			}
		}
		#endregion

		/// <summary>
		/// Caches the value before forwarding it, so DeviceUpdateConfigChanges can replay the value
		/// and ClearSymbols can blank it later. Returns the device's result code.
		/// </summary>
		public int SetSymbol(string fieldName, string fieldValue)
		{
			_symbols[fieldName] = fieldValue;
			return Device.SetSymbol(_sortHandle, fieldName, fieldValue);
		}

		/// <summary>
		/// Returns the live cache itself. Edits made through it reach the device only when
		/// DeviceUpdateConfigChanges replays them.
		/// </summary>
		public StringDictionary GetSymbols()
		{
			return _symbols;
		}

		/// <summary>
		/// Brings the device up once. The order is: check the data directory and config, build the
		/// callbacks, get a handle, register the callbacks, create the duplicate checker, send
		/// Config and start. A second call while started does nothing and returns Null.
		/// </summary>
		public XCaptureStatus DeviceStartUp()
		{
			XCaptureStatus status = XCaptureStatus.Null;

			if (_deviceStarted == false)
			{
				if (Directory.Exists(Config.DataDirectory) == false)
				{
					throw new DirectoryNotFoundException("Directory does not exist");
				}

				// Throws before any native work if SequenceMax or SequenceWarn has more digits
				// than SequenceLength allows.
				CheckConfigValues();

				if (_registerCallbacks == true)
				{
					SetupCallbacks();
				}
				else
				{
					// An empty table is still registered, so the native side always receives a
					// table.
					_callbackTable = new CallbackTable();
				}

				// Get a handle for calls to capture device library API
				// for requests to the Cassette sorter
				_sortHandle = Device.GetNewHandle();
				// The handle must exist before the callback table and config can be attached to
				// it.
				Device.RegisterCallbackTable(_sortHandle, _callbackTable, _registerCallbacks);
				if (_registerCallbacks == true)
				{
					// Create duplicate checker as needed
					StartDupChecker();
				}

				// StartUp is only attempted when SetConfig returns 0, which this code treats as
				// success.
				status = (XCaptureStatus)Device.SetConfig(_sortHandle, Config);

				if (0 == status)
				{
					status = (XCaptureStatus)Device.StartUp(_sortHandle);
				}

				// Each failure clears the started flag and calls Dispose(true), which frees the
				// callback handles and saves and drops the shared duplicate checker. Library and
				// sort-pattern load failures throw; other nonzero statuses go to
				// captureExceptionEvent and are returned.
				if (status == XCaptureStatus.DeviceLoadFailure)
				{
					_deviceStarted = false;

					// Cleanup and release previous references
					Dispose(true);

					throw new XCaptureStatusException(
						String.Format("Device Library Load Failure : Could not load [{0}]",
						Config.CaptureDeviceLibrary), status);
				}
				if (status == XCaptureStatus.SortPatternLoadFailure)
				{
					_deviceStarted = false;

					// Cleanup and release previous references
					Dispose(true);

					throw new XCaptureStatusException(
						String.Format("Sort Pattern Load Failure : Could not load pattern [{0}]",
						Config.SortPattern), status);
				}
				else if (status == XCaptureStatus.NoInkCartridge)
				{
					_deviceStarted = false;

					// Cleanup and release previous references
					Dispose(true);

					OnException(status);
				}
				else if (status != 0)
				{
					_deviceStarted = false;

					// Cleanup and release previous references
					Dispose(true);

					OnException(status);
				}
				else
				{
					_deviceStarted = true;
				}
			}

			return status;
		}

		/// <summary>
		/// Starts scanning with or without native sequence numbering. It does nothing and returns
		/// Null unless DeviceStartUp succeeded.
		/// </summary>
		public XCaptureStatus DeviceStartFeed(Boolean autoSequence)
		{
			XCaptureStatus status = XCaptureStatus.Null;

			if (_deviceStarted == true)
			{
				if (autoSequence == true)
				{
					status = (XCaptureStatus)Device.StartFeed(_sortHandle);
				}
				else
				{
					status = (XCaptureStatus)Device.StartFeedNoSequence(_sortHandle);
				}

				if (status == 0)
				{
					_feedStarted = true;
				}
				else
				{
					// DeviceReferenceNull throws. Other failures are raised as events and
					// returned, and the feed flag is left unchanged.
					if (status == XCaptureStatus.DeviceReferenceNull)
					{
						throw new XCaptureStatusException("Device Library Reference is NULL", status);
					}
					else if (status != 0)
					{
						OnException(status);
					}
				}
			}

			return status;
		}

		public XCaptureStatus DeviceStartFeed()
		{
			return DeviceStartFeed(true);
		}

		/// <summary>
		/// Clears the feed flag only when the native StopFeed returns 0.
		/// </summary>
		public XCaptureStatus DeviceStopFeed()
		{
			XCaptureStatus status = XCaptureStatus.Null;

			if (_deviceStarted == true)
			{
				status = (XCaptureStatus)Device.StopFeed(_sortHandle);

				if (status == XCaptureStatus.DeviceReferenceNull)
				{
					throw new ApplicationException("Device Library Reference is NULL");
				}
				else if (status != 0)
				{
					OnException(status);
				}
				else
				{
					_feedStarted = false;
				}
			}

			return status;
		}

		/// <summary>
		/// Returns Null without calling native code when not started; Dispose relies on this to
		/// skip stopping the feed.
		/// </summary>
		public XCaptureStatus DeviceGetStatus()
		{
			XCaptureStatus status = XCaptureStatus.Null;

			if (_deviceStarted == true)
			{
				status = (XCaptureStatus)Device.GetStatus(_sortHandle);
			}

			// May need to return an object some day
			return status;
		}

		/// <summary>
		/// Uses the same template for both sides, with auto sequencing and an empty template
		/// dictionary.
		/// </summary>
		public XCaptureItem DeviceGetVirtualItem(string MICR, string templateName)
		{
			return DeviceGetVirtualItem(MICR, templateName, templateName, true);
		}

		public XCaptureItem DeviceGetVirtualItem(string MICR, string frontTemplateName, string backTemplateName, bool autoSequence)
		{
			StringDictionary templateDictionary = new StringDictionary();
			return DeviceGetVirtualItem(MICR, frontTemplateName, backTemplateName, autoSequence, templateDictionary);
		}

		public XCaptureItem DeviceGetVirtualItem(string MICR, string frontTemplateName, string backTemplateName, StringDictionary templateDictionary)
		{
			return DeviceGetVirtualItem(MICR, frontTemplateName, backTemplateName, true/*autosequence*/, templateDictionary);
		}

		/// <summary>
		/// The native call writes the path of the new item's XML file into the 256-character
		/// buffer. The item is read from that file, and images are rendered into
		/// Config.DataDirectory with the tif and jpg naming.
		/// </summary>
		public XCaptureItem DeviceGetVirtualItem(string MICR, string frontTemplateName, string backTemplateName, Boolean autoSequence, StringDictionary templateDictionary)
		{
			StringBuilder dataDir = new StringBuilder(256);
			XCaptureItem xi = null;

			if (autoSequence == true)
			{
				Device.GetVirtualItem(_sortHandle, MICR, dataDir);
			}
			else
			{
				Device.GetVirtualItemNoSequence(_sortHandle, MICR, dataDir);
			}

			xi = DeserializeXCaptureItem(dataDir.ToString());
			CreateVirtualImages(frontTemplateName, backTemplateName, templateDictionary, xi, false);

			return xi;
		}

		public XCaptureItem DeviceGetVirtualItem(StringDictionary itemDictionary, string frontTemplateName, string backTemplateName, Boolean autoSequence, StringDictionary templateDictionary)
		{
			// This overload passes its autoSequence argument on, with server naming off.
			return DeviceGetVirtualItem(itemDictionary, frontTemplateName, backTemplateName, autoSequence, templateDictionary, false);
		}

		/// <summary>
		/// The incoming itemPath text, when non-empty, is used as the directory for rendered
		/// images. The builder is replaced by a 260-character copy, which the native call
		/// overwrites with the item XML path.
		/// </summary>
		public XCaptureItem DeviceGetVirtualItem(
			StringDictionary itemDictionary, string frontTemplateName, string backTemplateName,
			Boolean autoSequence, StringDictionary templateDictionary, Boolean serverImageNamingStyle, StringBuilder itemPath)
		{
			XCaptureItem xi = null;
			string tempItemPath = itemPath.ToString();
			itemPath = new StringBuilder(tempItemPath, 260);

			XCaptureItemField[] itemfields = new XCaptureItemField[itemDictionary.Count];
			IntPtr[] itemfieldsArray = new IntPtr[itemDictionary.Count];

			int i = 0;
			// Marshal each item field to unmanaged memory
			foreach (System.Collections.DictionaryEntry d in itemDictionary)
			{
				if (d.Key != null)
				{
					itemfields[i] = new XCaptureItemField(d.Key.ToString(), (d.Value == null) ? String.Empty : d.Value.ToString());
					itemfieldsArray[i] = Marshal.AllocHGlobal(Marshal.SizeOf(itemfields[i]));
					Marshal.StructureToPtr(itemfields[i], itemfieldsArray[i], false);

					++i;
				}
			}

			if (autoSequence == true)
			{
				Device.GetVirtualItemPredefined(_sortHandle, itemfieldsArray, itemfieldsArray.Length, itemPath);
			}
			else
			{
				Device.GetVirtualItemPredefinedNoSequence(_sortHandle, itemfieldsArray, itemfieldsArray.Length, itemPath);
			}

			// cleanup structure pointers
			foreach (IntPtr p in itemfieldsArray)
			{
				Marshal.FreeHGlobal(p);
			}

			xi = DeserializeXCaptureItem(itemPath.ToString());
			// A caller-supplied directory receives the images; otherwise Config.DataDirectory
			// does.
			if (tempItemPath != null && tempItemPath.Length > 0)
				CreateVirtualImages(frontTemplateName, backTemplateName, templateDictionary, xi, serverImageNamingStyle, tempItemPath.ToString());
			else
				CreateVirtualImages(frontTemplateName, backTemplateName, templateDictionary, xi, serverImageNamingStyle);

			return xi;
		}

		public XCaptureItem DeviceGetVirtualItem(
			StringDictionary itemDictionary, string frontTemplateName, string backTemplateName,
			Boolean autoSequence, StringDictionary templateDictionary, Boolean serverImageNamingStyle)
		{
			return DeviceGetVirtualItem(itemDictionary, frontTemplateName, backTemplateName, autoSequence, templateDictionary, serverImageNamingStyle, new StringBuilder(256));
		}

		/// <summary>
		/// Builds an item from supplied fields using the no-sequence native call. No images are
		/// rendered, and the item is marked as not virtual.
		/// </summary>
		public XCaptureItem DeviceGetLowSpeedItem(StringDictionary itemDictionary)
		{
			StringBuilder dataDir = new StringBuilder(256);
			XCaptureItem xi = null;
			XCaptureItemField[] itemfields = new XCaptureItemField[itemDictionary.Count];
			IntPtr[] itemfieldsArray = new IntPtr[itemDictionary.Count];

			int i = 0;
			foreach (System.Collections.DictionaryEntry d in itemDictionary)
			{
				itemfields[i] = new XCaptureItemField(d.Key.ToString(), (d.Value == null) ? String.Empty : d.Value.ToString());
				itemfieldsArray[i] = Marshal.AllocHGlobal(Marshal.SizeOf(itemfields[i]));
				Marshal.StructureToPtr(itemfields[i], itemfieldsArray[i], false);

				++i;
			}

			Device.GetVirtualItemPredefinedNoSequence(_sortHandle, itemfieldsArray, itemfieldsArray.Length, dataDir);

			// cleanup structure pointers
			foreach (IntPtr p in itemfieldsArray)
			{
				Marshal.FreeHGlobal(p);
			}

			// Create item in XCaptureItem object
			xi = DeserializeXCaptureItem(dataDir.ToString());
			xi.Virtual = false;

			return xi;
		}

		/// <summary>
		/// Gets the processed item from the configured data directory.
		/// </summary>
		public XCaptureItem DeviceGetProcessedItem(string guid, string micr, double sequence)
		{
			return DeviceGetProcessedItem(guid, micr, sequence, Config.DataDirectory);
		}
		/// <summary>
		/// Gets the processed item from the given directory.
		/// </summary>
		public XCaptureItem DeviceGetProcessedItem(string guid, string micr, double sequence, string itemPath)
		{
			// A null dictionary selects the plain native GetProcessedItem call instead of the
			// symbol-carrying one.
			return DeviceGetProcessedItem(guid, micr, sequence, itemPath, null);
		}
		/// <summary>
		/// This overload provides context for business rules applied by the
		/// constraint engine.  By supplying additional symbols as the item is
		/// being committed, each committed item can be attached to the
		/// appropriate rule set.
		/// </summary>
		public XCaptureItem DeviceGetProcessedItem(string guid, string micr, double sequence, string itemPath, StringDictionary symbolsDictionary)
		{
			XCaptureItem xi = null;

			// Makes the dictionary available for business logic
			if (symbolsDictionary != null)
			{
				XCaptureItemField[] itemfields = new XCaptureItemField[symbolsDictionary.Count];
				IntPtr[] itemfieldsArray = new IntPtr[symbolsDictionary.Count];

				int i = 0;
				// Marshal each symbol to unmanaged memory
				foreach (System.Collections.DictionaryEntry d in symbolsDictionary)
				{
					if (d.Key != null)
					{
						itemfields[i] = new XCaptureItemField(d.Key.ToString(), (d.Value == null) ? String.Empty : d.Value.ToString());
						itemfieldsArray[i] = Marshal.AllocHGlobal(Marshal.SizeOf(itemfields[i]));
						Marshal.StructureToPtr(itemfields[i], itemfieldsArray[i], false);

						++i;
					}
				}

				// The Ex call passes the symbols so the native side can apply rule sets to the
				// committed item.
				Interop.Device.GetProcessedItemEx(_sortHandle, guid, micr, sequence, itemPath, itemfieldsArray, itemfieldsArray.Length);

				// cleanup structure pointers
				foreach (IntPtr p in itemfieldsArray)
				{
					Marshal.FreeHGlobal(p);
				}
			}
			else
			{
				Interop.Device.GetProcessedItem(_sortHandle, guid, micr, sequence, itemPath);
			}



			// Append relevant path information to supplied path parameter
			itemPath = itemPath + guid + ".xml";

			// itemPath must end with a separator because the GUID is appended directly:
			// "C:\\items\\" and "abc" give "C:\\items\\abc.xml".
			xi = DeserializeXCaptureItem(itemPath);
			xi.Virtual = false;

			return xi;
		}

		/// <summary>
		/// The duplicate-history queries return false or an empty string when no shared checker
		/// exists.
		/// </summary>
		public bool DeviceDuplicateHistoryRemoveByGuid(string GUID)
		{
			if (_dc == null)
			{
				return false;
			}
			return _dc.DupChecker.RemoveByGuid(GUID);
		}

		public string DeviceDuplicateHistoryGetItemID(string MICR)
		{
			if (_dc == null)
			{
				return "";
			}
			return _dc.DupChecker.DeviceDuplicateHistoryGetItemID(MICR);
		}

		public string DeviceDuplicateHistoryGetDataDirectory(string MICR)
		{
			if (_dc == null)
			{
				return "";
			}
			return _dc.DupChecker.DeviceDuplicateHistoryGetDataDirectory(MICR);
		}

		/// <summary>
		/// Re-sends Config and replays every cached symbol, but only when started and not feeding.
		/// It throws while a feed runs and returns false when the device was never started.
		/// </summary>
		public bool DeviceUpdateConfigChanges()
		{
			if (_feedStarted == false && _deviceStarted == true)
			{
				Interop.Device.SetConfig(_sortHandle, Config);
				foreach (string key in _symbols.Keys)
				{
					Device.SetSymbol(_sortHandle, key, _symbols[key]);
				}

				return true;
			}
			else if (_feedStarted == true)
			{
				throw new InvalidOperationException("Cannot update conifiguration while scanning");
			}

			return false;
		}

		/// <summary>
		/// Any exception, including one from a missing checker, is reported as false.
		/// </summary>
		public bool DeviceDuplicateHistoryReset()
		{
			try
			{
				_dc.DupChecker.Reset();
			}
			catch
			{
				return false;
			}

			return true;
		}
		#region Setup/Teardown
		/// <summary>
		/// private method setting up callbacks for this object
		/// </summary>
		private void SetupCallbacks()
		{
			// The delegates are held in GCHandles so the garbage collector keeps them alive while
			// native code holds their function pointers; Dispose(bool) frees them. The fixed
			// indices 0 to 4 need the table size to be at least five.
			_callbackTable = new CallbackTable(true);
			_callbackTable.OnNewItem = new ItemCaptureEvent(OnNewItemHandler);
			_callbackTable.OnException = new ExceptionCaptureEvent(OnExceptionHandler);
			_callbackTable.OnDuplicateCheck = new DuplicateCheckEvent(OnDuplicateCheckHandler);
			_callbackTable.OnDeviceTrace = new DeviceTraceEvent(OnDeviceTraceHandler);
			_callbackTable.OnGetLastDupGuid = new GetLastDupGuidEvent(OnGetLastDupGuid);

			_gcHandles = new GCHandle[_callbackTable.size];
			_gcHandles[0] = GCHandle.Alloc(_callbackTable.OnNewItem);
			_gcHandles[1] = GCHandle.Alloc(_callbackTable.OnDuplicateCheck);
			_gcHandles[2] = GCHandle.Alloc(_callbackTable.OnException);
			_gcHandles[3] = GCHandle.Alloc(_callbackTable.OnDeviceTrace);
			_gcHandles[4] = GCHandle.Alloc(_callbackTable.OnGetLastDupGuid);
		}

		/// <summary>
		/// Sets the defaults, including SequenceLength 10, which GetDefaultDictionary and
		/// CheckConfigValues use for sequence arithmetic.
		/// </summary>
		private void SetupOptions()
		{
			Config.Institution = string.Empty;
			Config.VisionPath			= @"C:\";
			Config.ProcessDate			= string.Empty;

			Config.CaptureDeviceLibrary = string.Empty;
			
			Config.SequenceExpression	= string.Empty;
			Config.DataDirectory		= string.Empty;
			Config.ConfigFilesDirectory = string.Empty;
			Config.EndorsementLine1		= string.Empty;
			Config.EndorsementLine2		= string.Empty;
			Config.EndorsementLine3		= string.Empty;

			Config.SequenceLength		= 10;
			Config.VirtualInputFilePath = string.Empty;
			Config.VirtualDeviceCapture = false;
			Config.VirtualDeviceCaptureGui = false; // Optional parameter for virtual display of endorsement
			Config.ContinuousFeed		= true;
		}

		/// <summary>
		/// Uses double-checked locking, so concurrent startups create only one checker. The first
		/// instance's DupCheckingDirectory and history size decide the checker's settings, and a
		/// history size is only applied when it is positive.
		/// </summary>
		private void StartDupChecker()
		{
			// Create dup checker object
			// All settings should be specified
			// Note that dup checker is a static object and should only
			// be instansiated once. This prevents reinstantion of a
			// second instance of a dup checker.
			if (Config.DupChecking == true && _dc == null)
			{
				lock (_sync)
				{
					if (_dc == null)
					{
						// this is a static object, should only be instansiated once
						_dc = new DuplicateChecker();
						_dc.SetHistoryPath(Config.DupCheckingDirectory);
						_dc.Initialize();
						if (Config.DupCheckingHistorySize > 0)
						{
							_dc.SetHistorySize(Config.DupCheckingHistorySize);
						}
					}
				}
			}
		}
		#endregion
		/// <summary>
		/// Copies into the dictionary each item field whose key matches a template key, ignoring
		/// case, stored under the field's own key. It changes the passed dictionary and returns
		/// that same object.
		/// </summary>
		public StringDictionary PopulateImageTemplateDictionary(string[] keys, XCaptureItem xi, StringDictionary dictionary)
		{
			//
			// Update item dictionary with the item fields named by the template keys
			//
			foreach (XCaptureItemField item in xi.CaptureItemData.CaptureItemFields)
			{
				foreach (string key in keys)
				{
					if (String.Compare(item.Key, key, true) == 0)
					{
						dictionary[item.Key] = item.Value;
					}
				}
			}

			return dictionary;
		}

		#region Misc Support
		/// <summary>
		/// Validates the path, reads the item, and then optionally deletes the XML file. Deletion
		/// failures are traced and never thrown.
		/// </summary>
		private XCaptureItem DeserializeXCaptureItem(string itemPath)
		{
			string path = IoExtensions.ThrowIfNotValidFilePath(itemPath);
			XCaptureItem xi;

			using (Stream xmlStream = new FileStream(path, FileMode.Open))
			{
				xi = (XCaptureItem)xItemSerializer.Deserialize(xmlStream);
			}

			// The xml only repeats what we already have from the device, so remove it
			if (_deleteXCaptureItemXML == true)
			{
				// The loop allows at most two delete attempts: i is 1, then 0.
				for (int i = 1; i > -1; i--)
				{
					try
					{
						File.Delete(path);
					}
					catch (Exception ex)
					{
						Trace.WriteLine("Error deleting " + path + " due to " + ex.ToString(), "Exception");
						continue;
					}
					break;
				}
			}

			return xi;
		}

		/// <summary>
		/// Renders using the default symbols with matching item fields laid over them. It throws
		/// when the template name is unknown.
		/// </summary>
		public Bitmap CreateBOFDEndorsementImage(string TemplateName, XCaptureItem xi)
		{
			if (_imageTemplateCollection[TemplateName] == null)
			{
				throw new ApplicationException("The supplied BOFD" +
					" template name [" + TemplateName + "]" +
					" is not present in the template collection");
			}

			StringDictionary dictionary = new StringDictionary();
			dictionary = GetDefaultDictionary(xi);
			dictionary = PopulateImageTemplateDictionary(_imageTemplateCollection[TemplateName].GetDynamicKeys(), xi, dictionary);
			Bitmap bit = (Bitmap)_imageTemplateCollection[TemplateName].RenderImage(dictionary);

			return bit;
		}
		/// <summary>
		/// Renders the caller's dictionary as given, with no default symbols or item fields added.
		/// </summary>
		public Bitmap CreateBOFDEndorsementImage(StringDictionary templateDictionary, string TemplateName, XCaptureItem xi)
		{
			if (_imageTemplateCollection[TemplateName] == null)
			{
				throw new ApplicationException("The supplied BOFD" +
					" template name [" + TemplateName + "]" +
					" is not present in the template collection");
			}

			Bitmap bit = (Bitmap)_imageTemplateCollection[TemplateName].RenderImage(templateDictionary);

			return bit;
		}

		/// <summary>
		/// Renders front and back templates to temporary BMPs in dataDir, converts each to a
		/// bitonal and a grayscale file, and deletes the BMPs. Item fields named by either template
		/// are merged into templateDictionary, and the image file names are written into xi.
		/// </summary>
		private void CreateVirtualImages(
			string frontTemplateName, 
			string backTemplateName, 
			StringDictionary templateDictionary, 
			XCaptureItem xi, 
			bool serverImageNamingStyle,
			string dataDir)
		{
			if (_imageTemplateCollection[frontTemplateName] == null)
			{
				throw new ApplicationException("The supplied front" +
					" template name [" + frontTemplateName + "]" +
					" is not present in the template collection");
			}

			// The back template is required only when blank rear images are disabled.
			if (!Config.EnableBlankRearImage && _imageTemplateCollection[backTemplateName] == null)
			{
				throw new ApplicationException("The supplied back" +
					" template name [" + backTemplateName + "]" +
					" is not present in the template collection");
			}

			templateDictionary = PopulateImageTemplateDictionary(_imageTemplateCollection[frontTemplateName].GetDynamicKeys(), xi, templateDictionary);
			templateDictionary = PopulateImageTemplateDictionary(_imageTemplateCollection[backTemplateName].GetDynamicKeys(), xi, templateDictionary);

			// Example for DocId 17: server naming gives "17.frontBitonal", "17.backBitonal",
			// "17.frontGrayscale" and "17.backGrayscale". Otherwise the names are "17f.tif",
			// "17b.tif", "17f.jpg" and "17b.jpg".
			if (serverImageNamingStyle == true)
			{
				xi.FrontImage1.FileName = xi.DocId + ".frontBitonal";
				xi.BackImage1.FileName = xi.DocId + ".backBitonal";
				xi.FrontImage2.FileName = xi.DocId + ".frontGrayscale";
				xi.BackImage2.FileName = xi.DocId + ".backGrayscale";
			}
			else
			{
				xi.FrontImage1.FileName = xi.DocId.ToString() + "f.tif";
				xi.BackImage1.FileName = xi.DocId.ToString() + "b.tif";
				xi.FrontImage2.FileName = xi.DocId.ToString() + "f.jpg";
				xi.BackImage2.FileName = xi.DocId.ToString() + "b.jpg";
			}

			// Generate BMP images from template to files so they can be pass
			// to the ImageUtility functions quickly.
			string fileName = IoExtensions.ThrowIfNotValidFilePath(Path.Combine(dataDir, xi.DocId.ToString() + "f.bmp"));
			// The temporary BMPs for DocId 17 are "17f.bmp" and "17b.bmp" in dataDir, and the path
			// check throws before anything is rendered if either is not valid.
			string fileName1 = IoExtensions.ThrowIfNotValidFilePath(Path.Combine(dataDir, xi.DocId.ToString() + "b.bmp"));
			using (Bitmap bitFront = (Bitmap)_imageTemplateCollection[frontTemplateName].RenderImage(templateDictionary))
			{
				bitFront.Save(fileName);
			}

			var rearImageTemplate = _imageTemplateCollection[backTemplateName];
			// A blank rear uses a copy of the front template with all elements removed. It is
			// cached under "blank_" plus the front name, so the copy is made once per collection.
			if (Config.EnableBlankRearImage)
			{
				if (_imageTemplateCollection["blank_" + frontTemplateName] == null)
				{
					rearImageTemplate = (ImageTemplate)_imageTemplateCollection[frontTemplateName].Clone();
					rearImageTemplate.Elements.Clear();
					rearImageTemplate.Name = "blank_" + frontTemplateName;
					_imageTemplateCollection.Add(rearImageTemplate);
				}

				rearImageTemplate = _imageTemplateCollection["blank_" + frontTemplateName];
			}
		
			using (Bitmap bitRear = (Bitmap)rearImageTemplate.RenderImage(templateDictionary))
			{
				bitRear.Save(fileName1);
			}

			// A missing imaging DLL is reported as UnableToLoadDll instead of thrown. The
			// temporary BMPs are still deleted below, even though no output images were made.
			try {
				// Convert BMPs to CCITT G4 TIF and JPEG Grayscale, with XCaptureItemData.Path set to full pathname of the file
				ImageUtility.BitmapToBitonal(fileName, Path.Combine(dataDir, xi.FrontImage1.FileName));
				ImageUtility.BitmapToBitonal(fileName1, Path.Combine(dataDir, xi.BackImage1.FileName));
				ImageUtility.BitmapToGrayScale(fileName, Path.Combine(dataDir, xi.FrontImage2.FileName));
				ImageUtility.BitmapToGrayScale(fileName1, Path.Combine(dataDir, xi.BackImage2.FileName));
			}
			catch (DllNotFoundException) {
				OnException(XCaptureStatus.UnableToLoadDll);
			}

			// Delete the temporary BMP files
			File.Delete(fileName);
			File.Delete(fileName1);

			return;
		}
		private void CreateVirtualImages(string frontTemplateName, string backTemplateName, StringDictionary templateDictionary, XCaptureItem xi, bool serverImageNamingStyle)
		{
			CreateVirtualImages(frontTemplateName, backTemplateName, templateDictionary, xi, serverImageNamingStyle, Config.DataDirectory);
			return;
		}
		/// <summary>
		/// Example: with SequenceLength 10, a SequenceMax of 99999999999 has 11 digits and throws.
		/// </summary>
		private void CheckConfigValues()
		{
			if (Config.SequenceMax.ToString().Length > Config.SequenceLength)
			{
				throw new ApplicationException(
					"Configured SequenceMax is out of the range specified by SequenceLength");
			}
			if (Config.SequenceWarn.ToString().Length > Config.SequenceLength)
			{
				throw new ApplicationException(
					"Configured SequenceWarn is out of the range specified by SequenceLength");
			}
		}
		#endregion

		#region IDisposable Members
		/// <summary>
		/// Stops the feed first if the device reports paper present, then releases everything and
		/// suppresses the finalizer.
		/// </summary>
		public void Dispose()
		{
			XCaptureStatus status = DeviceGetStatus();
			if (status == XCaptureStatus.HasPaper)
			{
				DeviceStopFeed();
			}

			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Writes a trace line through the trace handler, shuts the device down if it was started,
		/// and frees the callback handles. It then saves and disposes the shared duplicate checker.
		/// Each step checks its own state, so repeated calls are harmless for these steps.
		/// </summary>
		public void Dispose(bool disposing)
		{
			OnDeviceTraceHandler("Dispose called");

			if (_deviceStarted == true)
			{
				Device.ShutDown(_sortHandle);
				_sortHandle = IntPtr.Zero;
				_deviceStarted = false;
			}

			if (_gcHandles != null)
			{
				foreach (GCHandle gcHandle in _gcHandles)
				{
					gcHandle.Free();
				}
				_gcHandles = null;
			}

			// Persist the data to disk to enable dup check serialization
			if (Config.DupChecking == true && _dc != null)
			{
				// The history is written to disk before disposal so duplicate checking can resume
				// from it. Clearing the static field affects every instance.
				_dc.Serialize();
				_dc.Dispose();
				_dc = null;
			}
		}
		#endregion

		/// <summary>
		/// Releases resources only when no references are outstanding.
		/// </summary>
		~ControlCenter()
		{
			if (_referenceCount == 0)
			{
				Dispose(false);
			}
		}



		#region Rescan

		public void SetRescanProperties(string origMICR)
		{
			Device.SetRescanProperties(_sortHandle, origMICR);
		}

		#endregion
		private bool _dupEnabled = false;

		/// <summary>
		/// Records the first time DupChecking is seen on. An admin rescan turns checking off so
		/// rescanned items are not rejected, and ending the rescan turns it back on only if it had
		/// been recorded as on.
		/// </summary>
		public void SetAdminRescan(bool adminRescan)
		{
			Device.SetAdminRescan(_sortHandle, adminRescan);

			if (_dupEnabled == false && Config.DupChecking)
			{
				_dupEnabled = true;
			}

			// Rescan must override dupcheck for feed to be processed
			if (adminRescan == true)
			{
				Config.DupChecking = false;
			}
			else if (_dupEnabled == true)
			{
				Config.DupChecking = true;
			}
		}
		/// <summary>
		/// Returns true only when the account value actually changed.
		/// </summary>
		public bool UpdateAccount(string account)
		{
			if (Config.Account != account)
			{
				Config.Account = account;
				return true;
			}

			return false;
		}
		/// <summary>
		/// Returns true only when the description actually changed.
		/// </summary>
		public bool UpdateAccountDescription(string accountDescription)
		{
			if (Config.AccountDescription != accountDescription)
			{
				Config.AccountDescription = accountDescription;
				return true;
			}

			return false;
		}

		public void ApproveSuspendedItem(bool bApprove)
		{
			Device.ApproveSuspendedItem(_sortHandle, bApprove);
		}

		public void SubmitCalled()
		{
			Device.SubmitCalled(_sortHandle);
		}
		/// <summary>
		/// Overrides the data directory used as the location for the device
		/// duplicate history when set.
		/// </summary>
		public string DuplicateItemDirectory { get; set; }
	}
}
