/*
 * Four condition kinds, from SIZE at 0 through POSITION at 3.
 */
namespace PMod.Splits
{
	public enum SPLIT_CONDITION_TAG
	{
		SIZE = 0,
		OBJECT_TYPE = 1,
		OBJECT_INDEX = 2,
		POSITION = 3
	}
}
