using PMod.Score;

namespace PMod.Save {
/// <summary>
/// One PB of the older PB history, with the attempt on which it was set.
/// </summary>
public class PBHistoryEntry {
	public RunID id;
	public AbstractScore score;
	public int attemptCount;
}
}
