namespace Syrinex.Direct.DepositGateway.Configuration
{
	using System;
	using System.Xml.Serialization;
	using Syrinex.Direct.Utility;

	[XmlType(Namespace = "http://schemas.solnero.com/direct/depositgateway/config")]
	public static class MemoPostHelper
	{
		/// <summary>
		/// Returns instance of MemoPostConnexctware Object
		/// </summary>
		/// <param name="mpcb">Contains instance of MemoPostConfigBase Object</param>
		/// <returns>Instance of MemoPostConnectware object</returns>
		public static MemoPostConfigConnectware GetMemoPostConnectwareConfig(MemoPostConfigBase mpcb)
		{
			// Any failure, including null XmlConfigData or a null mpcb, returns a fresh default
			// config instead of throwing. Callers therefore cannot tell missing data from
			// unreadable data.
			try {
				return XmlFactory.FromXmlString<MemoPostConfigConnectware>(mpcb.XmlConfigData);
			} catch {
				return new MemoPostConfigConnectware();
			}
		}

		/// <summary>
		/// Returns instance of MemoPostConfigHorizon Object
		/// </summary>
		/// <param name="mpcb">Contains instance of MemoPostConfigBase Object</param>
		/// <returns>Instance of MemoPostConfigHorizon object</returns>
		public static MemoPostConfigHorizon GetMemoPostHorizonConfig(MemoPostConfigBase mpcb)
		{
			// Bad or missing XML yields a new default instance, with the release set to "2017_01".
			try {
				return XmlFactory.FromXmlString<MemoPostConfigHorizon>(mpcb.XmlConfigData);
			} catch {
				return new MemoPostConfigHorizon();
			}
		}

		/// <summary>
		/// Returns instance of MemoPostConfigXyz Object
		/// </summary>
		/// <param name="mpcb">Contains instance of MemoPostConfigBase Object</param>
		/// <returns>Instance of MemoPostConfigXyz object</returns>
		public static MemoPostConfigXyz GetMemoPostXyzConfig(MemoPostConfigBase mpcb)
		{
			// Any failure while parsing yields a new default instance.
			try {
				return XmlFactory.FromXmlString<MemoPostConfigXyz>(mpcb.XmlConfigData);
			} catch {
				return new MemoPostConfigXyz();
			}
		}

		/// <summary>
		/// Any serialization failure is swallowed and returns an empty string.
		/// </summary>
		public static string GetSerializedXml(object obj)
		{
			try {
				return XmlFactory.ToXmlString(obj);
			} catch { }

			return String.Empty;
		}
	}
}
