/*
 * Holds one account, identified by routing number and account number under an institution, as an
 * XML-serializable record that can also print itself as readable text. Each field starts as an
 * empty string or Guid.Empty, so a new instance holds no null until a setter assigns one.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration; 

/// <summary>
/// This class holds properties for duplicate opt out account
/// </summary>
[XmlType(Namespace = "http://schemas.depositgateway.example/direct/depositgateway/config")]
[Serializable]
public class DuplicateOptOutAccount
{
    private Guid _duplicateOptOutAccountId = Guid.Empty;
    private String _accountNumber = String.Empty;
    private Guid _institutionId = Guid.Empty;
    private String _routingNumber = String.Empty;

    /// <summary>
    /// Property for DuplicateOptOutAccountId
    /// </summary>
    public Guid DuplicateOptOutAccountId
    {
        get => _duplicateOptOutAccountId;
        set => _duplicateOptOutAccountId = value;
    }

    /// <summary>
    /// Property for AccountNumber
    /// </summary>
    public string AccountNumber
    {
        get => _accountNumber;
        set => _accountNumber = value;
    }

    /// <summary>
    /// Property for InstitutionId
    /// </summary>
    public Guid InstitutionId
    {
        get => _institutionId;
        set => _institutionId = value;
    }

    /// <summary>
    /// Property for RoutingNumber
    /// </summary>
    public string RoutingNumber
    {
        get => _routingNumber;
        set => _routingNumber = value;
    }

    /// <summary>
    /// Adds only the numbers that are non-empty, and puts " and " between them only when both are
    /// present. For routing 123 and account 456 it returns "Routing Number 123 and Account Number
    /// 456". With both numbers empty or null it returns an empty string.
    /// </summary>
    public override string ToString()
    {
        var result = String.Empty;
        if (!String.IsNullOrEmpty(_routingNumber))
        {
            result = "Routing Number " + _routingNumber;
        }
        if (!String.IsNullOrEmpty(_accountNumber))
        {
            if (!String.IsNullOrEmpty(result))
            {
                result += " and ";
            }
            result += "Account Number " + _accountNumber;
        }
        return result;
    }
}
