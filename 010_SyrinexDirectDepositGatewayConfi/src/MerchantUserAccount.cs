/*
 * Extends a merchant account with a list of user names, so that an account and its users travel
 * together in move details.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration; 

/// <summary>
/// This class holds properties for a merchant account.
/// </summary>
[XmlType(Namespace = "http://schemas.depositgateway.example/direct/depositgateway/config")]
[Serializable]
public class MerchantUserAccount : MerchantAccount
{
    public MerchantUserAccount()
    {
    }

    /// <summary>
    /// Copies nine fields from an existing account. The account argument must not be null. Users is
    /// not set here and stays null until a caller assigns it.
    /// </summary>
    public MerchantUserAccount(MerchantAccount account)
    {
        AccountId = account.AccountId;
        Account = account.Account;
        DisplayOrder = account.DisplayOrder;
        InstitutionRoutingNumberId = account.InstitutionRoutingNumberId;
        Name = account.Name;
        RoutingNumber = account.RoutingNumber;
        Serial = account.Serial;
        State = account.State;
        TranCode = account.TranCode;
    }


    public List<String> Users { get; set; }
}
