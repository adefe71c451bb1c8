/*
 * Two event ids: OVERWORLD_EARCH_OBJ_ENTER at 0 and OVERWORLD_EARCH_OBJ_EXIT at 1.
 */
namespace PMod
{
	public enum EARCH_OBJECT_EVENT
	{
		OVERWORLD_EARCH_OBJ_ENTER = 0,
		OVERWORLD_EARCH_OBJ_EXIT = 1
	}
}
