/*
 * DEFAULT is 0 and RANDOM is 25; values 1 to 24 match the GAMEINFO_MIS numbering, including MAS4
 * at 3 ahead of MAS3 at 4.
 */
namespace PMod.Save
{
	public enum KATAMARI_MODEL_TAG
	{
		DEFAULT = 0,
		MAS1 = 1,
		MAS2 = 2,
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
		MARCY = 13,
		CORONA = 14,
		PISCES = 15,
		VIRGO = 16,
		URSA = 17,
		GEMINI = 18,
		TAURUS = 19,
		KURO = 20,
		NORTH_STAR = 21,
		ETERNAL1 = 22,
		ETERNAL2 = 23,
		ETERNAL3 = 24,
		RANDOM = 25
	}
}
