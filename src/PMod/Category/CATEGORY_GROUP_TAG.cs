/*
 * Five category groups numbered 0 to 4, with ALL as the default.
 */
namespace PMod.Category
{
	public enum CATEGORY_GROUP_TAG
	{
		ALL = 0,
		SPEED_ANYPCT = 1,
		SPEED_1438 = 2,
		SPEED_RBA = 3,
		MISC = 4
	}
}
