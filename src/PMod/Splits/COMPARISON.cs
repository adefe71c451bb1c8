/*
 * Two comparisons: IGT at 0, the default, and CONTROL at 1.
 */
namespace PMod.Splits
{
	public enum COMPARISON
	{
		IGT = 0,
		CONTROL = 1
	}
}
