/*
 * Holds the source name, source location and deposit id taken from one data reader row, filled by
 * the static FromDataReader factory or through the property setters.
 */
using System;

using System.Data;


namespace Syrinex.Direct.DepositGateway.Configuration
{
    public class SyrinexDepositGatewayDepositRecord
    {
        #region Constructor
        public SyrinexDepositGatewayDepositRecord()
        {
        }
        #endregion

        #region Properties
        public String SourceName { get; set; }
        public String SourceLocation { get; set; }

        public Guid DepositId { get; set; }
        #endregion

        /// <summary>
        /// Reads the current row by column name; a missing column or a DBNull value makes the
        /// lookup or cast throw.
        /// </summary>
        public static SyrinexDepositGatewayDepositRecord FromDataReader(IDataReader reader)
        {
            return new SyrinexDepositGatewayDepositRecord
                       {
                           DepositId = (Guid) reader["DepositId"],
                           SourceLocation = (string) reader["SourceLocation"],
                           SourceName = (string) reader["SourceName"]
                       };
        }
    }
}
