using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration; 

/// <summary>
/// Properties specific to the web application configuration.
/// </summary>
[XmlType(Namespace = "http://schemas.depositgateway.example/direct/depositgateway/config")]
public class ConfigAdminConfiguration : XmlExtendable
{
    /// <summary>
    /// The URL and directory start as empty strings; the three flags default to false.
    /// </summary>
    private string _reportingWebServiceUrl = string.Empty;
    private string _reportsRootDirectory = string.Empty;
    private Boolean _showBilling;
    /// <summary>
    /// When true, more than one merchant may use the same deposit account number.
    /// </summary>
    private Boolean _allowDuplicateMerchantDDA;
    private Boolean _showBillingOrganizationAtMerchantAndLocation;

    /// <summary>
    /// Gets or sets a value that indicates whether the site displays billing.
    /// </summary>
    /// <value><c>true</c> if showing billing; otherwise, <c>false</c>.</value>
    public bool ShowBilling
    {
        get { return _showBilling; }
        set { _showBilling = value; }
    }

    /// <summary>
    /// Gets or sets a value that indicates whether an association between merchant deposit account number
    /// and other merchant's other account number of funds type is required.
    /// </summary>
    public bool AllowDuplicateMerchantDDA
    {
        get { return _allowDuplicateMerchantDDA; }
        set { _allowDuplicateMerchantDDA = value; }
    }

    /// <summary>
    /// Gets or sets a value that indicates whether the site displays billing. Replaced by ShowBilling property. Left for backward compatibility.
    /// </summary>
    /// <value><c>true</c> if showing billing; otherwise, <c>false</c>.</value>
    [Obsolete("The ShowScannerOrders property has been replaced by the ShowBilling property.")]
    public bool ShowScannerOrders
    {
        // This is kept only as an alias: it reads and writes the same field as ShowBilling, so
        // setting either one changes both.
        get { return _showBilling; }
        set { _showBilling = value; }
    }

    /// <summary>
    /// Gets or sets a value that indicates whether the site displays billing organization on merchant and location.
    /// </summary>
    public bool ShowBillingOrganizationAtMerchantAndLocation
    {
        get { return _showBillingOrganizationAtMerchantAndLocation; }
        set { _showBillingOrganizationAtMerchantAndLocation = value; }
    }

    /// <summary>
    /// Gets or sets the URL of the reporting web service.
    /// </summary>
    /// <value>The reporting URL.</value>
    public String ReportingWebServiceUrl
    {
        get => _reportingWebServiceUrl;
        set => _reportingWebServiceUrl = value;
    }

    /// <summary>
    /// Gets or sets the name of the folder containing reports on the reporting server.
    /// </summary>
    /// <value>The name of the reports.</value>
    public String ReportsRootDirectory
    {
        get => _reportsRootDirectory;
        set => _reportsRootDirectory = value;
    }
}
