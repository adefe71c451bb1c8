/*
 * Nine game-type codes: N at 0, then A to F, then S, and X at 8.
 */
namespace DefineEnum
{
	public enum GI_GAMETYPE_ORIG
	{
		GI_GAMETYPE_N = 0,
		GI_GAMETYPE_A = 1,
		GI_GAMETYPE_B = 2,
		GI_GAMETYPE_C = 3,
		GI_GAMETYPE_D = 4,
		GI_GAMETYPE_E = 5,
		GI_GAMETYPE_F = 6,
		GI_GAMETYPE_S = 7,
		GI_GAMETYPE_X = 8
	}
}
