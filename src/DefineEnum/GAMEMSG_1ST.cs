/*
 * Seven message kinds numbered 0 through 6, with MAKIKOMI at 0.
 */
namespace DefineEnum
{
	public enum GAMEMSG_1ST
	{
		GAMEMSG_1ST_MAKIKOMI = 0,
		GAMEMSG_1ST_KUZURE = 1,
		GAMEMSG_1ST_MVMONO_SUCCESS = 2,
		GAMEMSG_1ST_MVMONO_FAILURE = 3,
		GAMEMSG_1ST_REST = 4,
		GAMEMSG_1ST_WATER = 5,
		GAMEMSG_1ST_PHOTO = 6
	}
}
