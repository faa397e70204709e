/*
 * Shows a modal side-by-side review of a captured item next to the earlier items it was flagged as
 * duplicating: the device-history match on the left, the enterprise match on the right. ShowForm
 * sets up the injected View and asks the nested DuplicateModel for each match the item's analysis
 * calls for. It then prepares the enterprise images, sizes and places the dialog, and opens it.
 * The model caches found items in two dictionaries keyed by item Guid. The controller owns those
 * dictionaries and hands the same instances to the model, so Clear and Dispose empty the model's
 * caches too.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syrinex.EvvaDex.Resourcing;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.Gui;
using Syrinex.Direct.Gui.Controls;
using Syrinex.Direct.Gui.Views;
using Syrinex.Direct.Imaging;
using Syrinex.Direct.Utility;
using Syrinex.Gui.Forms;
using Syrinex.Direct.DepositGateway.Configuration;

namespace Syrinex.Direct.Branch
{
    /// <summary>
    /// The caches last as long as the instance, so reusing one controller across items avoids
    /// repeated lookups, and Clear forces fresh ones.
    /// </summary>
    public class DuplicateItemFormControler : IDisposable
    {
        public BranchManager Manager;

        public const string ItemIdError = "Item Id cannot be resolved.  The original item can not be displayed";
        public const string ItemPathError = "Item Path cannot be resolved.  The original item can not be displayed";
        public const string UnexpectedError = "An unexpected error occured.  The original item can not be displayed";
        public const string UnavailableError = "The item is no longer available on the system.  The original item can not be displayed.";
        public const string CaptureEngineUnavailableError = "The Capture Engine is currently unavailable.  The original item can not be displayed";

        /// <summary>
        /// Device-history matches by item Guid; items taken from the current in-memory run are
        /// never added.
        /// </summary>
        private Dictionary<Guid, ItemContainer> DeviceItems = new Dictionary<Guid, ItemContainer>();
        /// <summary>
        /// Gateway matches by previous item Guid; whatever the gateway returns, null included, is
        /// stored.
        /// </summary>
        private Dictionary<Guid, ItemContainer> EnterpriseItems = new Dictionary<Guid, ItemContainer>();

        /// <summary>
        /// Model receives the same dictionary instances that Clear empties; replacing Model through
        /// its setter breaks that link.
        /// </summary>
        public DuplicateItemFormControler(BranchManager manager, IWin32Window parent)
        {
            this.Manager = manager;
            this.Parent = parent;
            this.Model = new DuplicateModel(manager, DeviceItems, EnterpriseItems);
        }

        public IWin32Window Parent { get; set; }
        public IDuplicateItemModel Model { get; set; }
        /// <summary>
        /// Used throughout ShowForm without a null check; if it is unset, the resulting exception
        /// reaches the outer catch and the generic unknown-error box appears.
        /// </summary>
        public ILeftRightDuplicateView View { get; set; }

        public void Clear()
        {
            DeviceItems.Clear();
            EnterpriseItems.Clear();
        }

        private Guid GetItemGuid(string rawMicr)
        {
            var uti = Manager.Device.GetDuplicateHistoryItemId(rawMicr);
            if (!string.IsNullOrEmpty(uti))
            {
                try
                {
                    return new Guid(uti);
                }
                catch (FormatException ex)
                {
                    Auditor.LogError(ex);
                    return Guid.Empty;
                }
            }
            return Guid.Empty;
        }

        /// <summary>
        /// yLocation is the dialog's top edge, while formSize and formLocation describe the owning
        /// form and are used only for width and horizontal placement. Items without an analysis are
        /// ignored, because every branch below reads item.Analysis.
        /// </summary>
        public void ShowForm(PhysicalItem item, int yLocation, Size formSize, Point formLocation)
        {
            if (item == null || item.Analysis == null)
            {
                return;
            }

            try
            {
                ItemContainer deviceItemData = null, enterpriseItemData = null;

                // The progress wrapper spans only data fetching and view setup; it is disposed
                // before the dialog is sized and shown.
                using (new ProgressFormWrapper(Manager.SplashImage))
                {
                    View.Text = Properties.Resources.TitleDuplicateReviewForm;
                    View.GuiConfig = Manager.Configs.BranchConfig.BranchProfile.BranchClientSettings.GuiConfig;
                    View.DeviceConfig = Manager.Device.Configuration;
                    // Only the GrayScale setting maps to the grayscale view format; every other
                    // configured image type shows bitonal.
                    if (Manager.Configs.BranchConfig.BranchProfile.BranchClientSettings.DefaultImageFormat == Direct.DepositGateway.Configuration.ImageType.GrayScale)
                        View.DefaultImageFormat = global::Syrinex.Direct.Gui.Controls.ImageFormat.Grayscale;
                    else
                        View.DefaultImageFormat = global::Syrinex.Direct.Gui.Controls.ImageFormat.Bitonal;
                    SetDetailLabels(View.LeftView.DetailView);
                    SetDetailLabels(View.RightView.DetailView);
                    View.LeftView.DisplayCaption = Properties.Resources.LabelDeviceDuplicate;
                    View.RightView.DisplayCaption = Properties.Resources.LabelEnterpriseDuplicate;
                    // Shared default text; the fetch branches below replace it for each pane when
                    // a lookup fails or an item is restricted.
                    View.LeftView.NoImageText = View.RightView.NoImageText = Properties.Resources.MessageImageNotAvailable;
                    // Original Item

                    if ((View.LeftView.Visible = item.Analysis.IsDuplicate) == true)
                    {
                        // The assignment in the condition shows the left pane only for device
                        // duplicates and fetches only then. A service communication failure gets
                        // the server-error text. Any other failure, including
                        // DuplicateItemNotFoundException from the model, gets the not-available
                        // text and leaves deviceItemData null.
                        try
                        {
                            deviceItemData = Model.GetDeviceDuplicate(item.RawMicr);
                        }
                        catch (System.ServiceModel.CommunicationException comEx)
                        {
                            Auditor.LogError(comEx);
                            View.LeftView.NoImageText = Properties.Resources.MessageServerError;
                        }
                        catch (Exception ex)
                        {
                            Auditor.LogError(ex);
                            View.LeftView.NoImageText = Properties.Resources.MessageOriginalItemNotAvailable;
                        }
                        
                    }

                    // The same pattern for the right pane, driven by IsEnterpriseDuplicate.
                    if ((View.RightView.Visible = item.Analysis.IsEnterpriseDuplicate()) == true)
                    {
                        try
                        {
                            enterpriseItemData = Model.GetEnterpriseDuplicate(item);

                            // A missing container or item means the gateway returned no record for
                            // the previous item id.
                            if (enterpriseItemData == null || enterpriseItemData.Item == null)
                            {
                                View.RightView.NoImageText = Properties.Resources.MessageOriginalItemNotAvailable;
                            }
                            else if (enterpriseItemData.InstitutionName != Manager.Configs.BranchConfig.Institution.Name)
                            {
                                // An item owned by another institution still reaches the view, but
                                // its ImageProvider is cleared and the pane shows the restricted
                                // text instead of images.
                                enterpriseItemData.Item.ImageProvider = null;
                                View.RightView.NoImageText = Properties.Resources.MessageRestrictedItem;
                            }
                            else if (HasImages(enterpriseItemData.Item))
                            {
                                // Same-institution items with at least one image get a
                                // DuplicateImageProvider. The data-protection flags are set first,
                                // so they are already on the item when SaveImagesIfNotExist
                                // receives it.
                                var imgProvider = new DuplicateImageProvider();
                                if (Manager.Configs.BranchConfig.DeviceConfiguration.EnableDataProtection)
                                {
                                    enterpriseItemData.Item.EnableDataProtection = true;
                                    enterpriseItemData.Item.DataProtectionEntropy = "DATA_PROTECTION_ENTROPY_PLACEHOLDER";    
                                }
                                
                                imgProvider.SaveImagesIfNotExist(enterpriseItemData.Item);
                                enterpriseItemData.Item.ImageProvider = imgProvider;
                            }

                            if (enterpriseItemData != null && enterpriseItemData.Item != null)
                            {
                                // Runs for every non-null item, including restricted items and
                                // items without images.
                                enterpriseItemData.Item.SetImagesInline(false);
                            }
                        }
                        catch (System.ServiceModel.CommunicationException comEx)
                        {
                            Auditor.LogError(comEx);
                            View.RightView.NoImageText = Properties.Resources.MessageServerError;
                        }
                        catch (Exception ex)
                        {
                            Auditor.LogError(ex);
                            View.RightView.NoImageText = Properties.Resources.MessageOriginalItemNotAvailable;
                        }
                    }

                    // Either container may be null here, when its pane is hidden or its lookup
                    // failed.
                    View.RightView.ItemData = enterpriseItemData;
                    View.LeftView.ItemData = deviceItemData;

                }

                // With both panes, the dialog takes the owning form's full width at its left edge.
                // With one pane it is a fixed 500 by 300, centred over the form: a form 1000 wide
                // at X 100 gives xLocation = 500 - 250 + 100 = 350.
                if (item.Analysis.IsEnterpriseDuplicate() && item.Analysis.IsDuplicate)
                {
                    View.Size = new Size(formSize.Width, 300);

                    View.DesktopLocation = new Point(formLocation.X, yLocation);
                }
                else
                {
                    // For One item don't open the modal full size since it's rubbing into the apply amount section
                    View.Size = new Size(500, 300);
                    var xLocation = (formSize.Width / 2) - (View.Size.Width / 2) + formLocation.X;

                    View.DesktopLocation = new Point(xLocation, yLocation);
                }

                // Parent is typed as IWin32Window, and only a Control can report IsHandleCreated,
                // so any other owner type takes the parameterless ShowDialog.
                var parent = Parent as Control;
                if (parent != null && parent.IsHandleCreated)
                {
                    View.ShowDialog(Parent);
                }
                else
                {
                    // If the handle is not created and we pass Parent, it will crash.
                    // And ShowDialog will fault if we don't pass Parent on desktop.
                    View.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                // Failures outside the per-pane handlers, including those in sizing or showing the
                // dialog, are logged and reported with the generic unknown-error message.
                Auditor.LogError(ex);

                GenericMessageBox.Show(Syrinex.Gui.Properties.Resources.MessageUnknownError);
            }
        }

        /// <summary>
        /// Builds a detail label ending in " :". If the capture grid configuration has a column
        /// whose DataField equals fieldName, that column's DisplayText replaces the fallback text.
        /// The fallback is passed to the resource pack along with the key
        /// "DisplayProfile.&lt;fieldName&gt;", so "Amount" is looked up under
        /// "DisplayProfile.Amount".
        /// </summary>
        private String SetDisplayLabels(String fieldName, String fieldDisplayName)
        {
            CaptureGridColumn column = Manager.Configs.CaptureRunControlConfiguration.DisplayFields.OfType<CaptureGridColumn>().FirstOrDefault(c => c.DataField == fieldName);
            if (column != null)
            {
                fieldName = column.DataField;
                fieldDisplayName = column.DisplayText;
            }
            return string.Format("{0} :",
                        ClientResourceManager.Current.ResourcePack.GetResource(string.Format("DisplayProfile.{0}", fieldName), fieldDisplayName).Value);
        }

        /// <summary>
        /// Sets the four field captions on one detail view; ShowForm calls it once per pane, so
        /// both panes get the same labels.
        /// </summary>
        private void SetDetailLabels(IDuplicateItemDetailView iDuplicateItemDetailView)
        {
            iDuplicateItemDetailView.SequenceLabelText = SetDisplayLabels("CaptureSequence", "CaptureSequence");
            iDuplicateItemDetailView.SerialLabelText = SetDisplayLabels("Serial", "Serial");
            iDuplicateItemDetailView.AmountLabelText = SetDisplayLabels("Amount", "Amount");
            iDuplicateItemDetailView.TRLabelText = SetDisplayLabels("RoutingNumber", "RoutingNumber");
     }

        /// <summary>
        /// True when IsNullOrEmpty is false for any one of the four front and back, bitonal and
        /// grayscale image arrays.
        /// </summary>
        private bool HasImages(PhysicalItem physicalItem)
        {
            return 
                !physicalItem.BackBitonalBytes.IsNullOrEmpty() ||
                !physicalItem.BackGrayscaleBytes.IsNullOrEmpty() ||
                !physicalItem.FrontBitonalBytes.IsNullOrEmpty() ||
                !physicalItem.FrontGrayscaleBytes.IsNullOrEmpty();
        }

        

        #region IDisposable Members

        /// <summary>
        /// Disposing only empties the two caches; the View is not disposed here.
        /// </summary>
        public void Dispose()
        {
            Clear();
        }

        #endregion


        #region Duplicate Item Model

        /// <summary>
        /// The two lookups ShowForm performs, behind an interface so Model can be swapped through
        /// its setter.
        /// </summary>
        public interface IDuplicateItemModel 
        {
            ItemContainer GetDeviceDuplicate(String rawMicr);
            ItemContainer GetEnterpriseDuplicate(PhysicalItem item);
        }

        /// <summary>
        /// Default model. Each lookup reads its shared cache dictionary first and fills it on a
        /// miss.
        /// </summary>
        private class DuplicateModel : IDuplicateItemModel
        {
            private Dictionary<Guid, ItemContainer> DeviceItems;
            private Dictionary<Guid, ItemContainer> EnterpriseItems;

            public BranchManager Manager
            {
                get;
                set;
            }

            public DuplicateModel(BranchManager mgr, Dictionary<Guid, ItemContainer> deviceItems, Dictionary<Guid, ItemContainer> enterpriseItems)
            {
                Manager = mgr;
                DeviceItems = deviceItems;
                EnterpriseItems = enterpriseItems;
            }

            /// <summary>
            /// Resolves the device-history entry for a raw MICR line to an item Guid. A null or
            /// empty id, or one that is not a valid Guid (the FormatException is logged), yields
            /// Guid.Empty, which GetDeviceDuplicate treats as not found.
            /// </summary>
            private Guid GetItemGuid(string rawMicr)
            {
                var uti = Manager.Device.GetDuplicateHistoryItemId(rawMicr);
                if (!string.IsNullOrEmpty(uti))
                {
                    try
                    {
                        return new Guid(uti);
                    }
                    catch (FormatException ex)
                    {
                        Auditor.LogError(ex);
                        return Guid.Empty;
                    }
                }
                return Guid.Empty;
            }

            /// <summary>
            /// Finds the earlier device capture of an item by its MICR line. The run comes from
            /// memory when it is the current run, otherwise from the run XML in the local cache,
            /// otherwise from the server adapter. Throws DuplicateItemNotFoundException when the id
            /// or data directory cannot be resolved, the server knows no run for the id, or the
            /// item is absent from a cached run file.
            /// </summary>
            public ItemContainer GetDeviceDuplicate(String originalMicr)
            {
                Guid itemID;
                CaptureRun run = null;
                PhysicalItem item = null;
                ItemContainer itemData;
                bool cache = true;

                itemID = GetItemGuid(originalMicr);

                if (itemID == Guid.Empty)
                {
                    throw new DuplicateItemNotFoundException();
                }

                // A cache hit returns the same container instance on every call.
                if (DeviceItems.ContainsKey(itemID)) return DeviceItems[itemID];

                itemData = new ItemContainer();
                var dataDirectory = Manager.Device.GetDuplicateHistoryItemDataDirectory(originalMicr);
                if (!string.IsNullOrEmpty(dataDirectory))
                {
                    var path = System.IO.Path.Combine(Manager.DataRepository.Cache.CachePath, dataDirectory);
                    // The run id is the last backslash-separated segment of the combined path, and
                    // the run file is named after it inside that folder. Data directory "R1" under
                    // the cache path gives runId "R1" and runPath <cache>\R1\R1.xml.
                    var runId = path.Substring(path.LastIndexOf('\\') + 1);
                    var runPath = System.IO.Path.Combine(path, runId + ".xml");

                    // overwrite run object if we're reading a non current run
                    // if we are selecting the current run, read from memory instead of file
                    if (Manager.Run == null || runId != Manager.Run.Id.ToString())
                    {
                        // A run file on disk must contain the item; otherwise the item counts as
                        // not found.
                        if (System.IO.File.Exists(runPath))
                        {
                            run = Manager.DataRepository.Cache.GetCaptureRun(runPath);
                            item = run.Items[itemID] as PhysicalItem;
                            if (item == null)
                            {
                                throw new DuplicateItemNotFoundException();
                            }
                        }
                        else
                        {
                            // With no local file, the server adapter is asked which run holds the
                            // item, and Guid.Empty means not found. GetImageBytes is called for
                            // all four image types before the item is stored.
                            var runID = Manager.Adapter.GetItemRunId(itemID);
                            if (runID != Guid.Empty)
                            {
                                run = Manager.Adapter.GetCaptureRun(runID);
                                item = run.Items[itemID] as PhysicalItem;
                                item.GetImageBytes(ImageType.FrontBitonal);
                                item.GetImageBytes(ImageType.FrontGrayscale);
                                item.GetImageBytes(ImageType.BackBitonal);
                                item.GetImageBytes(ImageType.BackGrayscale);
                            }
                            else
                            {
                                throw new DuplicateItemNotFoundException();
                            }
                        }
                    }
                    else
                    {
                        // The current run is read from memory and the item is cloned. Because
                        // cache stays false, it is never added to DeviceItems, and each call takes
                        // it fresh from Manager.Run.
                        run = Manager.Run;
                        item = Manager.Run.Items[itemID].Clone() as PhysicalItem;
                        cache = false;
                    }

                    // Run-level branch, institution and processing date are copied onto the
                    // container alongside the item.
                    itemData.Item = item;
                    itemData.BranchName = run.BranchName;
                    itemData.InstitutionName = run.InstitutionName;
                    itemData.ProcessingDate = run.ProcessingDate;

                    // The ContainsKey check above guarantees a new key here, so Add does not
                    // throw.
                    if (cache)
                    {
                        DeviceItems.Add(itemID, itemData);
                    }
                }
                else
                {
                    throw new DuplicateItemNotFoundException();
                }

                return itemData;
            }

            /// <summary>
            /// Looks up the gateway item that the analysis names as the previous item.
            /// GetGatewayItem's result is stored as returned, so a null container comes back from
            /// the cache on later calls for the same id.
            /// </summary>
            public ItemContainer GetEnterpriseDuplicate(PhysicalItem originalItem)
            {
                Guid previousItemId = originalItem.Analysis.EnterpriseDuplicate.PreviousItemId;

                if (EnterpriseItems.ContainsKey(previousItemId)) return EnterpriseItems[previousItemId];

                var enterpriseItemData = Manager.Adapter.GetGatewayItem(previousItemId);
                EnterpriseItems.Add(previousItemId, enterpriseItemData);

                return enterpriseItemData;
            }
        }


        #endregion
    }
}
