using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration; 

/// <summary>
/// This class represents the details for a Merchant used in the Move service.
/// This is a half measure to help with making this service more general towards all Configuration Types.
/// </summary>
[XmlType(Namespace = "http://schemas.depositgateway.example/direct/depositgateway/config")]
[Serializable]
public class MoveListEntryDetails
{
    /// <summary>
    /// MerchantNumber
    /// </summary>
    public string MerchantNumber { get; set; }
    /// <summary>
    /// List of MerchantAccount
    /// </summary>
    public List<MerchantUserAccount> Accounts { get; set; }
    /// <summary>
    /// Virtual Deposit Ticket Type.
    /// </summary> 
    public String VirtualDepositTicketType { get; set; }
    /// <summary>
    /// Like the other members, these have no defaults and stay null until set.
    /// </summary>
    public String VirtualBatchTicketType { get; set; }
    public String AccountField { get; set; }

    /// <summary>
    /// Returns the merchant accounts
    /// </summary>
    /// <returns></returns>
    public List<MerchantAccount> GetMerchantAccounts()
    {
        // Each item is added as its MerchantAccount base type; the objects are the same, not
        // copies. A null Accounts list throws when it is enumerated.
        var retList = new List<MerchantAccount>();
        foreach (var account in Accounts)
        {
            retList.Add(account);
        }
        return retList;
    }
}
