using System.Collections.Generic;
using PMod.Overworld;
using PMod.Splits;

namespace PMod.Save {
/// <summary>
/// The comparison splits of each run in each splits collection (its PB's splits taken in that
/// collection), kept in the save. It also remembers what the last played run was compared
/// against, so a new PB still shows its deltas against the old one.
/// </summary>
public class SplitsSave : SingletonMonoBehaviour<SplitsSave> {
	private XmlSaveFile saveFile = SingletonMonoBehaviour<XmlSaveFile>.Instance;

	private RunID lastRunId = null;
	private SPLITS_COLL_TAG lastCollection;
	private SplitTimes lastComparison = null;

	private SplitTimes GetComparisonSplits(RunID runId, SPLITS_COLL_TAG collection) {
		return GetSavedSplits().Find(splitTimes => splitTimes.runId.Equals(runId) && splitTimes.collection == collection);
	}

	/// <summary>
	/// In the active splits collection.
	/// </summary>
	public SplitTimes GetLastComparisonSplits(RunID runId) {
		var collection = SingletonMonoBehaviour<PModOverworld>.Instance.ActiveSplitsCollectionTag();
		return runId.Equals(lastRunId) && collection == lastCollection ? lastComparison : GetComparisonSplits(runId, collection);
	}

	/// <summary>
	/// Notes the comparison the played splits had, then makes them the run's comparison when they
	/// are a new PB.
	/// </summary>
	public void RecordRun(SplitTimes played, bool isPb) {
		lastRunId = played.runId;
		lastCollection = played.collection;
		lastComparison = GetComparisonSplits(played.runId, played.collection);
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
