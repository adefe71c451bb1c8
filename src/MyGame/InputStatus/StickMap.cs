/*
 * Two stick slots: StickLeft at 0 and StickRight at 1.
 */
namespace MyGame.InputStatus
{
	public enum StickMap
	{
		StickLeft = 0,
		StickRight = 1
	}
}
