/*
 * Icon key ids from 0 to 27; the numbering differs from KeyMap, where L3 is 8 and not 14, so
 * casting one to the other by number gives a different key.
 */
namespace MyGame.InputStatus
{
	public enum IconKeyMap
	{
		A = 0,
		B = 1,
		X = 2,
		Y = 3,
		L1 = 4,
		R1 = 5,
		Back = 6,
		Start = 7,
		StickL = 8,
		StickR = 9,
		L2 = 10,
		R2 = 11,
		Home = 12,
		DPad = 13,
		L3 = 14,
		R3 = 15,
		SL = 16,
		SR = 17,
		Left = 18,
		Right = 19,
		Up = 20,
		Down = 21,
		LeftSL = 22,
		LeftSR = 23,
		RightSL = 24,
		RightSR = 25,
		Enter = 26,
		Cancel = 27
	}
}
