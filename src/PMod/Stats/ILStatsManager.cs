using System.Collections.Generic;
using PMod.Category;
using PMod.Gameplay;
using PMod.Save;
using PMod.Score;
using PMod.Splits;
using LS = PModStrings;

namespace PMod.Stats {
  /// <summary>
  /// Records finished runs and imported PBs into the saves, and gives the overworld the stats of a
  /// run. Only references are taken at construction; nothing is read from other singletons until
  /// a method is called.
  /// </summary>
  public class ILStatsManager : SingletonMonoBehaviour<ILStatsManager> {
    private PModGameplay gameplay = SingletonMonoBehaviour<PModGameplay>.Instance;
    private ILStatsSave ilStatsSave = SingletonMonoBehaviour<ILStatsSave>.Instance;
    private ScoreHistorySave scoreHistorySave = SingletonMonoBehaviour<ScoreHistorySave>.Instance;
    private SplitsSave splitsSave = SingletonMonoBehaviour<SplitsSave>.Instance;
    private SplitTimer splitTimer = SingletonMonoBehaviour<SplitTimer>.Instance;

    private const int PB_CELL = 1;

    private RunID lastRunId = null;
    private AbstractScore pbBeforeLastRun = null;
    private AbstractScore overwrittenPbScore = null;

    /// <summary>
    /// The run just played counts as an attempt with its play time; a valid completion also counts
    /// as a clear, and its score goes into the score history with its attempt number. Returns
    /// whether the score is a new PB (by the score's own CompareTo); a new PB's splits become the
    /// run's comparison.
    /// </summary>
    public bool RecordCurrentRun() {
      RunState runState = gameplay.CurrentRunState();
      RunID runId = new RunID(gameplay.ActiveMission(), runState.category.GetCategoryTag());
      bool completed = runState.IsValidCompletion();
      lastRunId = runId;
      pbBeforeLastRun = PbScore(runId);

      bool isPb = ilStatsSave.RecordAttempt(runId, gameplay.CurrentGameTime(), completed, runState.score);
      if (completed && runState.score != null) {
        scoreHistorySave.RecordScore(runId, runState.score, ilStatsSave.AttemptCount(runId));
      }
      splitsSave.RecordRun(splitTimer.active, isPb);
      if (isPb) {
        overwrittenPbScore = pbBeforeLastRun;
      }
      return isPb;
    }

    /// <summary>
    /// An imported PB counts as a cleared attempt with no play time, and always becomes the PB.
    /// </summary>
    public void RecordImportedRun(RunID runId, AbstractScore score) {
      ilStatsSave.RecordAttempt(runId, new GameTime(), true, score, true);
    }

    public AbstractScore GetOverwrittenPbScore() {
      return overwrittenPbScore;
    }

    public AbstractScore PbScore(RunID runId) {
      return ilStatsSave.FindILStat(runId)?.pbScore;
    }

    /// <summary>
    /// For the run played last, the PB it had before it was played; any other run's PB is
    /// unchanged by the last mission.
    /// </summary>
    public AbstractScore PbScoreBeforeLastMission(RunID runId) {
      return runId.Equals(lastRunId) ? pbBeforeLastRun : PbScore(runId);
    }

    /// <summary>
    /// Five rows of label and value, row-major, the PB first.
    /// </summary>
    public string[] MissionStatsTable(RunID runId) {
      ILStat stat = ilStatsSave.FindILStatOrNew(runId);
      return new string[] {
        LS.GetLocalString("PMOD_045"), AbstractScore.ScoreToString(stat.pbScore),
        LS.GetLocalString("PMOD_003"), stat.attempts.ToString(),
        LS.GetLocalString("PMOD_002"), stat.completions.ToString(),
        LS.GetLocalString("PMOD_004"), stat.PlaytimeString(),
        LS.GetLocalString("PMOD_001"), ilStatsSave.SumOfILsScoreString(runId.category),
      };
    }

    /// <summary>
    /// During a PB import the PB cell shows the typed value with a cursor, green when it parses
    /// and red when not.
    /// </summary>
    public Dictionary<int, string> PbImportTableUpdates(StringEventData data) {
      return new Dictionary<int, string> {
        { PB_CELL, LS.AddColor(data.valid ? Colors.GREEN : Colors.RED, data.value + "_") },
      };
    }

    public string SumOfILsString(RunID runId) {
      bool show = CategoryHelper.GetCategoryInstance(runId.category).ShowSumOfIls();
      return show ? ilStatsSave.SumOfILsString(runId.category) : null;
    }
  }
}
