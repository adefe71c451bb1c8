/*
 * Keeps per-run individual-level statistics in the save file's pbs.ilStats list, keyed by RunID,
 * and derives personal-best and sum-of-ILs text from them. RecordAttempt is the write path: it
 * snapshots the category's current sum, updates or creates the stat, then saves. SumOfILsString
 * later compares against that snapshot to highlight a changed sum. LegacyParseSectionBody rebuilds
 * stats from an older text format into legacySaveData without touching the live list.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using PMod.Gameplay;
using PMod.Score;
using PMod.Stats;
using PMod.Category;
using LS = PModStrings;

namespace PMod.Save {
public class ILStatsSaveData 
{
	public List<ILStat> ilStats = new List<ILStat>();
}

public class ILStatsSave : SingletonMonoBehaviour<ILStatsSave>, LegacySaveSectionManager
{
	private XmlSaveFile saveFile = XmlSaveFile.Instance;
	private LegacySaveFile legacySave = LegacySaveFile.Instance;

	public ILStatsSaveData legacySaveData = null;

	/// <summary>
	/// Category and sum text as they stood just before the last recorded attempt; the sum stays
	/// empty until the first RecordAttempt call.
	/// </summary>
	private CATEGORY_TAG oldCategory;
	private string oldSumOfILs = "";

	/// <summary>
	/// Replaces the entry with the same id in place or appends it, so this method never adds a
	/// second stat for one run.
	/// </summary>
	private void WriteILStatToSave(ILStat stat) {
		List<ILStat> ilStats = saveFile.saveData.pbs.ilStats;
		for (int i = 0; i < ilStats.Count; i++) {
			if (ilStats[i].id.Equals(stat.id)) {
				ilStats[i] = stat;
				return;
			}
		}
		ilStats.Add(stat);
	}

	public ILStat FindILStatOrNew(RunID id) {
		return FindILStat(id) ?? ILStat.New(id);
	}

	public ILStat FindILStat(RunID id) {
		List<ILStat> ilStats = saveFile.saveData.pbs.ilStats;
		int index = ilStats.FindIndex(stat => stat.id.Equals(id));
		return index >= 0 ? ilStats[index] : null;
	}

	public int AttemptCount(RunID id) {
		ILStat stat = FindILStat(id);
		return stat == null ? 0 : stat.attempts;
	}

	public bool IsPB(RunID id, AbstractScore score) {
		ILStat stat = FindILStatOrNew(id);
		return stat != null && stat.IsPB(score);
	}

	public bool RecordAttempt(RunID id, GameTime time, bool completed, AbstractScore score = null, bool forcedPb = false) {
		ILStat stat = FindILStatOrNew(id);
		bool isPB = false;
		// A stat found in the list is the same object the list holds, so recording into it already
		// updates the save; only a stat with no attempts yet is passed on to be added.
		bool isNew = stat.attempts == 0;
		if (stat != null) {
			oldCategory = id.category;
			// Taken before the attempt is recorded so the sum can later be shown beside its old
			// value.
			oldSumOfILs = SumOfILsScoreString(id.category);
			if (completed) {
				isPB = stat.RecordCompletedAttempt(time, score, forcedPb);
			} else {
				stat.RecordEarlyExit(time);
			}
			if (isNew) {
				WriteILStatToSave(stat);	
			}
			saveFile.WriteSaveFile();
		}
		return isPB;
	}

	public bool HasPB(RunID id) {
		ILStat stat = FindILStatOrNew(id);
		return stat != null && stat.HasPB();
	}

	public string PBString(RunID id) {
		ILStat stat = FindILStatOrNew(id);
		return AbstractScore.ScoreToString(stat.pbScore);
	}

	public bool HasAllCategoryScores(CATEGORY_TAG category) {
		DefineEnum.GAMEINFO_MIS[] missions = CategoryHelper.GetCategoryMissions(category);
		foreach (DefineEnum.GAMEINFO_MIS mission in missions) {
			ILStat stat = FindILStatOrNew(new RunID(mission, category));
			if (stat == null || !stat.HasPB()) {
				return false;
			}
		}

		return true;
	}

	public string SumOfILsScoreString(CATEGORY_TAG category) {
		List<AbstractScore> scores = new List<AbstractScore>();

		DefineEnum.GAMEINFO_MIS[] missions = CategoryHelper.GetCategoryMissions(category);
		foreach (DefineEnum.GAMEINFO_MIS mission in missions) {
			ILStat stat = FindILStatOrNew(new RunID(mission, category));

			// stop if any missions not completed
			if (stat != null && stat.HasPB()) {
				scores.Add(stat.pbScore);
			} else {
				break;
			}
		}
		
		return scores.Count == missions.Length ? AbstractScore.Sum(scores).ToPrimaryString() : AbstractScore.NullScoreString();
	}

	public string SumOfILsString(CATEGORY_TAG category) {
		string str = LS.GetLocalString("PMOD_001") + " = ";

		string sumString = SumOfILsScoreString(category);
		// The new sum is shown green beside the old one in grey brackets only when a snapshot
		// exists, differs from it and belongs to this category.
		if (oldSumOfILs != "" && oldSumOfILs != sumString && category == oldCategory) {
			string newSumString = LS.AddColor(Colors.GREEN, sumString);
			string oldSumString = LS.AddColor(Colors.GREY, string.Format("({0})", oldSumOfILs));
			str += string.Format("{0} {1}", newSumString, oldSumString);
		} else {
			str += sumString;
		}
		return str;
	}

	public void LegacyParseSectionBody(string[] lines) {
		legacySaveData = new ILStatsSaveData();

		var saveVersion = PModGameplay.VERSION.v0_4_0;
		int row = 0;
		for (int i = 0; i < lines.Length; i++) {
			string line = lines[i];
			// Blank lines are skipped and not counted, so the first non-empty line is always read
			// as the header giving the row format version.
			if (line.Length == 0) {
				continue;
			}
			row += 1;
			// header
			if (row == 1) {
				saveVersion = ILStat.HeaderRowVersion(line);
			} else {
				ILStat stat = ILStat.FromRowString(lines[i], saveVersion);
				// Ignore early allocated min-object stat since it was never assigned a run ID.
				bool hasRunID = stat.attempts > 0 && !(stat.id.category == CATEGORY_TAG.MIN_OBJECT_TYPES);
				if (hasRunID) {
					legacySaveData.ilStats.Add(stat);
				}
			}
		}
	}
}
}
