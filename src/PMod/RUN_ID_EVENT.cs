/*
 * Six overworld event ids from 0 to 5; the three PB import events are 3 to 5.
 */
namespace PMod
{
	public enum RUN_ID_EVENT
	{
		OVERWORLD_MISSION_HOVER = 0,
		OVERWORLD_MISSION_CONFIRM = 1,
		OVERWORLD_CATEGORY_CHANGE = 2,
		OVERWORLD_PB_IMPORT_START = 3,
		OVERWORLD_PB_IMPORT_CANCEL = 4,
		OVERWORLD_PB_IMPORT_CONFIRM = 5
	}
}
