using System.Collections.Generic;
using PMod.Splits;

namespace PMod.Save {
/// <summary>
/// The comparison splits of each run (its PB's splits), kept in the save. It also remembers what
/// the last played run was compared against, so a new PB still shows its deltas against the old
/// one.
/// </summary>
public class SplitsSave : SingletonMonoBehaviour<SplitsSave> {
	private XmlSaveFile saveFile = SingletonMonoBehaviour<XmlSaveFile>.Instance;

	private RunID lastRunId = null;
	private SplitTimes lastComparison = null;

	private SplitTimes GetComparisonSplits(RunID runId) {
		return GetSavedSplits().Find(splitTimes => splitTimes.runId.Equals(runId));
	}

	public SplitTimes GetLastComparisonSplits(RunID runId) {
		return runId.Equals(lastRunId) ? lastComparison : GetComparisonSplits(runId);
	}

	/// <summary>
	/// Notes the comparison the played splits had, then makes them the run's comparison when they
	/// are a new PB.
	/// </summary>
	public void RecordRun(SplitTimes played, bool isPb) {
		lastRunId = played.runId;
		lastComparison = GetComparisonSplits(played.runId);
		if (isPb) {
			List<SplitTimes> saved = GetSavedSplits();
			saved.Remove(lastComparison);
			saved.Add(played);
			saveFile.WriteSaveFile();
		}
	}

	private List<SplitTimes> GetSavedSplits() {
		return saveFile.saveData.splits.splits;
	}
}
}
