/*
 * Thirteen option tags numbered 0 to 12, with RUN_IN_BG as the default zero.
 */
namespace PMod.Save
{
	public enum OPTION_TAG
	{
		RUN_IN_BG = 0,
		SPAWN_COUSINS = 1,
		SPAWN_PRESENTS = 2,
		KING_1ST_MSG = 3,
		INGAME_SPLITS = 4,
		BGM = 5,
		TIMER_FORMAT = 6,
		CATEGORY_GROUP = 7,
		COUSIN = 8,
		KATAMARI_MODEL = 9,
		PRESENT_A = 10,
		PRESENT_B = 11,
		RECENT_SCORES_SHOWN = 12
	}
}
