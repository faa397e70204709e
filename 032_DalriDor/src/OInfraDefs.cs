/*
 * Declares the three send modes, numbered from zero: regular, serial and payee.
 */
namespace DalriDor
{
	public enum SendMode
	{
		REGULAR=0,
		SERIAL,
		PAYEE
	};

}
