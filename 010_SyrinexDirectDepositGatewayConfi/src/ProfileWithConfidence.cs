/*
 * Pairs an ATM profile identifier with an integer confidence score.
 */
using System;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    public class ProfileWithConfidence
    {
        public Guid ATMProfileID { get; set; }
        public int Confidence { get; set; }
        public ProfileWithConfidence() { }
    }
}
