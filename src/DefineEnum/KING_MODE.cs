/*
 * Two modes, NORMAL at 0 and BIG at 1; the default is NORMAL.
 */
namespace DefineEnum
{
	public enum KING_MODE
	{
		KING_MODE_NORMAL = 0,
		KING_MODE_BIG = 1
	}
}
