using System.Collections.Generic;

namespace PMod.Save {
/// <summary>
/// The older PB history, kept only to be moved into the score history.
/// </summary>
public class PBHistorySaveData {
	public List<PBHistoryEntry> entries = new List<PBHistoryEntry>();
}
}
