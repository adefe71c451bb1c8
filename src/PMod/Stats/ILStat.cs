using System;
using PMod.Gameplay;
using PMod.Score;

namespace PMod.Stats {
  /// <summary>
  /// Attempts, clears, play time and best score of one run ID. Public fields and a parameterless
  /// constructor, since the save holds it.
  /// </summary>
  public class ILStat {
    public RunID id;
    public int attempts;
    public int completions;
    public int playtimeFrames;
    public AbstractScore pbScore;

    public static ILStat New(RunID id) {
      return new ILStat { id = id };
    }

    public bool HasPB() {
      return pbScore != null;
    }

    public bool IsPB(AbstractScore score) {
      return score != null && (pbScore == null || score.CompareTo(pbScore) > 0);
    }

    /// <summary>
    /// Counts an attempt and a clear; the score becomes the best when it beats it or when forced.
    /// </summary>
    public bool RecordCompletedAttempt(GameTime time, AbstractScore score, bool forcedPb) {
      bool isPB = forcedPb || IsPB(score);
      RecordEarlyExit(time);
      completions++;
      if (isPB) {
        pbScore = score;
      }
      return isPB;
    }

    public void RecordEarlyExit(GameTime time) {
      attempts++;
      playtimeFrames += time.igtFrames;
    }

    public string PlaytimeString() {
      return PModStrings.ConvertFramesToPlaytimeString(playtimeFrames);
    }

    /// <summary>
    /// The legacy header row starts with the version name, e.g. "v0_4_0\tcategory\tattempts...".
    /// </summary>
    public static PModGameplay.VERSION HeaderRowVersion(string line) {
      return (PModGameplay.VERSION)Enum.Parse(typeof(PModGameplay.VERSION), line.Split('\t')[0].Trim());
    }

    /// <summary>
    /// Tab-separated legacy row. From v0_4_0: mission, category, attempts, clears, play time frames,
    /// then score tag and serialized best score when there is one. Before: mission (category ANY),
    /// attempts, clears, play time frames, then the best time in frames when there is one. The
    /// score tag is written out because reading it from the category would start the categories
    /// while the save is still loading.
    /// </summary>
    public static ILStat FromRowString(string line, PModGameplay.VERSION version) {
      string[] fields = line.Split('\t');
      bool hasCategory = version >= PModGameplay.VERSION.v0_4_0;
      int n = hasCategory ? 2 : 1;
      ILStat stat = New(hasCategory ? RunID.FromStrings(fields[0], fields[1]) : RunID.FromStrings(fields[0]));
      stat.attempts = int.Parse(fields[n]);
      stat.completions = int.Parse(fields[n + 1]);
      stat.playtimeFrames = int.Parse(fields[n + 2]);
      if (fields.Length > n + 3 && fields[n + 3].Length > 0) {
        stat.pbScore = hasCategory
          ? AbstractScore.Parse((SCORE_TAG)Enum.Parse(typeof(SCORE_TAG), fields[n + 3]), fields[n + 4])
          : TimeScore.Parse(fields[n + 3]);
      }
      return stat;
    }
  }
}
