/*
 * Pairs a score of type AbstractScore with an int attempt number.
 */
using PMod.Score;

namespace PMod.Save
{
	public struct ScoreHistoryEntry
	{
		public AbstractScore score;

		public int attempt;
	}
}
