/*
 * Sprite indices 0 to 28 for one sprite set, with no gaps, so an array of 29 entries covers every
 * name.
 */
namespace DefineEnum
{
	public enum SPR3_IDX
	{
		SPR_IDX_DIAL = 0,
		SPR_IDX_DIAL_B = 1,
		SPR_IDX_NOWFRAME = 2,
		SPR_IDX_OUJI_KUMO = 3,
		SPR_IDX_OUJI_BACK = 4,
		/// <summary>
		/// The unit sprites M, CM and MM sit at 5 to 7, and the size-number sprites L, M and S
		/// follow at 8 to 10.
		/// </summary>
		SPR_IDX_UNIT_M = 5,
		SPR_IDX_UNIT_CM = 6,
		SPR_IDX_UNIT_MM = 7,
		SPR_IDX_SIZE_NUM_L = 8,
		SPR_IDX_SIZE_NUM_M = 9,
		SPR_IDX_SIZE_NUM_S = 10,
		SPR_IDX_ARROW_L = 11,
		SPR_IDX_ARROW_R = 12,
		SPR_IDX_FUKI_UP = 13,
		SPR_IDX_FUKI_DW = 14,
		SPR_IDX_FUKI_LU = 15,
		SPR_IDX_FUKI_RU = 16,
		SPR_IDX_FUKI_LD = 17,
		SPR_IDX_FUKI_RD = 18,
		SPR_IDX_PAUSE_BACK = 19,
		SPR_IDX_SKIP_MARK = 20,
		SPR_IDX_PAUSE_MAKIKOMI_RANKING = 21,
		SPR_IDX_PAUSE_MAKIKOMI_COUNT = 22,
		SPR_IDX_PAUSE_MAKIKOMI_UNIT = 23,
		SPR_IDX_MAKIKOMI_CUR_L = 24,
		SPR_IDX_MAKIKOMI_CUR_S = 25,
		SPR_IDX_TRIAL_SIZE = 26,
		SPR_IDX_TEST_MONO_NAME = 27,
		SPR_IDX_TEST = 28
	}
}
