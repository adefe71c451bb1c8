/*
 * Twenty-four cousin tags numbered 1 to 24, plus RANDOM at 25; no name has the value 0, so
 * default(COUSIN_TAG) matches no tag.
 */
namespace PMod.Save
{
	public enum COUSIN_TAG
	{
		PRINCE = 1,
		LALALA = 2,
		NIK = 3,
		ACE = 4,
		JOHNSON = 5,
		VELVET = 6,
		FUJIO = 7,
		HAVANA = 8,
		PESO = 9,
		SHIKAO = 10,
		ODEKO = 11,
		HONEY = 12,
		MARNY = 13,
		KURO = 14,
		FOOMIN = 15,
		JUNE = 16,
		ICHIGO = 17,
		MARCY = 18,
		COLOMBO = 19,
		DIPP = 20,
		OPEO = 21,
		NICKEL = 22,
		JUNGLE = 23,
		MISO = 24,
		RANDOM = 25
	}
}
