/*
 * Adapts messages from branch capture clients into the forms the gateway services expect, using a
 * cached configuration provider to resolve branches, groups and institutions. CreateHealthCheck
 * copies counts from a client health check into a branch health check. It also fills in the source
 * name, branch id and capture engine name on each embedded deposit status. TransformTransmission
 * wraps a node in a document if needed, resolves the institution from the deposit's source branch,
 * and stamps the institution, user and device id length. ConvertTransmissionItemsInXmlDocument
 * then rewrites each item's custom fields, capture user name and sequence numbers in place.
 */
using System;
using System.Xml;
using System.Xml.XPath;

using Syrinex.Direct.DepositGateway.Configuration;
using Syrinex.Direct.DepositGateway.Services.DGMessaging;
using Syrinex.Direct.DepositGateway.Common;
using Syrinex.Direct.Messaging;

namespace Syrinex.Direct.DepositGateway.Services.BranchProxy
{
    /*
     * A way to decouple the WCF service
     * layer from the underlying service business
     * domain, mostly by encapsulating the interactions
     * for WCF proxies in by using a Proxy instance. 
     * Some other decoupling occurs to allow the 
     * Web client to exist apart from the 
     * domain.
     */
    public class BranchProxyCore
    {
        /// <summary>
        /// Lookup source for every branch, group and institution resolution in this class.
        /// </summary>
        CachedConfigurationProvider Cache;
        
        public BranchProxyCore(CachedConfigurationProvider cache)
        {
            Cache = cache;
        }
        
        /*
         * Modifications made to prevent extraneous DGMessaging code from dependening on a
         * transitive dependency on shared logic between the client proxy and the legacy 
         * client messages. Please see Syrinex.Direct.Messaging.HealthCheckMessage
         */
        public BranchHealthCheckMessage CreateHealthCheck(MessageTransmission transmission, Branch defaultBranch)
        {
            // The content must be a HealthCheckMessage; the cast throws otherwise.
            var hc = (HealthCheckMessage)transmission.Content;
            // Counts start at zero and the interval at 900. The counts are replaced only where the
            // client supplied the matching arrays.
            var proxyhc = new BranchHealthCheckMessage
            {
                BranchId = defaultBranch.BranchId,
                BranchInterval = 900,
                CaptureRunsInProcess = 0,
                CaptureRunsPendingUpload = 0,
                ItemsPendingUpload = 0,
                DepositStatusDetails = string.Empty,
                ClientId = hc.ClientId,
                IPAddress = hc.IPAddress
            };

            if (null != hc.RunsAwaitingUpload)
            {
                proxyhc.CaptureRunsPendingUpload = hc.RunsAwaitingUpload.Length;
            }
            if (null != hc.RunsInProcess)
            {
                proxyhc.CaptureRunsInProcess = hc.RunsInProcess.Length;
            }
            // local-name() matches CaptureDepositStatus elements at any depth and in any
            // namespace, so both prefixed and unprefixed status elements are rewritten.
            if (!(null == hc.DepositStatusDetails))
            {
                //  "local-name()=CaptureDepositStatus"
                XPathNodeIterator it = hc.DepositStatusDetails.CreateNavigator().Select("//*[local-name()='CaptureDepositStatus']");
                while (it.MoveNext())
                {
                    XPathNavigator bId = it.Current.SelectSingleNode("SourceName");
                    // Each status starts with the default branch. A named branch found in the
                    // cache replaces it, while an unknown name keeps the default id but leaves the
                    // name as sent.
                    Guid branchId = defaultBranch.BranchId;

                    if (null != bId
                        && !(String.IsNullOrEmpty(bId.Value)))
                    {
                        Branch x = Cache.GetBranch(bId.Value, true);
                        if (x != null)
                        {
                            branchId = x.BranchId;
                        }
                    }
                    else
                    {
                        // A status with no source name gets the default branch's name, in the
                        // status element's own prefix and namespace.
                        it.Current.AppendChildElement(
                            it.Current.Prefix, "SourceName", it.Current.NamespaceURI, defaultBranch.Name);

                    }


                    // BranchId is overwritten when present and added when absent, so each status
                    // ends with the resolved id.
                    bId = it.Current.SelectSingleNode("BranchId");
                    if (bId != null)
                    {
                        bId.SetValue(branchId.ToString());
                    }
                    else
                    {
                        it.Current.AppendChildElement(
                             it.Current.Prefix, "BranchId", it.Current.NamespaceURI, branchId.ToString());
                    }

                    bId = it.Current.SelectSingleNode("CaptureEngineName");
                    if (bId != null)
                    {

                        // An existing non-empty engine name is kept; only empty or missing names
                        // take the transmission's capture server name.
                        if (String.IsNullOrEmpty(bId.Value))
                        {
                            bId.SetValue(transmission.CaptureServerName);
                        }
                    }
                    else
                    {
                        it.Current.AppendChildElement(
                             it.Current.Prefix, "CaptureEngineName",
                                 it.Current.NamespaceURI, transmission.CaptureServerName);
                    }
                }
                // The edited XML is serialized, so the outgoing message carries the filled-in
                // fields.
                proxyhc.DepositStatusDetails = hc.DepositStatusDetails.OuterXml;
            }
            return proxyhc;
        }

        
        /*
         * Converts a capture XML deposit transmission to a valid
         * Update Order service transmission so that it can be stsored. [Branch Proxy]
         */
        public XmlDocument TransformTransmission(XmlNode transmission, string userName, string deviceId, Institution defaultInstitution)
        {
            XmlDocument doc = null;

            // A document is edited in place and returned. Any other node is deep-imported into a
            // new document, which is the one edited.
            if (transmission is XmlDocument)
            {
                doc = (XmlDocument)transmission;
            }
            else
            {

                doc = new XmlDocument();
                doc.AppendChild(doc.ImportNode(transmission, true));
            }

            return TransformTransmissionDocument(doc, userName, deviceId, defaultInstitution);
        }

