/*
 * A single event id, MOD_OPTIONS_CHANGED, which is 0 and also the default.
 */
namespace PMod
{
	public enum MOD_OPTIONS_EVENT
	{
		MOD_OPTIONS_CHANGED = 0
	}
}
