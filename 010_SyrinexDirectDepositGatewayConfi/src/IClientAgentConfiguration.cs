/*
 * Timing settings for a client agent, each a TimeSpan that implementers can read and set.
 */
using System;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    public interface IClientAgentConfiguration
    {
        TimeSpan Interval { get; set; }
        TimeSpan RunDelay { get; set; }
        TimeSpan HealthCheckInterval { get; set; }
    }
}
