/*
 * Three platforms: EDITOR at 0, the default, then SWITCH at 1 and UWP at 2.
 */
namespace DefineEnum
{
	public enum PLATFORM
	{
		EDITOR = 0,
		SWITCH = 1,
		UWP = 2
	}
}
