/*
 * An extention class that handles object type conversions.
 * 
 * */

namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// Extention class for InheritableFlag.
    /// </summary>
    static public class AmountLimitExtensions
    {
        /// <summary>
        /// Translation of InheritableFlag to a bool value.
        /// </summary>
        /// <param name="flag">Inheritance Flag.</param>
        /// <returns>Bool value that reflects the inheritance flag.</returns>
        static public bool ToBoolean(this InheritableFlag flag)
        {
            // Only Enabled maps to true. None, Disabled and any other value all map to false.
            switch (flag)
            {
                case InheritableFlag.Enabled:
                    return true;

                default:
                    return false;
            }
        }
    }
}