        public XmlDocument TransformTransmissionDocument(XmlDocument doc, string userName, string deviceId, Institution defaultInstitution)
        {
            XmlNode node = null;
            XmlNamespaceManager nsmgr = null;
            var institution = defaultInstitution;
            string deviceIdLenStr = string.Empty;
            // -1 marks that the deposit gave no device id length; SetSequenceNumber then uses the
            // device id's own length.
            int deviceIdLen = -1;

            nsmgr = new XmlNamespaceManager(doc.NameTable);
            nsmgr.AddNamespace("dir", Syrinex.Direct.DirectNamespace.Direct);

           
            // The root step has no prefix, so DepositTransmission must be in no namespace while
            // its children are in the Direct namespace.
            var importantNode = doc.SelectSingleNode("/DepositTransmission/dir:Deposit/dir:SourceName", nsmgr);
            node = importantNode;
            if (importantNode != null && !String.IsNullOrEmpty(node.InnerText))
            {
                var branch = Cache.GetBranch(node.InnerText, true);
                if (branch != null)
                {
                    var group = Cache.GetGroup(branch.BranchGroupId);
                    if (group !=  null)
                    {
                        // The institution of the source branch's group replaces the default,
                        // unless the default is already that institution, which skips a cache
                        // lookup.
                        if (institution == null || institution.InstitutionId != group.InstitutionId)
                        {
                            institution = Cache.GetInstitution(group.InstitutionId);
                        }
                    }
                }
            }

            // When no branch was resolved, the default institution's id is written.
            if ((node = doc.SelectSingleNode("/DepositTransmission/dir:Deposit/dir:InstitutionId", nsmgr)) != null)
            {
                node.InnerText = institution.InstitutionId.ToString();
            }

            if ((node = doc.SelectSingleNode("/DepositTransmission/dir:Deposit/dir:Username", nsmgr)) != null)
            {
                node.InnerText = userName;
            }

            if ((node = doc.SelectSingleNode("/DepositTransmission/dir:Deposit/dir:DeviceIdLength", nsmgr)) != null)
            {
                deviceIdLenStr = node.InnerText;
                if (!String.IsNullOrEmpty(deviceIdLenStr))
                {
                    // Convert.ToInt32 throws on non-numeric text, so a malformed length stops the
                    // transform.
                    deviceIdLen = Convert.ToInt32(deviceIdLenStr);
                }
            }


            ConvertTransmissionItemsInXmlDocument(doc, nsmgr, institution, deviceId, deviceIdLen);
            return doc;
        }
        

