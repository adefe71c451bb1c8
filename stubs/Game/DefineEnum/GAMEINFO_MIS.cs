namespace DefineEnum
{
	/// <summary>
	/// Mission ids share numbers with GAMEINFO_MIS_ORIG, so casting between the two keeps the same
	/// mission.
	/// </summary>
	public enum GAMEINFO_MIS
	{
		GAMEINFO_MIS_00 = 0,
		MAS1 = 1,
		MAS2 = 2,
		/// <summary>
		/// MAS4 is 3 and MAS3 is 4. Go by the number, not the name order.
		/// </summary>
		MAS4 = 3,
		MAS3 = 4,
		MAS5 = 5,
		MAS6 = 6,
		MAS7 = 7,
		MAS8 = 8,
		MAS9 = 9,
		MTM = 10,
		CANCER = 11,
		CYGNUS = 12,
		GAMEINFO_MIS_13 = 13,
		CORONA = 14,
		PISCES = 15,
		VIRGO = 16,
		URSA = 17,
		GEMINI = 18,
		TAURUS = 19,
		GAMEINFO_MIS_20 = 20,
		NORTH_STAR = 21,
		ETERNAL1 = 22,
		ETERNAL2 = 23,
		ETERNAL3 = 24,
		GAMEINFO_MIS_SHOPDEMO = 25,
		GAMEINFO_MIS_26 = 26,
		GAMEINFO_MIS_27 = 27,
		TUTORIAL = 28,
		ENDING = 29,
		GAMEINFO_MIS_LOAD = 30,
		GAMEINFO_VS_00 = 31,
		GAMEINFO_VS_01 = 32,
		GAMEINFO_VS_02 = 33,
		GAMEINFO_VS_03 = 34,
		GAMEINFO_VS_04 = 35,
		GAMEINFO_VS_05 = 36,
		GAMEINFO_VS_06 = 37,
		GAMEINFO_VS_07 = 38,
		GAMEINFO_MIS_GAMESHOW = 39,
		GAMEINFO_TEST_00 = 40,
		GAMEINFO_TEST_01 = 41,
		GAMEINFO_TEST_02 = 42,
		GAMEINFO_TEST_03 = 43,
		GAMEINFO_MIS_MAX = 44,
		/// <summary>
		/// Shares the value 28 with TUTORIAL, so a switch cannot list both labels.
		/// </summary>
		GAMEINFO_MIS_1P_MAX = 28
	}
}
