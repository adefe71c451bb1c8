/*
 * Holds the saved split times as a list that starts empty.
 */
using System.Collections.Generic;
using PMod.Splits;
using PMod.Stats;
using LS = PModStrings;

namespace PMod.Save {
public class SplitsSaveData {
	public List<SplitTimes> splits = new List<SplitTimes>();
}
}
