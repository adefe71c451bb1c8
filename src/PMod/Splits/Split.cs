/*
 * Pairs a string id with a GameTime; a default Split has a null id.
 */
using PMod.Score;

namespace PMod.Splits
{
	public struct Split
	{
		public string id;

		public GameTime time;
	}
}
