/*
 * Two sensor slots: Left at 0 and Right at 1.
 */
namespace MyGame.InputStatus
{
	public enum SensorIndex
	{
		Left = 0,
		Right = 1
	}
}
