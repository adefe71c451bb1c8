/*
 * Nine pad types numbered 0 to 8; End, at 9, equals their count.
 */
namespace MyGame.InputStatus
{
	public enum PadType
	{
		XInput = 0,
		Steam = 1,
		Switch = 2,
		PS4 = 3,
		Xbox = 4,
		SwitchProcon = 5,
		SwitchJoyLeft = 6,
		SwitchJoyRight = 7,
		SwitchJoyHandheld = 8,
		End = 9
	}
}
