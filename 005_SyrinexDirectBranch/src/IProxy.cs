namespace Syrinex.Direct.Branch
{
	/// <summary>
	/// Provides an interface for proxy classes.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public interface IProxy<T>
	{
		/// <summary>
		/// Gets the Target of the proxy for casting.
		/// </summary>
		T Target { get; }
	}
}
