/*
 * Seven levels: FAIL at 0, DUST at 1, then grades A through E at 2 to 6.
 */
namespace DefineEnum
{
	public enum GI_CLEVEL
	{
		GI_CLEVEL_FAIL = 0,
		GI_CLEVEL_DUST = 1,
		GI_CLEVEL_A = 2,
		GI_CLEVEL_B = 3,
		GI_CLEVEL_C = 4,
		GI_CLEVEL_D = 5,
		GI_CLEVEL_E = 6
	}
}
