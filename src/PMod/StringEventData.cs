/*
 * Carries a string with a valid flag; by default the value is null and valid is false.
 */
namespace PMod
{
	public struct StringEventData
	{
		public string value;

		public bool valid;
	}
}