        /*
         * Move the institution's custom fields from the Fields element
         * into CustomFields, copy the UserName node in Fields to
         * CaptureUserName in Fields, and prefix the sequence numbers
         * with the device id
         */
        static void ConvertTransmissionItemsInXmlDocument(XmlDocument doc, XmlNamespaceManager nsmgr,
            Institution institution, string deviceId, int idLength)
        {
            // Visits every child of Items in the Direct namespace, whatever the item type.
            XPathNodeIterator it = doc.CreateNavigator().Select("/DepositTransmission/dir:Items/dir:*", nsmgr);
            while (it.MoveNext())
            {
                // Custom fields are handled only when the institution defines branch item custom
                // fields.
                if (institution.BranchItemCustomFields.Count > 0)
                {
                    var fieldsNode = it.Current.SelectSingleNode("dir:CustomFields", nsmgr);

                    //Note: Document must be valid against the XSD schema for this to work.
                    foreach (CustomField customField in institution.BranchItemCustomFields)
                    {
                        // The field name goes straight into the XPath, so it must be an element
                        // name under Fields in the Direct namespace; absent fields are skipped.
                        XPathNavigator n = it.Current.SelectSingleNode(
                          "dir:Fields/dir:" + customField.Name, nsmgr);
                        if (n != null)
                        {
                             fieldsNode.AppendChild(n);
                        }
                    }
                }

              /*  This Tranforms any fields with "UserName"
                into CaptureUserName as per update order*/
                XPathNavigator userNameNode = it.Current.SelectSingleNode("dir:Fields/dir:UserName", nsmgr);
                XPathNavigator fNode = it.Current.SelectSingleNode("dir:Fields", nsmgr);
                if (userNameNode != null && fNode != null)
                {
                    // CaptureUserName is added with the user name value in the item's own prefix
                    // and namespace; the UserName element stays in Fields.
                    fNode.AppendChildElement(
                        it.Current.Prefix, "CaptureUserName", it.Current.NamespaceURI, userNameNode.Value);
                }

                //ConvertOriginalSequenceNodeToContainDeviceId
                if (!String.IsNullOrEmpty(deviceId))
                {
                    // The current and the original capture sequence are prefixed the same way; a
                    // missing element is skipped inside SetSequenceNumber.
                    SetSequenceNumber(it.Current.SelectSingleNode("dir:CaptureSequence", nsmgr), deviceId, idLength);
                    SetSequenceNumber(it.Current.SelectSingleNode("dir:OriginalCapSequence", nsmgr), deviceId, idLength);
                }
            }
        }

        static void SetSequenceNumber(XPathNavigator sequenceNav, string deviceId, int idLength)
        {
            if (sequenceNav != null)
            {
                string capSeqNum = sequenceNav.Value.ToString();

                // Sequences of 15 or more characters, and an explicit length of zero, leave the
                // value unchanged. A sequence longer than the pad width is not cut, so with
                // idLength 4 a 12-digit sequence gives 16 characters after the 4-character device
                // id.
                if (capSeqNum.Length < 15 && !(String.IsNullOrEmpty(deviceId)) && idLength != 0)
                {
                    // Pads the number so that device id plus number total 15 characters. With
                    // idLength 4 and sequence "123", the number becomes 00000000123 and is
                    // prefixed with the device id. With the default idLength of -1, the device
                    // id's own length is used.
                    int zeroPad = 15 - (idLength < 0 ? deviceId.Length : idLength);

                    capSeqNum = capSeqNum.PadLeft(zeroPad, '0');
                    sequenceNav.SetValue(deviceId + capSeqNum);
                }
            }

        }
    }
}
