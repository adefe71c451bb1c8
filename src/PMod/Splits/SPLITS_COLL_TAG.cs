/*
 * Two collection kinds: SWIRL_SIZES at 0 and CUSTOM at 1.
 */
namespace PMod.Splits
{
	public enum SPLITS_COLL_TAG
	{
		SWIRL_SIZES = 0,
		CUSTOM = 1
	}
}
