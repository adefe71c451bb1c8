/*
 * Twelve destination codes numbered 0 to 11; a default or zeroed value selects GI_DEST_TITLE.
 */
namespace DefineEnum
{
	public enum GI_DEST
	{
		GI_DEST_TITLE = 0,
		GI_DEST_TAIKIKEN = 1,
		GI_DEST_TAIKIKEN_ENDING = 2,
		GI_DEST_HOSHIZORA = 3,
		GI_DEST_PHOTOCHECK = 4,
		GI_DEST_EARTH = 5,
		GI_DEST_OUJI = 6,
		GI_DEST_KINOKO = 7,
		GI_DEST_TUTORIAL_C = 8,
		GI_DEST_ENDING = 9,
		GI_DEST_GAME = 10,
		GI_DEST_OPENING_MOVIE = 11
	}
}
