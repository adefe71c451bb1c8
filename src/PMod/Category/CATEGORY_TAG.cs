/*
 * Forty category tags numbered 0 to 39 without gaps. Names beginning ANY_URSA_ take 2 to 11 and
 * names beginning ANY_TAURUS_ take 12 to 22, so each family forms one contiguous range.
 */
namespace PMod.Category
{
	public enum CATEGORY_TAG
	{
		ANY = 0,
		NO_BOOST = 1,
		ANY_URSA_KINTARO = 2,
		ANY_URSA_BIG = 3,
		ANY_URSA_POLAR = 4,
		ANY_URSA_MAN = 5,
		ANY_URSA_CUB_STATUE = 6,
		ANY_URSA_BEWARE = 7,
		ANY_URSA_CUB = 8,
		ANY_URSA_CARVING = 9,
		ANY_URSA_TEDDY = 10,
		ANY_URSA_CUBBY = 11,
		ANY_TAURUS_HOLY = 12,
		ANY_TAURUS_CUTE = 13,
		ANY_TAURUS_LARGE_MILK = 14,
		ANY_TAURUS_CALF = 15,
		ANY_TAURUS_DAIRY = 16,
		ANY_TAURUS_OX = 17,
		ANY_TAURUS_NO_STEALING = 18,
		ANY_TAURUS_PYLON = 19,
		ANY_TAURUS_VENDING = 20,
		ANY_TAURUS_MAN = 21,
		ANY_TAURUS_UMBRELLA = 22,
		THEME_OBJECTS_GOAL = 23,
		THEME_OBJECTS_ALL = 24,
		MAX_SIZE = 25,
		MAX_OBJECTS = 26,
		MIN_OBJECT_TYPES = 27,
		ALL_COUNTRIES = 28,
		ETERNAL2_RING = 29,
		/// <summary>
		/// A C# identifier cannot begin with a digit, so these tags start with an underscore.
		/// </summary>
		_1438_FIRST_RUN = 30,
		_1438_SECOND_RUN = 31,
		_1438_URSA_KINTARO = 32,
		_1438_TAURUS_HOLY = 33,
		RBA_FIRST_RUN = 34,
		RBA_SECOND_RUN = 35,
		RBA_URSA_KINTARO = 36,
		RBA_TAURUS_HOLY = 37,
		ENDLESS = 38,
		ENDLESS_OTHER = 39
	}
}
