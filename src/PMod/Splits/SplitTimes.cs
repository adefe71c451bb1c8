using System.Collections.Generic;

using PMod.Score;

namespace PMod.Splits {
  /// <summary>
  /// The splits taken in one run, in order, and the splits collection they were taken in. Public
  /// fields and the parameterless constructor let the save file serialize it.
  /// </summary>
  public class SplitTimes {
    public RunID runId;
    public SPLITS_COLL_TAG collection;
    public List<Split> splits = new List<Split>();

    public SplitTimes() {}
    public SplitTimes(RunID runId, SPLITS_COLL_TAG collection) {
      this.runId = runId;
      this.collection = collection;
    }

    /// <summary>
    /// Null past the last split taken.
    /// </summary>
    public GameTime GetTime(int i) {
      return i < splits.Count ? splits[i].time : null;
    }
  }
}
