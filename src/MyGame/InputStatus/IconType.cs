/*
 * Four icon families numbered 0 to 3; End, at 4, equals their count.
 */
namespace MyGame.InputStatus
{
	public enum IconType
	{
		PC = 0,
		PS4 = 1,
		Switch = 2,
		Keybord = 3,
		End = 4
	}
}
