using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration; 

/// <summary>
/// A object to contain the deposit limit properties.
/// </summary>
[XmlType(Namespace = "http://schemas.depositgateway.example/direct/depositgateway/config")]
[Serializable]
[DebuggerDisplay("DepositCountLimit={DepositCountLimit} ItemCountLimit={ItemCountLimit}")]
public class DepositCountLimits : Direct.CountLimits
{
    /// <summary>
    /// State is held in this class, not in the base, so only the ObjectState constructor or the
    /// setter sets it.
    /// </summary>
    private ObjectState _state;
    private InheritableFlag _flagButDontEnforce;

    /// <summary>
    /// Constructor
    /// </summary>
    public DepositCountLimits() : base()
    {
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="state">property for _state</param>
    public DepositCountLimits(ObjectState state) : base()
    {
        // The base limits come from the base constructor; only State is taken from the argument.
        _state = state;
    }

    /// <summary>
    /// Property for State
    /// </summary>
    public ObjectState State
    {
        get => _state;
        set => _state = value;
    }

    /// <summary>
    /// Gets or sets the status to apply to a deposit or item that exceeds this limit
    /// but does not meet the criteria to be returned or suspended.
    /// </summary>
    public InheritableFlag FlagButDontEnforce
    {
        get => _flagButDontEnforce;
        set => _flagButDontEnforce = value;
    }
}
