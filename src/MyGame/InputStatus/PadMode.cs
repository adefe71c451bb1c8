/*
 * Three pad modes: Single at 0, Dual at 1 and Half at 2.
 */
namespace MyGame.InputStatus
{
	public enum PadMode
	{
		Single = 0,
		Dual = 1,
		Half = 2
	}
}
