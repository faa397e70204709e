/*
 * Holds three boolean security switches, each false until set. Unlike the other types here, it has
 * no XML type attribute.
 */
namespace Syrinex.Direct.DepositGateway.Configuration;

public class MfaSecurityOptions
{
    private bool _outOfBand;
    private bool _userContactPrompt;

    public MfaSecurityOptions() {}

    public bool OutOfBand
    {
        get => _outOfBand;
        set => _outOfBand = value;
    }

    public bool UserContactPrompt
    {
        get => _userContactPrompt;
        set => _userContactPrompt = value;
    }

    public bool ThreatMetrix { get; set; }
}
