/*
 * A single event id, OVERWORLD_PB_IMPORT_VALUE_CHANGE, which is 0 and also the default.
 */
namespace PMod
{
	public enum STRING_EVENT
	{
		OVERWORLD_PB_IMPORT_VALUE_CHANGE = 0
	}
}
