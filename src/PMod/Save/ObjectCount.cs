/*
 * Pairs an int name index with a count; both are 0 by default.
 */
namespace PMod.Save
{
	public struct ObjectCount
	{
		public int u16MonoNameIndex;

		public int count;
	}
}
