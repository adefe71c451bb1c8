/*
 * Keeps running per-object totals in the save file's objectCounts list, keyed by u16MonoNameIndex.
 * GetCount scans for one key and gives 0 when it is absent. AddCounts merges a batch of new counts
 * into the totals, re-sorts them and saves.
 */
using System.Linq;
using System.Collections.Generic;
using PMod;

namespace PMod.Save {
public class ObjectCountsSaveData {
	public List<ObjectCount> counts = new List<ObjectCount>();
}

class ObjectCountsSave : SingletonMonoBehaviour<ObjectCountsSave>
{
    private XmlSaveFile saveFile = XmlSaveFile.Instance;

    public int GetCount(int u16MonoNameIndex) {
    	foreach (ObjectCount cnt in GetSavedCounts()) {
    		if (cnt.u16MonoNameIndex == u16MonoNameIndex) {
    			return cnt.count;
    		}
    	}
    	return 0;
    }

	public void AddCounts(Dictionary<int, int> addedCounts) {
		List<ObjectCount> oldCounts = GetSavedCounts();
		List<ObjectCount> newObjCounts = new List<ObjectCount>();

		Dictionary<int, int> oldDict = new Dictionary<int, int>();
		oldCounts.ForEach(objCount => oldDict[objCount.u16MonoNameIndex] = objCount.count);

		// With saved {5:2, 9:1} and added {5:3, 7:1}, the result is {5:5, 7:1, 9:1}. Merged keys
		// are removed from oldDict so the carry-forward loop adds only untouched ones.
		foreach (KeyValuePair<int, int> added in addedCounts) {
			var key = added.Key;
			var value = added.Value + (oldDict.ContainsKey(key) ? oldDict[key] : 0);
			oldDict.Remove(key);
			newObjCounts.Add(new ObjectCount{ u16MonoNameIndex = key, count = value });
		}
		// if a key was not added at all, carry forward into the update
		foreach (KeyValuePair<int, int> left in oldDict) {
			newObjCounts.Add(new ObjectCount{ u16MonoNameIndex = left.Key, count = left.Value });
		}
		
		// the save file expects sorted order
		saveFile.saveData.objectCounts.counts = newObjCounts.OrderBy(count => count.u16MonoNameIndex).ToList();
		saveFile.WriteSaveFile();
	}

    private List<ObjectCount> GetSavedCounts() {
		return saveFile.saveData.objectCounts.counts;
	}
}
}
