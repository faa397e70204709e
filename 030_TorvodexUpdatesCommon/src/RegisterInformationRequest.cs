/*
 * Two request types for client registration. RegisterInformationRequest carries a client id with a
 * machine name, description, location, display location and a proxy-host flag.
 * RegisterClientUpgradeCodesRequest carries a client id with a list of upgrade code Guids. Only
 * the first type has the Serializable and XmlType attributes.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Torvodex.Updates.Common
{
    [Serializable]
    [XmlType(Namespace = "http://schemas.vendor.example/update")]
    public class RegisterInformationRequest
    {
        #region Constructors

        public RegisterInformationRequest()
        { }

        /// <summary>
        /// Sets the client id through its field and everything else through properties; both routes
        /// store into the same fields, so the order does not matter.
        /// </summary>
        public RegisterInformationRequest(int clientId,
            string machineName, string description, 
            string location, string locationDisplay, bool isProxyHost)
        {
            MachineName = machineName;
            Description = description;
            IsProxyHost = isProxyHost;
            this.clientId = clientId;
            Location = location;
            LocationDisplay = locationDisplay;
        }

        private string machineName;
        private string description;
        private bool isProxyHost;
        private int clientId;
        private string location;
        private string locationDisplay;


        #endregion

        #region Properties

        public string MachineName
        {
            get { return machineName; }
            set { machineName = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public string Location
        {
            get { return location; }
            set { location = value; }
        }

        public string LocationDisplay
        {
            get { return locationDisplay; }
            set { locationDisplay = value; }
        }
        

        public int ClientId
        {
            get { return clientId; }
            set { clientId = value; }
        }
        public bool IsProxyHost
        {
            get { return isProxyHost; }
            set { isProxyHost = value; }
        }
        #endregion
    }

    /// <summary>
    /// Without XmlType it serializes in the default XML namespace, unlike the other requests, and
    /// without Serializable it cannot go through field-based runtime serialization.
    /// </summary>
    public class RegisterClientUpgradeCodesRequest
    {
          #region Constructors

        public RegisterClientUpgradeCodesRequest()
        { }

        /// <summary>
        /// Stores the caller's list reference rather than a copy, so later changes to that list
        /// show up in the request.
        /// </summary>
        public RegisterClientUpgradeCodesRequest(int clientId, List<Guid> clientUpgradeCodes)
        {
            ClientId = clientId;
            ClientUpgradeCodesTobeSendWebService = clientUpgradeCodes;
        }

        private int clientId;
        /// <summary>
        /// Null after the parameterless constructor, unlike the list fields in the other types,
        /// which start empty.
        /// </summary>
        private List<Guid> clientUpgradeCodesTobeSendWebService;

        #endregion

        #region Properties

        public int ClientId
        {
            get { return clientId; }
            set { clientId = value; }
        }

        public List<Guid> ClientUpgradeCodesTobeSendWebService
        {
            get { return clientUpgradeCodesTobeSendWebService; }
            set { clientUpgradeCodesTobeSendWebService = value; }
        }
        #endregion
    }
}
