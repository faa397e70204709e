/*
 * Holds the column names that AchDataController reads from each result row into AchOptOutAccount.
 */
namespace Syrinex.Ach.OptOut {
	public sealed class AchConstants {
		public const string EntityId = "EntityId";
		public const string RoutingNumber = "RoutingNumber";
		public const string AccountNumber = "AccountNumber";
		public const string Application = "Application";

		private AchConstants() { }
	}
}
