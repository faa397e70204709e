/*
 * Represents a capture run: a deposit of captured items organized into groups, plus a
 * removed-items list, an audit trail, a merchant deposit approval and a processing stage and
 * status. The constructor creates the item, group and removed-item collections and wires their
 * change events and the approval's PropertyChanged to the run. Static defaults for processing
 * date, branch, institution and device seed each new run. ToDepositTransmission and
 * ToMerchantApprovalSubmission move well-known keys from the field dictionary into typed outbound
 * properties, copy chosen custom fields, and stamp the outbound id onto each sent item. Stage
 * transitions go through the lazily created CaptureRunState.
 */
using Syrinex.EvvaDex;
using Syrinex.Direct.Collections;
using Syrinex.Direct.Common;
using Syrinex.Direct.Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Syrinex.Direct
{
    [Serializable]
    [XmlType(Namespace = DirectNamespace.Direct)]
    public class CaptureRun : CaptureContainerBase, ICloneable
    {
        /// <summary>
        /// Computed once when the type is initialized: today's date with the time at midnight.
        /// Every run built afterwards takes it as its ProcessingDate until the setter changes it.
        /// </summary>
        private static DateTime _currentProcessingDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);

        private string _userName = string.Empty;

        private DateTime _captureEngineRecieved = DateTime.MinValue;
        /// <summary>
        /// Field initializers read the static defaults at construction time. Changing a static
        /// default later affects only runs created after the change.
        /// </summary>
        private DateTime _processingDate = CurrentProcessingDate;

        private CaptureRunStatus _status;
        private ProcessingStage _stage = ProcessingStage.Client;

        private CaptureRun.InnerRemovedItemsCollection _removedItems;

        private Syrinex.Direct.Utility.MerchantDepositApproval _depositApproval;

        private object _syncRoot = new object();

        private string _workType = string.Empty;

        public static string _defaultBranchName = string.Empty;
        public static string _defaultBranchGroupName = string.Empty;

        /// <summary>
        /// Copied from the static defaults when the run is built, so each run keeps its own branch
        /// names after the defaults change.
        /// </summary>
        private string _branchName = DefaultBranchName;
        private string _branchGroupName = DefaultBranchGroupName;

        private string _workTypeName = string.Empty;

        private static string _defaultInstitutionName = string.Empty;

        private string _institutionName = DefaultInstitutionName;

        private static string _defaultDeviceId = string.Empty;

        private string _deviceId = DefaultDeviceId;

        private string _createdBy = string.Empty;

        private DepositStageType _recall = DepositStageType.None;

        private CaptureRunState _state;

        private List<CaptureRunAudit> _auditData = new List<CaptureRunAudit>();

        /// <summary>
        /// Orders runs by Created, oldest first, for use with List&lt;CaptureRun&gt;.Sort.
        /// </summary>
        public static Comparison<CaptureRun> CreatedComparison = delegate(CaptureRun x, CaptureRun y)
        {
            return x.Created.CompareTo(y.Created);
        };

        public CaptureRun()
        {
            // Items and groups must exist before the ListChanged handlers below are attached,
            // because those lines read the collections. The groups start at transaction level.
            InnerItems = new CaptureRun.InnerCaptureItemCollection(this);
            InnerGroups = new CaptureRunGroupCollection(this, CaptureLevel.TransactionLevel);
            _removedItems = new CaptureRun.InnerRemovedItemsCollection(this);
            _depositApproval = new MerchantDepositApproval();
            // Any change on the approval object is re-raised as a DepositApproval change on the
            // run; see depositApproval_PropertyChanged.
            _depositApproval.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(depositApproval_PropertyChanged);
            InnerItems.ListChanged += new System.ComponentModel.ListChangedEventHandler(InnerItems_ListChanged);

            Groups.ListChanged += new System.ComponentModel.ListChangedEventHandler(Groups_ListChanged);
            // Turns off constraint checks on the run's field dictionary. SetDepositControlTotal
            // relies on being able to switch this flag temporarily.
            Fields.EnforceConstraints = false;
        }

        /// <summary>
        /// Runs the default constructor first, then replaces the groups' transaction top level with
        /// the given one.
        /// </summary>
        public CaptureRun(CaptureLevel topLevel) : this()
        {
            InnerGroups.Level = topLevel;
            Fields.EnforceConstraints = false;
        }

        public static string DefaultBranchName
        {
            get
            {
                return _defaultBranchName;
            }
            set
            {
                _defaultBranchName = value;
            }
        }

        public static string DefaultBranchGroupName
        {
            get
            {
                return _defaultBranchGroupName;
            }
            set
            {
                _defaultBranchGroupName = value;
            }
        }

        public static string DefaultInstitutionName
        {
            get
            {
                return _defaultInstitutionName;
            }
            set
            {
                _defaultInstitutionName = value;
            }
        }

        public static string DefaultDeviceId
        {
            get
            {
                return _defaultDeviceId;
            }
            set
            {
                _defaultDeviceId = value;
            }
        }

        public string DeviceId
        {
            get
            {
                return _deviceId;
            }
            set
            {
                _deviceId = value;
            }
        }

        public string InstitutionName
        {
            get
            {
                return _institutionName;
            }
            set
            {
                _institutionName = value;
            }
        }

        public string BranchName
        {
            get
            {
                return _branchName;
            }
            set
            {
                _branchName = value;
            }
        }

        public string BranchGroupName
        {
            get
            {
                return _branchGroupName;
            }
            set
            {
                _branchGroupName = value;
            }
        }

        /// <summary>
        /// Reads and writes _workType, which also feeds WorkTypeName on both outbound conversions.
        /// </summary>
        public string WorkTypeName
        {
            get
            {
                return _workType;
            }
            set
            {
                _workType = value;
            }
        }

        public string CreatedBy
        {
            get
            {
                return _createdBy;
            }
            set
            {
                _createdBy = value;
            }
        }

        /// <summary>
        /// Not serialized directly; it exposes the inner collection whose RemoveAt also detaches
        /// the item from its group.
        /// </summary>
        [XmlIgnore]
        public CaptureItemCollection Items
        {
            get
            {
                return InnerItems;
            }
        }

        /// <summary>
        /// Unlike CaptureEngineReceived, the setter raises PropertyChanged, so listeners see
        /// processing date changes, including those made in CopyFrom.
        /// </summary>
        [XmlElement("ProcessingDate")]
        public DateTime ProcessingDate
        {
            get
            {
                return _processingDate;
            }
            set
            {
                _processingDate = value;
                OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("ProcessingDate"));
            }
        }

        public DateTime CaptureEngineReceived
        {
            get
            {
                return _captureEngineRecieved;
            }
            set
            {
                _captureEngineRecieved = value;
            }
        }

        public Guid SubmitId { get; set; }

        public CaptureRunStatus Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
                OnPropertyChanged( new System.ComponentModel.PropertyChangedEventArgs("Status"));
            }
        }

        public ProcessingStage Stage
        {
            get
            {
                return _stage;
            }
            set
            {
                _stage = value;
                OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Stage"));
            }
        }

        public string BackupPath { get; set; }        

        [XmlIgnore]
        public DepositStageType RecalledFrom
        {
            get
            {
                return _recall;
            }
            set
            {
                _recall = value;
            }
        }

        /// <summary>
        /// Shared by all runs. Setting it affects only runs created afterwards, because each run
        /// copies it once in its field initializer.
        /// </summary>
        public static DateTime CurrentProcessingDate
        {
            set
            {
                _currentProcessingDate = value;
            }
            get
            {
                return _currentProcessingDate;
            }
        }

        public int ItemCount
        {
            get
            {
                return Items.Count;
            }
        }

        /// <summary>
        /// Serialized under RemovedItems with the three item types listed, so the XML serializer
        /// can write and read physical and virtual items from the same array.
        /// </summary>
        [XmlArray("RemovedItems")]
        [XmlArrayItem(typeof(CaptureItemBase))]
        [XmlArrayItem(typeof(PhysicalItem))]
        [XmlArrayItem(typeof(VirtualItem))]
        public CaptureItemCollection RemovedItems
        {
            get
            {
                return _removedItems;
            }
        }

        public List<CaptureRunAudit> AuditData
        {
            get
            {
                return _auditData;
            }
        }

        public MerchantDepositApproval DepositApproval
        {
            get
            {
                return _depositApproval;
            }
            set
            {
                _depositApproval = value;
                // Subscribes only when this handler isn't already registered on the new approval,
                // so assigning the same object again doesn't double the DepositApproval
                // notifications.
                if (!_depositApproval.IsPropertyChangedRegistered(new System.ComponentModel.PropertyChangedEventHandler(depositApproval_PropertyChanged)))
                    _depositApproval.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(depositApproval_PropertyChanged);
            }
        }

        /// <summary>
        /// Ignores which approval property changed and reports a single DepositApproval change on
        /// the run.
        /// </summary>
        public void depositApproval_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged( new System.ComponentModel.PropertyChangedEventArgs("DepositApproval"));
        }

        public int AllItemsCount
        {
            get
            {
                // Counts active and removed items; ItemCount counts active items only.
                return Items.Count + RemovedItems.Count;
            }
        }

        public bool IsLocked
        {
            get;
            set;
        }

        public DateTime LastActivated
        {
            get;
            set;
        }

        public CaptureRunState State
        {
            get
            {
                // Created on first access and cached, so every caller shares one state object
                // bound to this run.
                return _state ?? (_state = new CaptureRunState(this));
            }
        }

        public string UserName
        {
            set
            {
                _userName = value;
            }
            get
            {
                return _userName;
            }
        }

        public EditFlags UserEdits
        {
            get;
            set;
        }

                #region overloaded methods

        /// <summary>
        /// Saves the constraint flag, disables it for the write, then restores it. The total is
        /// stored in UserTotal as the decimal string of Currency.ToInt64.
        /// </summary>
        public void SetDepositControlTotal(Currency value)
        {
            bool tmp = Fields.EnforceConstraints;
            Fields.EnforceConstraints = false;
            Fields["UserTotal"] = value.ToInt64().ToString();
            Fields.EnforceConstraints = tmp;
        }

        /// <summary>
        /// Returns null when no control total was ever set. Otherwise it parses the stored integer
        /// back with precision 12; a non-integer string makes Int64.Parse throw.
        /// </summary>
        public Currency GetDepositControlTotal()
        {
            if (!Fields.Contains("UserTotal"))
                return null;

            long controlTotal = Int64.Parse(Fields["UserTotal"]);
            
            return Currency.FromInt64(controlTotal, 12);
        }

        /// <summary>
        /// Totals only the active items; removed items don't count toward either total.
        /// </summary>
        public override Currency GetTotalByAmountType(AmountType amountType)
        {
            return CaptureContainerBase.GetTotalByAmountType(amountType, InnerItems);
        }

        public override Currency GetTotalByItemTypeName(string itemTypeName)
        {
            return CaptureContainerBase.GetTotalByItemTypeName(itemTypeName, InnerItems);
        }

        #endregion

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        /// <summary>
        /// Clears groups and items first, then copies scalar values. Audit entries, groups and
        /// removed items are cloned one by one, so the copies don't share those objects with the
        /// source. AuditData isn't cleared, so entries already on this run stay ahead of the copied
        /// ones.
        /// </summary>
        public void CopyFrom(CaptureRun run)
        {
            Groups.Clear();
            Items.Clear();

            Id = run.Id;

            AmountLimitExceeded = run.AmountLimitExceeded;

            foreach(CaptureRunAudit cra in run.AuditData)
            {
                AuditData.Add( (CaptureRunAudit)cra.Clone() );
            }

            AutoSubmitted = run.AutoSubmitted;
            BackupPath = run.BackupPath;
            BranchName = run.BranchName;
            BranchGroupName = run.BranchGroupName;
            Cancelled = run.Cancelled;
            CaptureEngineReceived = run.CaptureEngineReceived;
            Created = run.Created;
            CreatedBy = run.CreatedBy;
            DataProtectionEntropy = run.DataProtectionEntropy;
            DeviceId = run.DeviceId;

            foreach (CaptureGroup group in run.Groups)
            {
                // Each cloned group is re-parented to this run before it is added, so the clone's
                // groups never point back at the source run.
                CaptureGroup newGroup = (CaptureGroup)group.Clone();
                newGroup.ParentRun = this;

                Groups.Add(newGroup);
            }

            InstitutionName = run.InstitutionName;
            IsLocked = run.IsLocked;
            LastActivated = run.LastActivated;
            Origin= run.Origin;
            // ProcessingDate, Stage and Status go through their setters, so copying raises
            // PropertyChanged for each of them.
            ProcessingDate = run.ProcessingDate;
            RecalledFrom = run.RecalledFrom;
            Removed = run.Removed;

            foreach (CaptureItemBase item in run.RemovedItems)
            {
                RemovedItems.Add( (CaptureItemBase)item.Clone() );
            }

            Stage = run.Stage;
            Status = run.Status;
            SubmitId = run.SubmitId;
            ThrowEvents = run.ThrowEvents;            
            UserName = run.UserName;
            WorkTypeName = run.WorkTypeName;
        }
        /// <summary>
        /// Expects UserTotal to be present; unlike GetDepositControlTotal, it doesn't check for the
        /// key first. The stored integer is read at Deposit.DefaultPrecision and compared by Value
        /// with GetTotalDebits.
        /// </summary>
        public bool IsControlTotalMatched()
        {
            Currency controlTotal = Currency.FromInt64(Int64.Parse(Fields["UserTotal"]), Deposit.DefaultPrecision);
            return controlTotal.Value == GetTotalDebits().Value ? true : false;
        }

        [Obsolete]
        public DepositTransmission ToDepositTransmission()
        {
            Deposit depositTransmission = new Deposit();
            depositTransmission.DepositId = Id;
            depositTransmission.CapturedProcessingDate = Created;
            depositTransmission.CurrentProcessingDate = DateTime.Now;
            depositTransmission.IsCancelled = Cancelled;
            depositTransmission.ItemCount = Items.Count;
            depositTransmission.Username = UserName;
            depositTransmission.EditFlags = UserEdits;

            // Works on a clone, so removing the promoted keys below leaves the run's own fields
            // untouched.
            CaptureFieldDictionary depositCustomFieldDictionary = Fields.Clone() as CaptureFieldDictionary;

            // Each well-known key is moved to its typed property and removed, so whatever remains
            // becomes the custom fields. InstitutionId must parse as a Guid.
            if (depositCustomFieldDictionary.Contains("ApplicationName"))
            {
                depositTransmission.ApplicationName = depositCustomFieldDictionary["ApplicationName"];
                depositCustomFieldDictionary.Remove("ApplicationName");
            }
            if (depositCustomFieldDictionary.Contains("InstitutionId"))
            {
                depositTransmission.InstitutionId = new Guid(depositCustomFieldDictionary["InstitutionId"]);
                depositCustomFieldDictionary.Remove("InstitutionId");
            }
            if (depositCustomFieldDictionary.Contains("SourceGroup"))
            {
                depositTransmission.SourceGroup = depositCustomFieldDictionary["SourceGroup"];
                depositCustomFieldDictionary.Remove("SourceGroup");
            }
            if (depositCustomFieldDictionary.Contains("SourceLocation"))
            {
                depositTransmission.SourceLocation = depositCustomFieldDictionary["SourceLocation"];
                depositCustomFieldDictionary.Remove("SourceLocation");
            }
            if (depositCustomFieldDictionary.Contains("SourceName"))
            {
                depositTransmission.SourceName = depositCustomFieldDictionary["SourceName"];
                depositCustomFieldDictionary.Remove("SourceName");
            }

            depositTransmission.CustomFieldsDictionary = depositCustomFieldDictionary;
            depositTransmission.AmountLimitExceeded = this.AmountLimitExceeded;

            DepositTransmission transmission = new DepositTransmission();
            transmission.TransmissionId = Guid.NewGuid();
            transmission.TranmissionDate = depositTransmission.CurrentProcessingDate;
            transmission.Deposit = depositTransmission;

            // Sends every active item and changes the run's own items: each is stamped with the
            // transmission id and its Created time is converted to UTC.
            foreach (CaptureItemBase item in Items)
            {
                transmission.Items.Add(item);
                item.TransmissionGuid = transmission.TransmissionId;
                item.Created = item.Created.ToUniversalTime();
            }

            return transmission;
        }

        /// <summary>
        /// Reads only the listed custom field names, which must already exist in the run's fields;
        /// the other keys are ignored.
        /// </summary>
        public DepositTransmission ToDepositTransmission(List<string> depositCustomFieldNames)
        {
            Deposit depositTransmission = new Deposit();
            depositTransmission.WorkTypeName = WorkTypeName;
            depositTransmission.DepositId = Id;
            depositTransmission.CapturedProcessingDate = Created;
            depositTransmission.CurrentProcessingDate = DateTime.Now;
            depositTransmission.IsCancelled = Cancelled;
            depositTransmission.EditFlags = UserEdits;

            int itemCount = Items.Count;

            int debitCount = 0;

            // Virtual items with AmountType None don't count toward ItemCount. Only physical debit
            // items count toward DebitCount. For example, 3 physical debits, 1 physical credit and
            // 1 virtual None give ItemCount 4 and DebitCount 3.
            foreach (CaptureItemBase item in Items)
            {
                if (item is VirtualItem)
                {
                    if (item.AmountType.Equals(AmountType.None))
                    {
                        itemCount--;
                        continue;
                    }
                }
                if (item is PhysicalItem)
                {
                    if (item.AmountType.Equals(AmountType.Debit))
                    {
                        debitCount++;
                    }
                }
            }

            depositTransmission.ItemCount = itemCount;
            depositTransmission.DebitCount = debitCount;
            depositTransmission.Username = UserName;
            depositTransmission.CreatedBy = CreatedBy;
            depositTransmission.AmountLimitExceeded = this.AmountLimitExceeded;
            // UserTotal and Account are read without a Contains check, so both must be set before
            // conversion. The other keys below are optional.
            depositTransmission.DepositTotal = Currency.FromString(fields["UserTotal"], false, Deposit.DefaultPrecision);
            depositTransmission.DepositAccount = fields["Account"];

            if (fields.Contains("AccountId"))
            {
                depositTransmission.DepositAccountId = new Guid(fields["AccountId"]);
            }
            if (fields.Contains("ApplicationName"))
            {
                depositTransmission.ApplicationName = fields["ApplicationName"];
            }
            if (fields.Contains("InstitutionId"))
            {
                depositTransmission.InstitutionId = new Guid(fields["InstitutionId"]);
            }
            if (fields.Contains("SourceGroup"))
            {
                depositTransmission.SourceGroup = fields["SourceGroup"];
            }
            if (fields.Contains("SourceLocation"))
            {
                depositTransmission.SourceLocation = fields["SourceLocation"];
            }
            if (fields.Contains("SourceName"))
            {
                depositTransmission.SourceName = fields["SourceName"];
            }
            if (fields.Contains("DepositDescription"))
            {
                depositTransmission.DepositDescription = fields["DepositDescription"];
            }

            CaptureFieldDictionary depositCustomFieldDictionary = new CaptureFieldDictionary();

            // Names missing from the run's fields are skipped rather than added empty.
            foreach (string fieldName in depositCustomFieldNames)
            {
                if (fields.Contains(fieldName))
                {
                    depositCustomFieldDictionary.Add(fieldName, fields[fieldName]);
                }
            }

            depositTransmission.CustomFieldsDictionary = depositCustomFieldDictionary;

            DepositTransmission transmission = new DepositTransmission();
            transmission.TransmissionId = Guid.NewGuid();
            transmission.TranmissionDate = depositTransmission.CurrentProcessingDate;
            transmission.Deposit = depositTransmission;

            // Skips the same virtual None items that were left out of ItemCount, so the sent list
            // matches the count. Sent items are stamped and converted to UTC as in the older
            // overload.
            foreach (CaptureItemBase item in Items)
            {
                if (item is VirtualItem)
                {
                    if (item.AmountType == AmountType.None)
                    {
                        continue;
                    }
                }

                transmission.Items.Add(item);
                item.TransmissionGuid = transmission.TransmissionId;
                item.Created = item.Created.ToUniversalTime();
            }

            return transmission;
        }

        public MerchantApprovalSubmission ToMerchantApprovalSubmission(List<string> depositCustomFieldNames)
        {
            Syrinex.Direct.Utility.MerchantTransmission merchantTransmission = new MerchantTransmission();
            merchantTransmission.WorkTypeName = WorkTypeName;
            merchantTransmission.DepositId = Id;
            merchantTransmission.CapturedProcessingDate = Created;
            merchantTransmission.CurrentProcessingDate = DateTime.Now;
            merchantTransmission.IsCancelled = Cancelled;
            merchantTransmission.EditFlags = UserEdits;

            // Counts differently from ToDepositTransmission. Any item, physical or virtual, with
            // AmountType Debit or Both counts as a debit. For example, 2 physical debits, 1
            // virtual Both and 1 virtual None give ItemCount 3 and DebitCount 3.
            int itemCount = Items.Count;

            int debitCount = 0;

            foreach (CaptureItemBase item in Items)
            {
                if (item is VirtualItem)
                {
                    if (item.AmountType.Equals(AmountType.None))
                    {
                        itemCount--;                        
                    }
                }
                if (item.AmountType.Equals(AmountType.Debit) || item.AmountType.Equals(AmountType.Both))
                {                    
                   debitCount++;                    
                }
                
            }

            merchantTransmission.ItemCount = itemCount;
            merchantTransmission.DebitCount = debitCount;
            merchantTransmission.Username = UserName;
            merchantTransmission.CreatedBy = CreatedBy;
            merchantTransmission.AmountLimitExceeded = this.AmountLimitExceeded;
            // The same UserTotal value fills both DepositTotal and UserDefinedCaptureTotal.
            merchantTransmission.DepositTotal = Currency.FromString(fields["UserTotal"], false, Deposit.DefaultPrecision);
            merchantTransmission.UserDefinedCaptureTotal = Currency.FromString(fields["UserTotal"], false, Deposit.DefaultPrecision);
            merchantTransmission.DepositAccount = fields["Account"];
            
            if (fields.Contains("AccountId"))
            {
                merchantTransmission.DepositAccountId = new Guid(fields["AccountId"]);
            }

            // Boolean.Parse accepts only "true" or "false" in any case; any other stored value
            // throws.
            if (fields.Contains("NOBOC"))
            {
                merchantTransmission.DisableItemConversion = Boolean.Parse( fields["NOBOC"]);
            }
            
            if (fields.Contains("ApplicationName"))
            {
                merchantTransmission.ApplicationName = fields["ApplicationName"];
            }
            if (fields.Contains("InstitutionId"))
            {
                merchantTransmission.InstitutionId = new Guid(fields["InstitutionId"]);
            }
            if (fields.Contains("SourceGroup"))
            {
                merchantTransmission.SourceGroup = fields["SourceGroup"];
            }
            if (fields.Contains("SourceLocation"))
            {
                merchantTransmission.SourceLocation = fields["SourceLocation"];
            }
            if (fields.Contains("SourceName"))
            {
                merchantTransmission.SourceName = fields["SourceName"];
            }
            if (fields.Contains("DepositDescription"))
            {
                merchantTransmission.DepositDescription = fields["DepositDescription"];
            }

            CaptureFieldDictionary depositCustomFieldDictionary = new CaptureFieldDictionary();

            foreach (string fieldName in depositCustomFieldNames)
            {
                if (fields.Contains(fieldName))
                {
                    depositCustomFieldDictionary.Add(fieldName, fields[fieldName]);
                }
            }

            merchantTransmission.CustomFieldsDictionary = depositCustomFieldDictionary;

            // Copies the approval values one at a time into the transmission's own ApprovalState,
            // so the outbound state doesn't refer to the run's approval object.
            merchantTransmission.ApprovalState.Enabled = this.DepositApproval.Enabled;
            merchantTransmission.ApprovalState.DepositId = this.DepositApproval.DepositId;
            merchantTransmission.ApprovalState.OperatorComments = this.DepositApproval.OperatorComments;
            merchantTransmission.ApprovalState.ApproverComments = this.DepositApproval.ApproverComments;
            merchantTransmission.ApprovalState.LastModifiedBy = this.DepositApproval.LastModifiedBy;
            merchantTransmission.ApprovalState.LastModifiedDate = this.DepositApproval.LastModifiedDate;
            merchantTransmission.ApprovalState.ApprovalStatus = this.DepositApproval.ApprovalStatus;

            MerchantApprovalSubmission submission = new MerchantApprovalSubmission();
            submission.SubmissionId = Guid.NewGuid();
            submission.SubmissionDate = merchantTransmission.CurrentProcessingDate;
            submission.MerchantDeposit = merchantTransmission;

            // Items are stamped with the submission id, but, unlike the deposit transmissions,
            // their Created time isn't converted to UTC.
            foreach (CaptureItemBase item in Items)
            {
                if (item is VirtualItem)
                {
                    if (item.AmountType == AmountType.None)
                    {
                        continue;
                    }
                }

                submission.Items.Add(item);                
                item.TransmissionGuid = submission.SubmissionId;
            }

            return submission;
        }

        /// <summary>
        /// A deferred iterator: it yields active items, then removed items, and reads the
        /// collections only as the caller enumerates.
        /// </summary>
        public IEnumerable<CaptureItemBase> GetAllItems()
        {
            foreach (CaptureItemBase item in Items)
            {
                yield return item;
            }
            foreach (CaptureItemBase item in RemovedItems)
            {
                yield return item;
            }
        }

        public void ClearItems()
        {
            // Empties each group's list before the run's own lists.
            foreach (CaptureGroup group in Groups)
            {
                group.Items.Clear();
            }

            Items.Clear();
            RemovedItems.Clear();
        }

        /// <summary>
        /// The copy starts from the default constructor, so its groups have the transaction top
        /// level; CopyFrom doesn't copy the group level.
        /// </summary>
        public object Clone()
        {
            CaptureRun run = new CaptureRun();
            run.CopyFrom(this);
            return run;
        }

        /// <summary>
        /// Tags the item's images with this run's Id and ProcessingDate so they can be matched to
        /// the run.
        /// </summary>
        public TransmitImageWrapper GetTransmitImageWrapper(CaptureItemBase item)
        {
            TransmitImageWrapper imagesData = new TransmitImageWrapper();
            imagesData.CaptureRunGuid = Id;
            imagesData.CaptureRunDate = ProcessingDate;
            imagesData.Images = item.GetImageWrappers().ToArray();
            return imagesData;
        }

        #region InnerCaptureItemCollection Class

        private class InnerCaptureItemCollection : CaptureItemCollection
        {
            private CaptureRun _run;

            public InnerCaptureItemCollection(CaptureRun run)
            {
                if (run == null)
                    throw new System.ArgumentException("Cannot be null.", "CaptureRunGroupCollection.Run");
                _run = run;
            }

            public override void RemoveAt(int index)
            {
                // Rejects out-of-range indexes with ArgumentException before reading the item, so
                // the item can still be used after it is removed from this list.
                if (index < 0 || index >= this.Count)
                    throw new System.ArgumentException("Index out of bounds", "index");
                CaptureItemBase item = this[index];
                base.RemoveAt(index);
                // if the CaptureRunGroup is not in the current result set,
                // it will not need to call back to this method again,
                // so its safe to call Remove then.
                if (item.InnerGroup != null
                    && _run.Groups.Contains(item.InnerGroup)
                    && item.InnerGroup.Items.Contains(item))
                    item.InnerGroup.Items.Remove(item);
            }
        }
        #endregion

        #region InnerRemovedItemsCollection Class

        /// <summary>
        /// The run's removed-items list. Adding an item here can reattach it to the group it came
        /// from.
        /// </summary>
        private class InnerRemovedItemsCollection : CaptureItemCollection
        {
            CaptureRun _run;

            public InnerRemovedItemsCollection(CaptureRun run)
            {
                if (run == null)
                    throw new System.ArgumentException("Cannot be null.",
                        "InnerRemovedItemsCollection.Run");
                _run = run;
            }

            public override int Add(CaptureItemBase item)
            {
                // Reattaches only items that have no parent group but still remember an original
                // parent id. If the run no longer has a group with that id, the item is added
                // unchanged.
                if (item.ParentGroup == null && _run != null
                    && item.OriginalParentId != Guid.Empty)
                {
                    CaptureGroup group = _run.Groups[ item.OriginalParentId ];
                    if (group != null)
                        item.InnerGroup = group;
                }
                return base.Add(item);
            }
        }
        #endregion
    }

}
