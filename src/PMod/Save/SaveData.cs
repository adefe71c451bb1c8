namespace PMod.Save {
/// <summary>
/// Everything the XML save holds. Each part starts empty, so a save written before a part existed
/// still loads.
/// </summary>
public class SaveData {
	public ModOptionsSaveData modOptions = new ModOptionsSaveData();
	public GameOptionsSaveData gameOptions = new GameOptionsSaveData();
	public ILStatsSaveData pbs = new ILStatsSaveData();
	public ObjectCountsSaveData objectCounts = new ObjectCountsSaveData();
	public ScoreHistorySaveData scoreHistory = new ScoreHistorySaveData();
	public PBHistorySaveData pbHistory = new PBHistorySaveData();
	public SplitsSaveData splits = new SplitsSaveData();
}
}
