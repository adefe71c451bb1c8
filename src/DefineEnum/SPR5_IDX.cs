/*
 * Sprite indices 0 to 28 for another sprite set, numbered without gaps.
 */
namespace DefineEnum
{
	public enum SPR5_IDX
	{
		SPR_IDX_MSGWND_C = 0,
		SPR_IDX_MSGWND_L = 1,
		SPR_IDX_MSGWND_R = 2,
		SPR_IDX_KING_FACE = 3,
		SPR_IDX_KING_BACK = 4,
		SPR_IDX_MONONAME_BASE = 5,
		SPR_IDX_WHIRLPOOL = 6,
		SPR_IDX_TIME_10 = 7,
		SPR_IDX_TIME_1 = 8,
		SPR_IDX_TIME_R_10 = 9,
		SPR_IDX_TIME_R_1 = 10,
		SPR_IDX_KING_FACE_MASK = 11,
		SPR_IDX_WARNING01 = 12,
		SPR_IDX_WARNING02 = 13,
		SPR_IDX_WARNING_MSG = 14,
		SPR_IDX_WARNTEXTBG = 15,
		SPR_IDX_PAUSE_FONTBACK = 16,
		SPR_IDX_PAUSE_OUJISEI = 17,
		/// <summary>
		/// Names beginning SPR_IDX_KING_ fill 18 through 28 without a gap; three more such names
		/// appear earlier, at 3, 4 and 11.
		/// </summary>
		SPR_IDX_KING_MOUTH = 18,
		SPR_IDX_KING_MOUTH1 = 19,
		SPR_IDX_KING_MOUTH2 = 20,
		SPR_IDX_KING_ANG = 21,
		SPR_IDX_KING_EYE = 22,
		SPR_IDX_KING_SMILE1 = 23,
		SPR_IDX_KING_SMILE2 = 24,
		SPR_IDX_KING_SMILE_MOU1 = 25,
		SPR_IDX_KING_SMILE_MOU2 = 26,
		SPR_IDX_KING_SMILE_MOU3 = 27,
		SPR_IDX_KING_NIJI = 28
	}
}
