/*
 * Tracks up to two equipped presents as a set of indices mirrored into the PRESENT_A and PRESENT_B
 * mod options, where -1 marks an empty slot. The set is filled from those options on construction
 * and changed by TogglePresent. It is written back to the save file after each successful toggle.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;

namespace PMod.Save {
public class PresentsSave : SingletonMonoBehaviour<PresentsSave> {
	private XmlSaveFile saveFile = XmlSaveFile.Instance;
	const int NO_PRESENT = -1;
	const int MAX_PRESENTS = 2;
	HashSet<int> presents;

	public PresentsSave() {
		ModOptionsSaveData modOptions = saveFile.saveData.modOptions;
		presents = new HashSet<int> {
			modOptions.GetField(OPTION_TAG.PRESENT_A),
			modOptions.GetField(OPTION_TAG.PRESENT_B),
		};
		// Two empty slots collapse into one -1 in the set, which this removes; two equal indices
		// likewise become one entry.
		presents.Remove(NO_PRESENT);
	}

	public bool TogglePresent(int index) {
		if (presents.Contains(index)) {
			presents.Remove(index);
		} else if (presents.Count < MAX_PRESENTS) {
			presents.Add(index);
		} else {
			return false;
		}
		WriteSaveFile();
		return true;
	}

	public List<int> equippedPresents() {
		return presents.ToList<int>();
	}

	public bool IsPresentEquipped(int index) {
		return presents.Contains(index);
	}

	public int StartingPresentIndex() {
		if (presents.Count > 0) {
			System.Random r = new System.Random();
			// Randomize the present, and take the first one
			return presents.OrderBy(i => r.Next()).First();
		} else {
			// With nothing equipped, picks uniformly from 0 to 13, since the integer overload of
			// Range excludes its upper bound.
			return UnityEngine.Random.Range(0, 14); 
		}
	}

	void WriteSaveFile() {
		ModOptionsSaveData modOptions = saveFile.saveData.modOptions;
		List<int> presentsList = presents.ToList<int>();
		modOptions.SetField(OPTION_TAG.PRESENT_A, presentsList.Count >= 1 ? presentsList[0] : NO_PRESENT);
		modOptions.SetField(OPTION_TAG.PRESENT_B, presentsList.Count >= 2 ? presentsList[1] : NO_PRESENT);
		saveFile.WriteSaveFile();
	}

	private string PresentString() {
		return string.Join(",", presents.ToList<int>().Select(i => i.ToString()).ToArray());
	}
}
}
