/*
 * Protects fields of a merchant configuration XML document on top of the inherited DataProtection
 * routines. The file, stream and byte-array overrides only forward to the base class.
 * EncryptSmartClientConfigurationData loads the XML, runs a fixed series of XPath queries in the
 * cfg namespace, and hands each result list to EncryptNodeList, which replaces each matched
 * element's markup with Base64 text of its encrypted UTF-16 bytes.
 * DecryptSmartClientConfigurationData runs a matching set of queries, and DecryptNodeList restores
 * the markup. Both helpers reach the cipher through the virtual EncryptTextStream and
 * DecryptTextStream, so overrides of those methods are what they use.
 */
#region Imported Namespaces

using System;
using System.IO;
using System.Xml;

#endregion

namespace Syrinex.Direct.Utility
{
    #region Merchant Data Protection Class Definition

    ///<summary> 
    ///Class to handle data protection 
    ///</summary> 
    public class MerchantDataProtection : DataProtection
    {
        #region Private Members

        /// <summary>
        /// Holds the entropy given to the constructor. The same string is also handed to the
        /// DataProtection constructor.
        /// </summary>
        private string _entropy;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the MerchantDataProtection class.
        /// </summary>
        /// <param name="entropy">Entropy value to be used for encrypting or decrypting the data</param>
        public MerchantDataProtection(string entropy)
            : base(entropy)
        {
            // The base constructor has already run with this value before this check, so an empty
            // string is rejected only after the base has received it. A null entropy is not equal
            // to "" and passes this check.
            if (entropy == "")
            {
                // A plain Exception is thrown, so callers cannot catch a narrower type for this
                // case, and no instance is created.
                throw (new Exception("Data Protection Entropy is empty"));
            }
            // Assigned only after the empty check has passed.
            _entropy = entropy;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Encrypts a file using a different user key for decryption.
        /// </summary>
        public override void EncryptFile(string sourceFilePath)
        {
            // Adds no behaviour and passes the same path straight to the DataProtection
            // implementation.
            base.EncryptFile(sourceFilePath);
        }

        /// <summary>
        /// Encrypts a FileStream and returns the stream. It expects the stream to have already been opened by the caller who is also responsible for closing it.
        /// The returned stream will be opened and readable.
        /// The output stream is a comma delimited file containing the encrypted values made up of bytes represented as a string.
        /// </summary>
        /// <returns>FileStream</returns>
        public override Stream EncryptFile(Stream sourceFileStream)
        {
            // Returns whatever stream the base produces. The caller keeps ownership of
            // sourceFileStream and must close it, and also owns the returned stream.
            return base.EncryptFile(sourceFileStream);
        }

        ///<summary>
        ///Decrypts a file using a different user key for encryption.
        ///</summary>
        ///<param name="sourceFilePath">Input File Path</param> 
        public override byte[] DecryptFile(string sourceFilePath)
        {
            // Passes the path straight through to the base and returns its byte array unchanged.
            return base.DecryptFile(sourceFilePath);
        }

        /// <summary>
        /// Decrypts a FileStream. It expects the stream to have already been opened by the caller who is also responsible for closing it. The file contains delimited numbers that represent a string of bytes.
        /// </summary>
        /// <returns>true if decrypted the file stream otherwise false</returns>
        public override bool DecryptFile(FileStream sourceFileStream)
        {
            // Passes the caller's open stream to the base. The caller keeps ownership of that
            // stream and closes it.
            return base.DecryptFile(sourceFileStream);
        }

        /// <summary>
        /// Encrypts a MemoryStream and returns the encrypted stream.
        /// It expects sourceStream has already been opened by the caller who is also responsible for closing it.
        /// The returned file will be opened and readable.
        /// </summary>
        /// <param name="sourceText">MemoryStream containing plain text</param>
        /// <returns>MemoryStream containing encrypted text</returns>
        /// <exception cref="System.Security.SecurityException"></exception>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.IO.IOException"></exception>
        public override MemoryStream EncryptTextStream(MemoryStream sourceText)
        {
            // EncryptNodeList calls this method once for every selected XML node, so anything
            // added here applies to each encrypted field. The caller owns the returned stream, and
            // EncryptNodeList disposes it in a using block.
            MemoryStream encryptedText = base.EncryptTextStream(sourceText);
            return encryptedText;
        }

        /// <summary>
        /// Encrypts byte[] and returns byte[].
        /// </summary>
        /// <param name="sourceText">Bytes containing plain text</param>
        /// <returns>Bytes containing encrypted text</returns>
        /// <exception cref="System.Security.SecurityException"></exception>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.IO.IOException"></exception>
        public override byte[] EncryptTextStream(byte[] sourceText)
        {
            // The node helpers use the MemoryStream overload rather than this byte-array one, so
            // changing this method does not affect the XML field encryption.
            byte[] encryptedText = base.EncryptTextStream(sourceText);
            return encryptedText;
        }

        /// <summary>
        /// Decrypts the encrypted MemoryStream and returns the decrypted stream.
        /// </summary>
        /// <param name="encryptedText">MemoryStream containing encrypted text</param>
        /// <returns>MemoryStream containing decrypted text</returns>
        /// <exception cref="System.Security.SecurityException"></exception>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.IO.IOException"></exception>
        public override MemoryStream DecryptTextStream(MemoryStream encryptedText)
        {
            // DecryptNodeList calls this method for every node whose decoded bytes pass
            // IsStreamEncrypted, and disposes the returned stream after copying its bytes out.
            MemoryStream decryptedText = base.DecryptTextStream(encryptedText);
            return decryptedText;
        }


        /// Encrypt the sensitive information in the Merchant Smart Client Configuration xml file
        /// <param name="memStream">Stream holding the source Configuration xml</param>
        /// <param name="encryptedOutFileStream">Stream of the output encrypted file</param>
        /// <returns>true if encryption was successful otherwise false</returns>
        public bool EncryptSmartClientConfigurationData(MemoryStream memStream, FileStream encryptedOutFileStream)
        {
            // The document is built fresh for each call. Only encryptedOutFileStream receives the
            // encrypted result, and memStream is used purely as input.
            XmlDocument masterDoc = new XmlDocument();
            // The source is rewound so that Load reads from the first byte, even when the caller
            // has just written the XML into memStream and left the position at its end.
            memStream.Position = 0;
         
            // Block xml external entities by not providing a url resolver
            // Fixes MSSA AAM 28427 User Controlled Data In Xml Document Loading And XML Document DTD Processing
            masterDoc.XmlResolver = null;

            // read the configuration file
            masterDoc.Load(memStream);
            // The manager is built on the document's own name table, which is what SelectNodes
            // needs to resolve the cfg prefix against the parsed names.
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(masterDoc.NameTable);
            // Every inner query step carries the cfg prefix, so only elements in this namespace
            // match them. The leading MerchantSmartClientConfiguration step has no prefix and,
            // under XPath 1.0, matches only a root element in no namespace. A root element placed
            // in a namespace would make every query return an empty list.
            nsmgr.AddNamespace("cfg", "http://schemas.solnero.com/direct/depositgateway/config");

            // Account records
            XmlNodeList xmlNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:Accounts//cfg:MerchantAccount", nsmgr);
            // The // steps match at any depth, so MerchantAccount elements nested anywhere below a
            // Merchant are included. An empty result is harmless because EncryptNodeList does
            // nothing when Count is zero.
            EncryptNodeList(xmlNodes);

            // Merchant custom fields
            XmlNodeList merchantCFNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:CustomFieldsInherited//cfg:DepositFields//cfg:CustomField", nsmgr);
            // Each custom-field query covers a different container path, and its results are
            // encrypted independently. A CustomField element that two of these paths both select
            // would therefore be encrypted twice, once per match.
            EncryptNodeList(merchantCFNodes);
            merchantCFNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:CustomFieldsInherited//cfg:ItemFields//cfg:CustomField", nsmgr);
            EncryptNodeList(merchantCFNodes);
            merchantCFNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:CustomFieldsInherited//cfg:BatchFields//cfg:CustomField", nsmgr);
            EncryptNodeList(merchantCFNodes);
            merchantCFNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:AllLevelCustomFields//cfg:DepositFields//cfg:CustomField", nsmgr);
            EncryptNodeList(merchantCFNodes);
            merchantCFNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:AllLevelCustomFields//cfg:ItemFields//cfg:CustomField", nsmgr);
            EncryptNodeList(merchantCFNodes);
            merchantCFNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:AllLevelCustomFields//cfg:BatchFields//cfg:CustomField", nsmgr);
            // The Merchant-level custom-field paths come first and the Institution-level ones
            // after. Order only matters if two paths overlap, because each pass encrypts whatever
            // the node holds at that moment.
            EncryptNodeList(merchantCFNodes);
            merchantCFNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Institution//cfg:MerchantDepositCustomFields//cfg:CustomField", nsmgr);
            EncryptNodeList(merchantCFNodes);
            merchantCFNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Institution//cfg:MerchantBatchCustomFields//cfg:CustomField", nsmgr);
            EncryptNodeList(merchantCFNodes);
            merchantCFNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Institution//cfg:MerchantItemCustomFields//cfg:CustomField", nsmgr);
            EncryptNodeList(merchantCFNodes);
            merchantCFNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Institution//cfg:BranchDepositCustomFields//cfg:CustomField", nsmgr);
            EncryptNodeList(merchantCFNodes);
            merchantCFNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Institution//cfg:BranchItemCustomFields//cfg:CustomField", nsmgr);
            EncryptNodeList(merchantCFNodes);
            merchantCFNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:DepositCustomFields//cfg:CustomField", nsmgr);
            EncryptNodeList(merchantCFNodes);
            merchantCFNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:BatchCustomFields//cfg:CustomField", nsmgr);
            EncryptNodeList(merchantCFNodes);
            merchantCFNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:ItemCustomFields//cfg:CustomField", nsmgr);
            EncryptNodeList(merchantCFNodes);
            merchantCFNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:AllLevelCustomFields//cfg:CouponFields//cfg:CustomField", nsmgr);
            EncryptNodeList(merchantCFNodes);
            merchantCFNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Institution//cfg:MerchantCouponCustomFields//cfg:CustomField", nsmgr);
            // Coupon custom fields are covered at both Merchant and Institution level. The
            // decryption method runs the same two paths.
            EncryptNodeList(merchantCFNodes);

            // Location primary contact
            XmlNodeList locationPrimaryContactNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Locations//cfg:MerchantLocation//cfg:PrimaryContact", nsmgr);
            // The whole PrimaryContact element is encrypted, including any child elements.
            // EncryptNodeList reads InnerXml and replaces it with a single Base64 text node.
            EncryptNodeList(locationPrimaryContactNodes);

            // Merchant primary contact
            locationPrimaryContactNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:PrimaryContact", nsmgr);
            // This path also reaches PrimaryContact elements at any depth below a Merchant. It is
            // not limited to Merchant's direct children.
            EncryptNodeList(locationPrimaryContactNodes);

            // Merchant institution primary contact
            locationPrimaryContactNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Institution//cfg:PrimaryContact", nsmgr);
            EncryptNodeList(locationPrimaryContactNodes);

            // Location primary address
            XmlNodeList locationPrimaryAddressNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Locations//cfg:MerchantLocation//cfg:PrimaryAddress", nsmgr);
            // Primary addresses are handled like contacts: the full inner markup of each
            // PrimaryAddress becomes one encrypted Base64 string.
            EncryptNodeList(locationPrimaryAddressNodes);

            // Merchant primary address
            locationPrimaryAddressNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:PrimaryAddress", nsmgr);
            EncryptNodeList(locationPrimaryAddressNodes);

            // Merchant Instituion primary address
            locationPrimaryAddressNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Institution//cfg:PrimaryAddress", nsmgr);
            EncryptNodeList(locationPrimaryAddressNodes);

            // Shipping address
            XmlNodeList shippingAddressNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:ScannerOrders//cfg:ScannerOrder//cfg:ShippingAddress", nsmgr);
            // Only ShippingAddress elements inside a ScannerOrder under ScannerOrders below a
            // Merchant are selected.
            EncryptNodeList(shippingAddressNodes);

            // Shipping contact
            XmlNodeList shippingContactNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:ScannerOrders//cfg:ScannerOrder//cfg:ShippingContact", nsmgr);
            // Matches the ShippingAddress path but for ShippingContact, so both parts of a scanner
            // order's shipping details are protected.
            EncryptNodeList(shippingContactNodes);

            // Device config data
            XmlNodeList deviceinstContactPhoneNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:DeviceConfig//cfg:InstitutionContactPhone", nsmgr);
            // These two DeviceConfig queries start from any DeviceConfig under the root, so they
            // also reach DeviceConfig elements nested inside Merchant or Institution.
            EncryptNodeList(deviceinstContactPhoneNodes);
            XmlNodeList devicemerContactPhoneNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:DeviceConfig//cfg:MerchantContactPhone", nsmgr);
            EncryptNodeList(devicemerContactPhoneNodes);

            // Location billing account
            XmlNodeList locationbillingaccountNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Locations//cfg:MerchantLocation//cfg:BillingAccount", nsmgr);
            // Billing account data is selected under merchant locations and, by the next query,
            // anywhere under a Merchant.
            EncryptNodeList(locationbillingaccountNodes);
            locationbillingaccountNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:BillingAccount", nsmgr);
            EncryptNodeList(locationbillingaccountNodes);

            // Location billing organization
            XmlNodeList locationbillingorganizationNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Locations//cfg:MerchantLocation//cfg:BillingOrganization", nsmgr);
            // Billing organization follows the same pair of paths as billing account, location
            // first and then Merchant.
            EncryptNodeList(locationbillingorganizationNodes);
            locationbillingorganizationNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:BillingOrganization", nsmgr);
            EncryptNodeList(locationbillingorganizationNodes);

            // Merchant payee endorsement
            XmlNodeList payeeendorsementline1 = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:DeviceConfig//cfg:PayeeEndorsementLine1", nsmgr);
            // The payee endorsement lines must sit below a DeviceConfig that is itself below a
            // Merchant. Each of the four lines is a separate element and is encrypted on its own.
            EncryptNodeList(payeeendorsementline1);
            XmlNodeList payeeendorsementline2 = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:DeviceConfig//cfg:PayeeEndorsementLine2", nsmgr);
            EncryptNodeList(payeeendorsementline2);
            XmlNodeList payeeendorsementline3 = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:DeviceConfig//cfg:PayeeEndorsementLine3", nsmgr);
            EncryptNodeList(payeeendorsementline3);
            XmlNodeList payeeendorsementline4 = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:DeviceConfig//cfg:PayeeEndorsementLine4", nsmgr);
            EncryptNodeList(payeeendorsementline4);
            XmlNodeList merchantpayeeendorsementconfig = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:PayeeEndorsementConfig", nsmgr);
            // Unlike the individual lines, each PayeeEndorsementConfig element is encrypted as a
            // whole, so all its child markup is hidden inside one Base64 string.
            EncryptNodeList(merchantpayeeendorsementconfig);
            XmlNodeList institutionpayeeendorsementconfig = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Institution//cfg:PayeeEndorsementConfig", nsmgr);
            EncryptNodeList(institutionpayeeendorsementconfig);

            // BOFD Endorsement Template
            XmlNodeList bofdendorsementtextlines = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:DeviceConfig//cfg:DeviceConfig//cfg:BOFDEndorsementTemplate//cfg:GraphicsElements//cfg:StaticTextElement//cfg:Text", nsmgr);
            // This path needs two DeviceConfig elements, one nested inside the other, before
            // BOFDEndorsementTemplate. A template under a single DeviceConfig is not selected and
            // stays in plain text.
            EncryptNodeList(bofdendorsementtextlines);

            // Scanner 60 Device Config Endorsement
            XmlNodeList endorsementline1 = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:DeviceConfig//cfg:EndorsementLine1", nsmgr);
            // These endorsement lines are matched under any DeviceConfig, without the Merchant
            // step that the payee endorsement lines need.
            EncryptNodeList(endorsementline1);
            XmlNodeList endorsementline2 = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:DeviceConfig//cfg:EndorsementLine2", nsmgr);
            EncryptNodeList(endorsementline2);
            XmlNodeList endorsementline3 = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:DeviceConfig//cfg:EndorsementLine3", nsmgr);
            EncryptNodeList(endorsementline3);

            // save the updated encrypted file in outFile
            masterDoc.Save(encryptedOutFileStream);
            // This method only ever returns true. Failures in Load, the queries, the encryption or
            // Save reach the caller as exceptions, not as a false result.
            return true;
        }

        // DecryptSmartClientConfigurationData
        public MemoryStream DecryptSmartClientConfigurationData(FileStream configFileStream)
        {
            // Every exception inside is caught and turned into null, including malformed XML, a
            // non-Base64 node value and a decryption failure. A null result therefore means either
            // that nothing was encrypted or that something failed, and callers cannot tell which.
            try
            {
                // A new document is built for each call, and the file itself is never written back
                // here. Only the returned stream carries the decrypted XML.
                XmlDocument masterDoc = new XmlDocument();
                // The stream is rewound so that Load reads the whole file. A stream that cannot
                // seek throws here, and the catch below turns that into null.
                configFileStream.Position = 0;

                // Block xml external entities by not providing a url resolver
                // Fixes MSSA AAM 28427 User Controlled Data In Xml Document Loading And XML Document DTD Processing
                masterDoc.XmlResolver = null;

                // read the configuration file
                masterDoc.Load(configFileStream);
                XmlNamespaceManager nsmgr = new XmlNamespaceManager(masterDoc.NameTable);
                // The namespace must match the one used during encryption. Any path that the
                // encryption method covers but this method does not will leave its fields as
                // Base64 text.
                nsmgr.AddNamespace("cfg", "http://schemas.solnero.com/direct/depositgateway/config");

                // Set to true when any DecryptNodeList call reports that it decrypted its list,
                // and never reset to false.
                bool encryptedData = false;

                // Account records
                XmlNodeList xmlNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:Accounts//cfg:MerchantAccount", nsmgr);
                // DecryptNodeList returns false for an empty list and also when a node fails
                // IsStreamEncrypted. A list containing a plain-text node therefore contributes
                // nothing to the flag, even if earlier nodes in it were already decrypted.
                if (DecryptNodeList(xmlNodes)) { encryptedData = true; }

                // Merchant custom fields
                XmlNodeList merchantCFNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:CustomFieldsInherited//cfg:DepositFields//cfg:CustomField", nsmgr);
                if (DecryptNodeList(merchantCFNodes)) { encryptedData = true; }
                merchantCFNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:CustomFieldsInherited//cfg:ItemFields//cfg:CustomField", nsmgr);
                if (DecryptNodeList(merchantCFNodes)) { encryptedData = true; }
                merchantCFNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:CustomFieldsInherited//cfg:BatchFields//cfg:CustomField", nsmgr);
                if (DecryptNodeList(merchantCFNodes)) { encryptedData = true; }
                merchantCFNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:AllLevelCustomFields//cfg:DepositFields//cfg:CustomField", nsmgr);
                if (DecryptNodeList(merchantCFNodes)) { encryptedData = true; }
                merchantCFNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:AllLevelCustomFields//cfg:ItemFields//cfg:CustomField", nsmgr);
                if (DecryptNodeList(merchantCFNodes)) { encryptedData = true; }
                merchantCFNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:AllLevelCustomFields//cfg:BatchFields//cfg:CustomField", nsmgr);
                if (DecryptNodeList(merchantCFNodes)) { encryptedData = true; }
                merchantCFNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Institution//cfg:MerchantDepositCustomFields//cfg:CustomField", nsmgr);
                if (DecryptNodeList(merchantCFNodes)) { encryptedData = true; }
                merchantCFNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Institution//cfg:MerchantBatchCustomFields//cfg:CustomField", nsmgr);
                if (DecryptNodeList(merchantCFNodes)) { encryptedData = true; }
                merchantCFNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Institution//cfg:MerchantItemCustomFields//cfg:CustomField", nsmgr);
                if (DecryptNodeList(merchantCFNodes)) { encryptedData = true; }
                merchantCFNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Institution//cfg:BranchDepositCustomFields//cfg:CustomField", nsmgr);
                if (DecryptNodeList(merchantCFNodes)) { encryptedData = true; }
                merchantCFNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Institution//cfg:BranchItemCustomFields//cfg:CustomField", nsmgr);
                if (DecryptNodeList(merchantCFNodes)) { encryptedData = true; }
                merchantCFNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:DepositCustomFields//cfg:CustomField", nsmgr);
                if (DecryptNodeList(merchantCFNodes)) { encryptedData = true; }
                merchantCFNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:BatchCustomFields//cfg:CustomField", nsmgr);
                if (DecryptNodeList(merchantCFNodes)) { encryptedData = true; }
                merchantCFNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:ItemCustomFields//cfg:CustomField", nsmgr);
                if (DecryptNodeList(merchantCFNodes)) { encryptedData = true; }
                merchantCFNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:AllLevelCustomFields//cfg:CouponFields//cfg:CustomField", nsmgr);
                if (DecryptNodeList(merchantCFNodes)) { encryptedData = true; }
                merchantCFNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Institution//cfg:MerchantCouponCustomFields//cfg:CustomField", nsmgr);
                // The custom-field paths are the same seventeen as in the encryption method and
                // appear in the same order.
                if (DecryptNodeList(merchantCFNodes)) { encryptedData = true; }

                // Location primary contact
                XmlNodeList locationContactNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Locations//cfg:MerchantLocation//cfg:PrimaryContact", nsmgr);
                // Contacts and addresses are decrypted by restoring their full inner markup, which
                // recreates any child elements that EncryptNodeList collapsed into text.
                if (DecryptNodeList(locationContactNodes)) { encryptedData = true; }

                // Merchant primary contact
                locationContactNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:PrimaryContact", nsmgr);
                if (DecryptNodeList(locationContactNodes)) { encryptedData = true; }

                // Merchant institution primary contact
                locationContactNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Institution//cfg:PrimaryContact", nsmgr);
                if (DecryptNodeList(locationContactNodes)) { encryptedData = true; }

                // Location primary address
                XmlNodeList locationAddressNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Locations//cfg:MerchantLocation//cfg:PrimaryAddress", nsmgr);
                if (DecryptNodeList(locationAddressNodes)) { encryptedData = true; }

                // Merchant primary address
                locationAddressNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:PrimaryAddress", nsmgr);
                if (DecryptNodeList(locationAddressNodes)) { encryptedData = true; }

                // Merchant Institution primary address
                locationAddressNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Institution//cfg:PrimaryAddress", nsmgr);
                if (DecryptNodeList(locationAddressNodes)) { encryptedData = true; }

                // Shipping Address
                XmlNodeList shippingAddressNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:ScannerOrders//cfg:ScannerOrder//cfg:ShippingAddress", nsmgr);
                // Shipping address and contact under scanner orders are restored here, mirroring
                // the encryption paths.
                if (DecryptNodeList(shippingAddressNodes)) { encryptedData = true; }

                // Shipping contact
                XmlNodeList shippingContactNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:ScannerOrders//cfg:ScannerOrder//cfg:ShippingContact", nsmgr);
                if (DecryptNodeList(shippingContactNodes)) { encryptedData = true; }

                // Device config data
                XmlNodeList deviceinstContactPhoneNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:DeviceConfig//cfg:InstitutionContactPhone", nsmgr);
                // As in encryption, these phone queries match DeviceConfig at any depth below the
                // root.
                if (DecryptNodeList(deviceinstContactPhoneNodes)) { encryptedData = true; }
                XmlNodeList devicemerContactPhoneNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:DeviceConfig//cfg:MerchantContactPhone", nsmgr);
                if (DecryptNodeList(devicemerContactPhoneNodes)) { encryptedData = true; }

                // Location billing account info
                XmlNodeList locationbillingaccountNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Locations//cfg:MerchantLocation//cfg:BillingAccount", nsmgr);
                // Billing account and, below, billing organization each use the same location and
                // Merchant paths as encryption.
                if (DecryptNodeList(locationbillingaccountNodes)) { encryptedData = true; }
                locationbillingaccountNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:BillingAccount", nsmgr);
                if (DecryptNodeList(locationbillingaccountNodes)) { encryptedData = true; }

                // Location billing org info
                XmlNodeList locationbillingorgnizationNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Locations//cfg:MerchantLocation//cfg:BillingOrganization", nsmgr);
                if (DecryptNodeList(locationbillingorgnizationNodes)) { encryptedData = true; }
                locationbillingorgnizationNodes = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:BillingOrganization", nsmgr);
                if (DecryptNodeList(locationbillingorgnizationNodes)) { encryptedData = true; }

                // Merchant payee endorsement
                XmlNodeList payeeendorsementline1 = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:DeviceConfig//cfg:PayeeEndorsementLine1", nsmgr);
                // The payee endorsement lines need a DeviceConfig below a Merchant, exactly as in
                // encryption.
                if (DecryptNodeList(payeeendorsementline1)) { encryptedData = true; }
                XmlNodeList payeeendorsementline2 = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:DeviceConfig//cfg:PayeeEndorsementLine2", nsmgr);
                if (DecryptNodeList(payeeendorsementline2)) { encryptedData = true; }
                XmlNodeList payeeendorsementline3 = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:DeviceConfig//cfg:PayeeEndorsementLine3", nsmgr);
                if (DecryptNodeList(payeeendorsementline3)) { encryptedData = true; }
                XmlNodeList payeeendorsementline4 = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:DeviceConfig//cfg:PayeeEndorsementLine4", nsmgr);
                if (DecryptNodeList(payeeendorsementline4)) { encryptedData = true; }

                // Scanner 60 Device Config Endorsement
                XmlNodeList endorsementline1 = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:DeviceConfig//cfg:EndorsementLine1", nsmgr);
                // The endorsement lines are matched under any DeviceConfig.
                if (DecryptNodeList(endorsementline1)) { encryptedData = true; }
                XmlNodeList endorsementline2 = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:DeviceConfig//cfg:EndorsementLine2", nsmgr);
                if (DecryptNodeList(endorsementline2)) { encryptedData = true; }
                XmlNodeList endorsementline3 = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:DeviceConfig//cfg:EndorsementLine3", nsmgr);
                if (DecryptNodeList(endorsementline3)) { encryptedData = true; }

                // Merchant pyee endorsement config
                XmlNodeList merchantpayeeendorsementconfig = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Merchant//cfg:PayeeEndorsementConfig", nsmgr);
                // In this method the PayeeEndorsementConfig queries come after the endorsement
                // lines, where encryption runs them before. Each query is handled independently,
                // so the order only matters if two queries select the same node.
                if (DecryptNodeList(merchantpayeeendorsementconfig)) { encryptedData = true; }

                // Institution pyee endorsement config
                XmlNodeList institutionpayeeendorsementconfig = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:Institution//cfg:PayeeEndorsementConfig", nsmgr);
                if (DecryptNodeList(institutionpayeeendorsementconfig)) { encryptedData = true; }

                // This uses the same nested DeviceConfig path as encryption, so a template under a
                // single DeviceConfig is left alone here too.
                XmlNodeList bofdendorsementtextlines = masterDoc.SelectNodes("MerchantSmartClientConfiguration//cfg:DeviceConfig//cfg:DeviceConfig//cfg:BOFDEndorsementTemplate//cfg:GraphicsElements//cfg:StaticTextElement//cfg:Text", nsmgr);
                if (DecryptNodeList(bofdendorsementtextlines)) { encryptedData = true; }

                // update the config file if config items were encrypted
                if (encryptedData == false)
                {
                    // No encrypted data, nothing to do
                    return null;
                }

                // Reached only when at least one list was decrypted. The whole document, including
                // elements that were never encrypted, is serialized into a new stream.
                MemoryStream oMStream = new MemoryStream();
                masterDoc.Save(oMStream);
                // The stream is rewound so the caller can read it from the start. The caller owns
                // the returned stream and must dispose it.
                oMStream.Position = 0;
                return oMStream;
            }
            catch (Exception)
            {
                // Among other cases, this covers a FormatException from Convert.FromBase64String
                // when a selected node holds plain text that is not valid Base64, and an
                // XmlException when decrypted text is not well-formed markup.
                return null;
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Replaces the content of each node with Base64 text of its encrypted UTF-16 markup. For
        /// example, a node holding abc becomes the six bytes 61 00 62 00 63 00 before encryption.
        /// Its new text is the Base64 form of whatever bytes the cipher returns, four characters
        /// for every three bytes with the last group rounded up.
        /// </summary>
        private void EncryptNodeList(XmlNodeList xmlNodes)
        {
            // With an empty list the document is left untouched.
            if (xmlNodes.Count > 0)
            {
                foreach (XmlNode xmlNode in xmlNodes)
                {
                    // InnerXml is used rather than InnerText so that child elements and attributes
                    // are kept inside the encrypted value and can be rebuilt on decryption.
                    // Encoding.Unicode is UTF-16 little-endian and must match the decoding in
                    // DecryptNodeList.
                    Byte[] myByteArray = System.Text.Encoding.Unicode.GetBytes(xmlNode.InnerXml.ToString());

                    using (MemoryStream notEncryptedText = new MemoryStream())
                    {
                        // The inherited PopulateStream puts the plain bytes into the stream that
                        // the using block owns.
                        PopulateStream(myByteArray, notEncryptedText);
                        // The stream is rewound so that EncryptTextStream reads from the first
                        // byte rather than from wherever filling left the position.
                        notEncryptedText.Position = 0;

                        // This is a virtual call, so an override of EncryptTextStream in this
                        // class or a subclass is what runs here. The using block disposes the
                        // returned stream once its bytes are copied.
                        using (MemoryStream encryptedText = EncryptTextStream(notEncryptedText))
                        {
                            // The stream is rewound before copying, because the stream returned by
                            // EncryptTextStream may not be positioned at its start.
                            encryptedText.Position = 0;

                            //convert stream to byte[] and then into string
                            Byte[] myArray = ReadStream(encryptedText, 0, (int)encryptedText.Length);
                            // Setting InnerText removes the node's child elements and leaves a
                            // single text node. Base64 keeps the binary cipher bytes within
                            // characters that XML accepts without escaping. The int cast of Length
                            // above assumes the ciphertext is smaller than int.MaxValue bytes.
                            xmlNode.InnerText = Convert.ToBase64String(myArray);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only if the list is non-empty and every node in it passed IsStreamEncrypted
        /// and was decrypted. It returns false for an empty list, or as soon as one node fails the
        /// check. In that case, earlier nodes in the list have already been rewritten as plain
        /// markup and later ones are left as they are.
        /// </summary>
        private bool DecryptNodeList(XmlNodeList xmlNodes)
        {
            // An empty list returns false, which is the same result as finding plain text.
            if (xmlNodes.Count > 0)
            {
                foreach (XmlNode xmlNode in xmlNodes)
                {
                    // Each node gets its own stream, disposed at the end of the iteration or on
                    // the early return.
                    using (MemoryStream encryptedText = new MemoryStream())
                    {
                        // Base64 characters need no XML escaping, so InnerXml here equals the
                        // stored text. Plain text that is not valid Base64 throws FormatException,
                        // while plain text that happens to be valid Base64 goes on to the
                        // IsStreamEncrypted check.
                        Byte[] myByteArray = Convert.FromBase64String(xmlNode.InnerXml.ToString());
                        // The inherited PopulateStream fills the stream with the decoded cipher
                        // bytes.
                        PopulateStream(myByteArray, encryptedText);
                        // The stream is rewound so that IsStreamEncrypted examines the bytes from
                        // the beginning.
                        encryptedText.Position = 0;

                        // The result of the inherited check decides whether this node, and with it
                        // the rest of the list, is treated as already plain.
                        if (IsStreamEncrypted(encryptedText) == false)
                        {
                            // the data is not encrypted, no updates were apparently made to the file which keeps it in a plain text format
                            return false;
                        }
                        // The stream is rewound again because IsStreamEncrypted may have moved the
                        // position while reading.
                        encryptedText.Position = 0;

                        // This is a virtual call, so an override of DecryptTextStream is what runs
                        // here. The returned stream is disposed after its bytes are copied.
                        using (MemoryStream notEncryptedText = DecryptTextStream(encryptedText))
                        {
                            // The stream is rewound so that ReadStream copies the decrypted bytes
                            // from the start.
                            notEncryptedText.Position = 0;

                            //convert stream to byte[] and then into string
                            Byte[] myArray = ReadStream(notEncryptedText, 0, (int)notEncryptedText.Length);
                            // Assigning InnerXml parses the decoded UTF-16 string as markup and
                            // recreates any child elements that EncryptNodeList captured. A string
                            // that is not well-formed throws XmlException, which the caller's
                            // catch handles.
                            xmlNode.InnerXml = System.Text.Encoding.Unicode.GetString(myArray);
                        }
                    }
                }
                // Reached only when no node triggered the early return, so every node in the list
                // has been decrypted.
                return true;
            }
            else
            {
                // This branch is the empty-list case; no node was examined.
                return false;
            }
        }

        #endregion
    }
    #endregion
}
