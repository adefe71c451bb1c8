namespace MyGame.InputStatus
{
	/// <summary>
	/// END is 30 but Enter and Cancel come after it, so END does not bound the whole enum.
	/// </summary>
	public enum KeyMap
	{
		A = 0,
		B = 1,
		X = 2,
		Y = 3,
		L1 = 4,
		R1 = 5,
		Back = 6,
		Start = 7,
		L3 = 8,
		R3 = 9,
		L2 = 10,
		R2 = 11,
		Home = 12,
		LeftSL = 13,
		LeftSR = 14,
		RightSL = 15,
		RightSR = 16,
		Left = 17,
		Right = 18,
		Up = 19,
		Down = 20,
		StickLeftLeft = 21,
		StickLeftRight = 22,
		StickLeftUp = 23,
		StickLeftDown = 24,
		StickRightLeft = 25,
		StickRightRight = 26,
		StickRightUp = 27,
		StickRightDown = 28,
		Trackpad = 29,
		/// <summary>
		/// Enter and Cancel are above END, so a loop to END skips them.
		/// </summary>
		END = 30,
		Enter = 31,
		Cancel = 32
	}
}
