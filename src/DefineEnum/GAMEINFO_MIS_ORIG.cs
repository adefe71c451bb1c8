/*
 * Assigns the integers 0 through 43 to this list of game-info entries and adds two limit values
 * after them.
 */
namespace DefineEnum
{
	public enum GAMEINFO_MIS_ORIG
	{
		GAMEINFO_MIS_00 = 0,
		GAMEINFO_MIS_01 = 1,
		GAMEINFO_MIS_02 = 2,
		GAMEINFO_MIS_03 = 3,
		GAMEINFO_MIS_04 = 4,
		GAMEINFO_MIS_05 = 5,
		GAMEINFO_MIS_06 = 6,
		GAMEINFO_MIS_07 = 7,
		GAMEINFO_MIS_08 = 8,
		GAMEINFO_MIS_09 = 9,
		GAMEINFO_MIS_10 = 10,
		GAMEINFO_MIS_11 = 11,
		GAMEINFO_MIS_12 = 12,
		GAMEINFO_MIS_13 = 13,
		GAMEINFO_MIS_14 = 14,
		GAMEINFO_MIS_15 = 15,
		GAMEINFO_MIS_16 = 16,
		GAMEINFO_MIS_17 = 17,
		GAMEINFO_MIS_18 = 18,
		GAMEINFO_MIS_19 = 19,
		GAMEINFO_MIS_20 = 20,
		GAMEINFO_MIS_21 = 21,
		GAMEINFO_MIS_22 = 22,
		GAMEINFO_MIS_23 = 23,
		GAMEINFO_MIS_24 = 24,
		GAMEINFO_MIS_SHOPDEMO = 25,
		GAMEINFO_MIS_26 = 26,
		GAMEINFO_MIS_27 = 27,
		GAMEINFO_MIS_TUTORIAL = 28,
		GAMEINFO_MIS_ENDING = 29,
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
		/// <summary>
		/// One past the highest entry (43), so it equals the number of entries, and a loop that
		/// tests "less than" this value visits all 44.
		/// </summary>
		GAMEINFO_MIS_MAX = 44,
		/// <summary>
		/// Shares the value 28 with GAMEINFO_MIS_TUTORIAL, so the entries below it are 0 through
		/// 27; because two names map to 28, turning that number into a string may give either name.
		/// </summary>
		GAMEINFO_MIS_1P_MAX = 28
	}
}
