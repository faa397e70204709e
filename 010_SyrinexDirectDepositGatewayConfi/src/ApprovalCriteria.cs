/*
 * Defines the approval criteria types and ApprovalProfile, which owns one criteria object and
 * reads or writes it as XML. ApprovalCriteria holds two flags. FIApprovalCodesCriteria and
 * AtmFIApprovalCodesCriteria add a flags mask of merchant or ATM codes, and
 * FIMerchantApprovalCriteria and FIAtmApprovalCriteria add thresholds and defaults.
 * ApprovalProfile.SchemaType decides which concrete type is created, read and written: Merchant
 * uses the merchant criteria, ATM uses the ATM criteria, and other values are rejected. Current
 * XML wraps the criteria in a SerializationContainer with a version string, and an older flat
 * merchant format is still read and converted into a mask.
 */
using Syrinex.EvvaDex;
using Syrinex.Direct.Utility;

using System;
using System.Collections.Generic;

using System.IO;

using System.ComponentModel;
using System.Text;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// XmlInclude lets XmlSerializer write and read the listed subclasses wherever the declared
    /// type is ApprovalCriteria, marking them with xsi:type.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(FIMerchantApprovalCriteria))]
    [XmlInclude(typeof(FIAtmApprovalCriteria))]
    [XmlInclude(typeof(FIApprovalCodesCriteria))]
    [XmlInclude(typeof(AtmFIApprovalCodesCriteria))]
    [XmlType(Namespace = ConfigNamespace.Value)]
    [System.Diagnostics.DebuggerDisplay("Enabled={Enabled}")]
    public class ApprovalCriteria : ICloneable
    {
        public bool Enabled { get; set; }
       
        public bool ItemLevelRejectEnabled { get; set; }
        /// <summary>
        /// MemberwiseClone keeps the runtime type, so calling Clone on a subclass through this base
        /// returns a shallow copy of that subclass.
        /// </summary>
        public virtual object Clone()
        {
            return this.MemberwiseClone();
        }

    }

    [Serializable]
    [XmlType(Namespace = ConfigNamespace.Value)]
    [System.Diagnostics.DebuggerDisplay("Enabled={Enabled} EnabledCriteriaMask={EnabledCriteriaMask} DepositSampling={DepositSampling} NewMerchantForDays={NewMerchantForDays} NewMerchantAccountForDays={NewMerchantAccountForDays}")]
    public class FIApprovalCodesCriteria : ApprovalCriteria
    {
        /// <summary>
        /// Starts with no codes selected, DepositSampling at 30 and EntityType Unknown; Enabled and
        /// ItemLevelRejectEnabled stay false.
        /// </summary>
        public FIApprovalCodesCriteria()
        {
            this.Mask = FIApprovalCodes.NoApprovalCodes;
            this.DepositSampling = 30;
            EntityType = ConfigObjectType.Unknown;
        }

        /// <summary>
        /// Treated as a set of codes combined with |, as the old-format upgrade below shows, rather
        /// than as a single code.
        /// </summary>
        public FIApprovalCodes Mask { get; set; }

        public int DepositSampling { get; set; }

        public ConfigObjectType EntityType { get; set; }

    }

    [Serializable]
    [XmlType(Namespace = ConfigNamespace.Value)]
    [System.Diagnostics.DebuggerDisplay("Enabled={Enabled} EnabledCriteriaMask={EnabledCriteriaMask}")]
    public class AtmFIApprovalCodesCriteria : ApprovalCriteria
    {
        public AtmFIApprovalCodesCriteria()
        {
            // Only the mask is set; both inherited flags stay false.
            this.Mask = AtmFIApprovalCodes.NoApprovalCodes;
        }

        public AtmFIApprovalCodes Mask { get; set; }

    }

    [Serializable]
    [XmlType(Namespace = ConfigNamespace.Value)]
    [System.Diagnostics.DebuggerDisplay("Name={Name} ApprovalProfileId={ApprovalProfileId} Description={Description} SchemaType={SchemaType} FIApprovalCriteria={FIApprovalCriteria} ObjectState={ObjectState}")]
    public class ApprovalProfile : ConfigurationObjectBase
    {

        /// <summary>
        /// Icl and Atm are aliases with the same values as Merchant (1) and ATM (2), so switches on
        /// this enum treat them the same way; both aliases carry XmlIgnore.
        /// </summary>
        [XmlType(Namespace = ConfigNamespace.Value)]
        public enum DepositSchemaType
        {
            None = 0,
            Merchant = 1,
            ATM = 2,
            [XmlIgnore] Icl = Merchant,
            [XmlIgnore] Atm = ATM
        }

        [Serializable]
        [XmlType(Namespace = ConfigNamespace.Value)]
        public class FIRejectReason
        {
            public Guid FIRejectReasonId { get; set; }
            public string DisplayName { get; set; }
            public string Name { get; set; }
            public bool Assigned { get; set; }
        }

        #region Constructors
        
        /// <summary>
        /// No argument Constructor.
        /// </summary>
        public ApprovalProfile () : base()
        {
            // The parameterless path gives a base ApprovalCriteria, not a schema-specific
            // subclass, and leaves SchemaType at None until a caller sets it.
            this.FIApprovalCriteria = new ApprovalCriteria ();
        }

        /// <summary>
        /// Internal Constructor accepting an object state
        /// </summary>
        /// <param name="state"></param>
        internal ApprovalProfile ( ObjectState state ) : base( state )
        {
            this.FIApprovalCriteria = new ApprovalCriteria ();
        }

        /// <summary>
        /// Constructor: Accepts Deposit Schema Type Argument
        /// </summary>
        /// <param name="schemaType"></param>
        public ApprovalProfile ( DepositSchemaType schemaType )
            : base()
        {
            // Merchant (or Icl) gets FIMerchantApprovalCriteria and ATM (or Atm) gets
            // FIAtmApprovalCriteria. None throws, and any other number cast to the enum falls to
            // default and gets a plain ApprovalCriteria.
            this.SchemaType = schemaType ;
            switch ( schemaType )
            {
                case DepositSchemaType.None:
                    throw new System.Exception("Invalid Deposit Schema type");
                case DepositSchemaType.Merchant:
                    this.FIApprovalCriteria = new FIMerchantApprovalCriteria();
                    break;
                case DepositSchemaType.ATM:
                    this.FIApprovalCriteria = new FIAtmApprovalCriteria();
                    break;
                default:
                    this.FIApprovalCriteria = new ApprovalCriteria();
                    break;
            }
        }
        #endregion

        #region Properties

        public Guid ApprovalProfileId { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        public string Description { get; set; }

        public DepositSchemaType SchemaType { get; set; }

        public ApprovalCriteria FIApprovalCriteria { get; set; }

        /// <summary>
        /// Holds the FI reject reasons.
        /// </summary>
        public List<FIRejectReason> FIRejectReasons { get; set; }

        public Guid AssociatedInstitutionId { get; set; }

        #endregion
        /// <summary>
        /// Builds the profile with the parameterless constructor and the given schema, then reads
        /// criteria from xml. The Boolean result is ignored, so on failure the returned profile
        /// still holds a base ApprovalCriteria.
        /// </summary>
        public static ApprovalProfile FromXml(string xml, DepositSchemaType schema)
        {
            var profile = new ApprovalProfile{ SchemaType = schema };
            profile.ReadCriteriaFromXml(xml);
            return profile;
        }
        /// <summary>
        /// Returns true when the criteria were replaced, and false when every read attempt failed
        /// or the schema is neither Merchant nor ATM. Exceptions that reach the outer catch are
        /// traced under Debug, and on false FIApprovalCriteria keeps its previous value.
        /// </summary>
        public Boolean ReadCriteriaFromXml(string xml)
        {
            try
            {
                
                switch ( SchemaType )
                {
                    case DepositSchemaType.Merchant:
                    {
                        try
                        {
                            // Current format: the criteria wrapped in a SerializationContainer. If
                            // this fails, the exception is traced and the old flat format is
                            // tried.
                            FIApprovalCriteria = ( XmlFactory.FromXmlString<SerializationContainer<FIMerchantApprovalCriteria>>(xml) ).Content;
                        }
                        catch (Exception exc)
                        {
                            System.Diagnostics.Trace.WriteLine(exc.ToString(), "Debug");
                            // try upgrading version 
                            OldVersions.FIMerchantApprovalCriteria oldCriteria = XmlFactory.FromXmlString<OldVersions.FIMerchantApprovalCriteria>(xml);
                            // A second failure propagates to the outer catch, which makes the
                            // method return false.
                            FIApprovalCriteria = oldCriteria.Upgrade();
                        }
                        break;
                    }
                    case DepositSchemaType.ATM:
                    {
                        try
                        {
                            FIApprovalCriteria = (XmlFactory.FromXmlString <SerializationContainer<FIAtmApprovalCriteria>>(xml)).Content;
                        }
                        catch ( System.Exception )
                        {
                            // Falls back to reading xml with ApprovalCriteria as the root type.
                            // The first exception is not traced here, and a failure in this
                            // fallback goes to the outer catch.
                            FIApprovalCriteria = XmlFactory.FromXmlString<ApprovalCriteria>(xml);
                        }
                        break;
                    }
                    default:
                        // None and any unlisted value land here; the outer catch handles the
                        // throw, so callers see false rather than an exception.
                        throw new System.Exception("Invalid Deposit Schema Name");
                }

            }
            catch (Exception exc)
            {
                System.Diagnostics.Trace.WriteLine(exc.ToString(), "Debug");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Serializes FIApprovalCriteria inside the SerializationContainer chosen by SchemaType and
        /// returns the XML text. Any exception, including the one for an unsupported schema, is
        /// traced and turned into an empty string.
        /// </summary>
        public String WriteCriteriaToXml()
        {
            try
            {

                using ( StringWriter stringWriter = new StringWriter ( new StringBuilder () ) )
                {

                    using ( System.Xml.XmlTextWriter xmlTextWriter = new System.Xml.XmlTextWriter ( stringWriter ) )
                    {

                        switch ( SchemaType )
                        {
                            case DepositSchemaType.Merchant:
                            {
                                XmlSerializer serializer = new XmlSerializer(typeof( SerializationContainer<FIMerchantApprovalCriteria>));
                                // The as cast gives null when FIApprovalCriteria is not an
                                // FIMerchantApprovalCriteria, for example on a profile built with
                                // the parameterless constructor, so Content is then null. The
                                // Version literal is written but never compared by
                                // ReadCriteriaFromXml, which reads only Content.
                                serializer.Serialize(xmlTextWriter, new SerializationContainer<FIMerchantApprovalCriteria>
                                    {
                                        Content = FIApprovalCriteria as FIMerchantApprovalCriteria,
                                        Version = "18.0.0.0"
                                    });
                                break;
                            }
                            case DepositSchemaType.ATM:
                            {
                                XmlSerializer serializer = new XmlSerializer(typeof( SerializationContainer<FIAtmApprovalCriteria>));
                                // Same pattern for ATM: Content is null unless FIApprovalCriteria
                                // is an FIAtmApprovalCriteria.
                                serializer.Serialize(xmlTextWriter, new SerializationContainer<FIAtmApprovalCriteria>
                                    {
                                        Content = FIApprovalCriteria as FIAtmApprovalCriteria,
                                        Version = "18.0.0.0"
                                    });
                                break;
                            }

                            default:
                                throw new System.Exception("Invalid Deposit Schema Name");
                        }

                        // Returns the accumulated text from inside both using blocks; the writers
                        // are disposed as control leaves them.
                        return ( stringWriter.GetStringBuilder ().ToString () );
                    }
                }

            }
            catch ( Exception exc )
            {
                System.Diagnostics.Trace.WriteLine(exc.ToString(), "Debug");
            }

            return String.Empty;
        }

        /// <summary>
        /// OldVersions
        /// </summary>
        public class OldVersions
        {
            /// <summary>
            /// Shape of the older flat merchant XML, with one Boolean per code instead of a mask;
            /// ReadCriteriaFromXml uses it for input that lacks the container.
            /// </summary>
            [Serializable]
            [XmlType(Namespace = ConfigNamespace.Value)]
            public class FIMerchantApprovalCriteria 
            {
                public Boolean Enabled { get; set; }
                public Boolean CarLar { get; set; }
                public Boolean DuplicateDetection { get; set; }
                public Boolean CaptureErrors { get; set; }
                public Boolean Iqa1 { get; set; }
                public Boolean Iqa2 { get; set; }
                public Boolean ItemAmountLimitException { get; set; }
                public Boolean DepositAmountlimitException { get; set; }
                /// <summary>
                /// Maps each true Boolean to its flag in Mask and keeps Enabled; for example,
                /// Enabled true with only CarLar and Iqa1 true gives Mask = NoApprovalCodes |
                /// CarLar | Iqa1. Other fields, such as DepositSampling 30 and the placeholder
                /// strings, come from the new type's constructor.
                /// </summary>
                public DepositGateway.Configuration.FIMerchantApprovalCriteria Upgrade()
                {
                    var criteria = new DepositGateway.Configuration.FIMerchantApprovalCriteria
                        {
                            Mask = FIApprovalCodes.NoApprovalCodes,
                            Enabled = this.Enabled
                        };

                    if(CarLar){criteria.Mask |= FIApprovalCodes.CarLar;}
                    if(DuplicateDetection){criteria.Mask |= FIApprovalCodes.DuplicateDetection;}
                    if(CaptureErrors){criteria.Mask |= FIApprovalCodes.CaptureErrors;}
                    if(Iqa1){criteria.Mask |= FIApprovalCodes.Iqa1;}
                    if(Iqa2){criteria.Mask |= FIApprovalCodes.Iqa2;}
                    if(ItemAmountLimitException){criteria.Mask |= FIApprovalCodes.ItemAmountLimitException;}
                    if(DepositAmountlimitException){criteria.Mask |= FIApprovalCodes.DepositAmountlimitException;}

                    // An enabled old record with every flag false would end with NoApprovalCodes,
                    // so it gets CarLarAndIqa instead; a disabled one keeps NoApprovalCodes.
                    if (criteria.Mask == FIApprovalCodes.NoApprovalCodes && criteria.Enabled)
                    {
                        criteria.Mask = FIApprovalCodes.CarLarAndIqa;
                    }

                    return criteria;
                }
            }
        }

    }

    [Serializable]
    [XmlType(Namespace = ConfigNamespace.Value)]
    [System.Diagnostics.DebuggerDisplay("Enabled={Enabled} Mask={Mask}")]
    public class FIMerchantApprovalCriteria : FIApprovalCodesCriteria
    {
        public const Int32 DefaultNewMerchantForDays = 30;
        public const Int32 DefaultNewMerchantAccountForDays = 30;

        public const String DefaultAccount = "<Deposit Account>";
        public const String DefaultTR = "<Deposit Transit Routing>";
        public const String DefaultSerial = "<Deposit Serial Number>";
        public const String DefaultTC = "<Deposit TranCode>";
        public const Boolean DefaultAuditRequired = false;
        public const IntervalType DefaultAuditInterval = IntervalType.None;

        /// <summary>
        /// A single constant mask combining the eight codes named below;
        /// DepositAmountlimitException is not among them.
        /// </summary>
        public const FIApprovalCodes ItemCodes =
            FIApprovalCodes.DuplicateDetection |
            FIApprovalCodes.CarLar |
            FIApprovalCodes.CaptureErrors |
            FIApprovalCodes.Iqa1 |
            FIApprovalCodes.Iqa2 |
            FIApprovalCodes.ItemAmountLimitException |
            FIApprovalCodes.MicrErrors |
            FIApprovalCodes.ForeignItems;

        /// <summary>
        /// A public field, so XmlSerializer writes it as an attribute under the name given in
        /// XmlAttribute, with the value preserve.
        /// </summary>
        [XmlAttribute("xml:space")]
        public string SpacePreserve = "preserve";

        #region Constructors

        /// <summary>
        /// Base constructors run first, so the instance also starts with NoApprovalCodes and
        /// DepositSampling 30; DepositAmountThresholdLimit gets a new Currency rather than staying
        /// null.
        /// </summary>
        public FIMerchantApprovalCriteria()
            : base()
        {
            this.NewMerchantForDays = DefaultNewMerchantForDays;
            NewMerchantAccountForDays = DefaultNewMerchantAccountForDays;
            Account = FIMerchantApprovalCriteria.DefaultAccount;
            TR = FIMerchantApprovalCriteria.DefaultTR;
            Serial = FIMerchantApprovalCriteria.DefaultSerial;
            TC = FIMerchantApprovalCriteria.DefaultTC;
            MICR = string.Empty;
            AuditRequired = FIMerchantApprovalCriteria.DefaultAuditRequired;
            AuditInterval = DefaultAuditInterval;
            DepositAmountThresholdLimit = new Currency();
        }

        #endregion
        public int NewMerchantForDays { get; set; }
        public int NewMerchantAccountForDays { get; set; }
        public string Account { get; set; }
        public string TR { get; set; }
        public string Serial { get; set; }
        public string TC { get; set; }
        public Currency DepositAmountThresholdLimit { get; set; }
        public string MICR { get; set; }
        public bool AuditRequired { get; set; }
        public IntervalType AuditInterval { get; set; }

        /// <summary>
        /// Forces Enabled to true; everything other than Mask keeps its constructor default.
        /// </summary>
        public static FIMerchantApprovalCriteria From(FIApprovalCodes mask)
        {
            return new FIMerchantApprovalCriteria{Mask = mask, Enabled = true};
        }

        /// <summary>
        /// Copies only Mask, DepositSampling, Enabled and EntityType; ItemLevelRejectEnabled and
        /// the merchant-specific fields keep constructor defaults.
        /// </summary>
        public static FIMerchantApprovalCriteria From(FIApprovalCodesCriteria criteria)
        {
            return new FIMerchantApprovalCriteria{Mask = criteria.Mask, DepositSampling = criteria.DepositSampling, Enabled = criteria.Enabled, EntityType = criteria.EntityType};
        }

        /// <summary>
        /// Shallow copy of every field, the same as the base Clone.
        /// </summary>
        public override object Clone()
        {
            return this.MemberwiseClone();
        }

    }

    [Serializable]
    [XmlType(Namespace = ConfigNamespace.Value)]
    [System.Diagnostics.DebuggerDisplay("Enabled={Enabled} Mask={Mask}")]
    public class FIAtmApprovalCriteria : AtmFIApprovalCodesCriteria
    {
        public const AtmFIApprovalCodes ItemCodes =
            AtmFIApprovalCodes.DuplicateDetection |
            AtmFIApprovalCodes.CarLar;

        public Currency DepositAmountThresholdLimit { get; set; }
        public Currency ItemAmountLimitException { get; set; }

        /// <summary>
        /// Both Currency properties start as new instances rather than null; Mask starts at
        /// NoApprovalCodes from the base constructor.
        /// </summary>
        public FIAtmApprovalCriteria ()
            : base()
        {
            DepositAmountThresholdLimit = new Currency ();
            ItemAmountLimitException = new Currency();
        }

        public static FIAtmApprovalCriteria From(AtmFIApprovalCodes mask)
        {
            return new FIAtmApprovalCriteria{Mask = mask, Enabled = true};
        }

        /// <summary>
        /// Copies only Mask and Enabled; ItemLevelRejectEnabled and both Currency values keep their
        /// defaults.
        /// </summary>
        public static FIAtmApprovalCriteria From(AtmFIApprovalCodesCriteria criteria)
        {
            return new FIAtmApprovalCriteria{Mask = criteria.Mask, Enabled = criteria.Enabled};
        }
        public override object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
