/*
 * Records TIME and SIZE scores per run in the save file's scoreHistory list and turns them into
 * table rows for display. When no histories exist, construction migrates the legacy pbHistory
 * entries through RecordScore. Each construction then prunes every run to its 50 best and 25 most
 * recent scores. RecordScore appends and saves without pruning, so a run can grow past that cap
 * until the next construction.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using PMod.Score;
using PMod.Stats;
using LS = PModStrings;

namespace PMod.Save {
public class ScoreHistorySaveData {
	public List<RunScoreHistory> runHistories = new List<RunScoreHistory>();
}

public struct RunScoreHistory {
	public RunID runId;
	public List<ScoreHistoryEntry> entries;

	// Keep the best and the most recent scores and prune the rest
	public void Prune(int bestScores, int recentScores) {
		// Union keeps an entry found in both lists only once, so a run keeps at most bestScores +
		// recentScores entries, put back in attempt order.
		IEnumerable<ScoreHistoryEntry> best = entries.OrderByDescending(entry => entry.score).Take(bestScores);
		IEnumerable<ScoreHistoryEntry> recent = entries.OrderByDescending(entry => entry.attempt).Take(recentScores);
		this.entries = best.Union(recent).OrderBy(entry => entry.attempt).ToList();
	}
}

public class ScoreHistorySave : SingletonMonoBehaviour<ScoreHistorySave> {
	private XmlSaveFile saveFile = XmlSaveFile.Instance;
	private ILStatsSave ilStats = ILStatsSave.Instance;

	private const int MAX_RECENT_SCORES = 25;
	private const int MAX_BEST_SCORES = 50;

	public ScoreHistorySave() {
		if (GetRunScoreHistories().Count == 0) {
			// legacy save migration
			foreach (PBHistoryEntry entry in saveFile.saveData.pbHistory.entries) {
				RecordScore(entry.id, entry.score, entry.attemptCount);
			}
		}
		Prune();
	}

	public string[] GetRecentScoreTableRows(RunID runId, int shownScores) {
		RunScoreHistory? optionalHistory = GetRunHistory(runId);
		if (!optionalHistory.HasValue) {
			return null;
		}
		string attemptsStr = LS.GetLocalString("PMOD_003");
		string clearsStr = LS.GetLocalString("PMOD_002");
		List<ScoreHistoryEntry> fullHistory = optionalHistory.Value.entries;
		// Get the last `shownScores` scores in the score history
		int startIndex = Math.Max(0, fullHistory.Count - shownScores);
		int count = Math.Min(shownScores, fullHistory.Count);
		List<ScoreHistoryEntry> runHistory = fullHistory.GetRange(startIndex, count);

		// calculate the span of attempts in this run
		int firstAttempt = runHistory.First().attempt;
		int lastAttempt = runHistory.Last().attempt;
		// length of history including pruned entries
		int attemptSpan = lastAttempt - firstAttempt + 1;

		List<string> rows = new List<string>();
		rows.AddRange(runHistory.Select(entry => entry.score.ToString()));

		rows.Add("");
		rows.Add(string.Format("{0}: {1}", clearsStr, count));
		rows.Add(string.Format("{0}: {1}", attemptsStr, attemptSpan));

		// Average time
		bool isTimeScore = runHistory.First().score.tag == SCORE_TAG.TIME;
		if (isTimeScore) {
			string averageStr = LS.GetLocalString("PMOD_056");
			string totalStr = LS.GetLocalString("PMOD_055");

			int igtFramesTotal = 0;
			foreach (ScoreHistoryEntry entry in runHistory) {
				igtFramesTotal += ((TimeScore)entry.score).igtFrames;
			}
			// Integer division truncates the average to whole frames, e.g. 1001 frames over 2
			// scores averages 500.
			string avgString = LS.ConvertFramesToString(igtFramesTotal / runHistory.Count);
			string totalString = LS.ConvertFramesToString(igtFramesTotal);

			rows.Add(string.Format("{0}: {1}", averageStr, avgString));
			rows.Add(string.Format("{0}: {1}", totalStr, totalString));
		}

		return rows.ToArray();
	}

	public string[] GetScoreHistoryTableRows(RunID runId, SCORE_BUCKET_TAG bucketTag) {
		RunScoreHistory? optionalHistory = GetRunHistory(runId);
		if (!optionalHistory.HasValue) {
			return null;
		}
		ScoreHistogram histogram = ScoreHistogram.FromScoreHistory(optionalHistory.Value, bucketTag);
		// A null histogram yields null rows, the same result as a run with no history.
		return histogram?.ToScrollableListRows();
	}

	public void RecordScore(RunID runId, AbstractScore score, int attempt) {
		if (!ShouldRecordScore(score.tag)) {
			return;
		}
		List<RunScoreHistory> histories = GetRunScoreHistories();
		int runHistoryIndex = histories.FindIndex(runHistory => runHistory.runId.Equals(runId));
		RunScoreHistory runHistoryToAddTo;
		if (runHistoryIndex == -1) {
			runHistoryToAddTo = new RunScoreHistory {
				runId = runId,
				entries = new List<ScoreHistoryEntry>(),
			};
			histories.Add(runHistoryToAddTo);
		} else {
			// RunScoreHistory is a struct, so this is a copy. Its entries list is shared with the
			// stored value, so the Add below still reaches the save data.
			runHistoryToAddTo = histories[runHistoryIndex];
		}
		runHistoryToAddTo.entries.Add(new ScoreHistoryEntry{ score = score, attempt = attempt });

		saveFile.WriteSaveFile();
	}

	public int GetScoreHistoryLength(RunID runId) {
		RunScoreHistory? history = GetRunHistory(runId);
		return history == null ? 0 : history.Value.entries.Count;
	}

	public bool ShouldRecordScore(SCORE_TAG scoreTag) {
		return scoreTag == SCORE_TAG.TIME || scoreTag == SCORE_TAG.SIZE;
	}

	private List<RunScoreHistory> GetRunScoreHistories() {
		return saveFile.saveData.scoreHistory.runHistories;
	}

	private RunScoreHistory? GetRunHistory(RunID runId) {
		List<RunScoreHistory> runHistories = GetRunScoreHistories();
		int runHistoryIndex = runHistories.FindIndex(rh => rh.runId.Equals(runId));
		return runHistoryIndex == -1 ? (RunScoreHistory?)null : runHistories[runHistoryIndex];
	}

	void Prune() {
		List<RunScoreHistory> runHistories = GetRunScoreHistories();
		for (int i = 0; i < runHistories.Count; i++) {
			RunScoreHistory runHistory = runHistories[i];
			runHistory.Prune(MAX_BEST_SCORES, MAX_RECENT_SCORES);
			// Prune reassigns entries on a copy of the struct, so the copy must be stored back for
			// the pruned list to persist.
			runHistories[i] = runHistory;
		}
	}
}
}
