/*
 * Groups a run's score history into named buckets and counts how often each bucket occurs, best
 * first, for a ranked scrollable list. Each score's ToBucket decides its bucket. Buckets are equal
 * and hashed by name only but ordered by their score, so the name decides the grouping and the
 * score decides the order.
 */
using PMod.Overworld;
using PMod.Save;
using System.Collections.Generic;
using System.Linq;

namespace PMod.Score {
    /// <summary>
    /// Two buckets with the same name count as one, even if their scores differ.
    /// </summary>
    public struct ScoreBucket: System.IEquatable<ScoreBucket>, System.IComparable<ScoreBucket> {
        public string name;
        public AbstractScore score;
        public int CompareTo(ScoreBucket other) => score.CompareTo(other.score);
        public override int GetHashCode() => name.GetHashCode();
        public bool Equals(ScoreBucket other) => name == other.name;
    }

    public struct ScoreHistogramEntry {
        public ScoreBucket bucket;
        public int frequency;
        public string ToScrollableListRow() {
            return frequency == 1 ? bucket.name : $"{bucket.name} (x{frequency})";
        }
    }

    public class ScoreHistogram {
        List<ScoreHistogramEntry> entries;

        public ScoreHistogram(IEnumerable<ScoreHistogramEntry> entries) {
            this.entries = entries.ToList();
        }

        public string[] ToScrollableListRows() {
            return entries.Select((ScoreHistogramEntry entry, int idx) => {
                int rank = idx + 1;
                string name = $"#{rank}.  ";
                // Ranks 1 to 9 get a transparent leading zero so they line up with two-digit
                // ranks. For example, rank 3 becomes "#3.  ", then an invisible "0", then the row.
                if (rank < 10) name += PModStrings.AddColor(Colors.TRANSPARENT, "0");
                name += entry.ToScrollableListRow();
                return name;
            }).ToArray();
        }

        public static ScoreHistogram FromScoreHistory(RunScoreHistory runScoreHistory, SCORE_BUCKET_TAG bucketTag) {
            Dictionary<ScoreBucket, int> aggregate = new Dictionary<ScoreBucket, int>();
            IEnumerable<AbstractScore> scores = runScoreHistory.entries.Select((ScoreHistoryEntry entry) => entry.score);
            foreach (AbstractScore score in scores) {
                ScoreBucket? scoreBucket = score.ToBucket(bucketTag);
                if (scoreBucket == null) continue;
                ScoreBucket bucket = scoreBucket.Value;
                // When the name is already a key, only the count goes up. The first bucket stored
                // stays as the key, so its score is the one used for ordering.
                if (aggregate.ContainsKey(bucket)) {
                    aggregate[bucket]++;
                } else {
                    aggregate[bucket] = 1;
                }
            }
            // Descending order by bucket score puts the best bucket first, because better scores
            // compare greater.
            IEnumerable<ScoreHistogramEntry> entries = aggregate.OrderByDescending((KeyValuePair<ScoreBucket, int> pair) => pair.Key)
                .Select((KeyValuePair<ScoreBucket, int> pair) => new ScoreHistogramEntry() { bucket = pair.Key, frequency = pair.Value });
            return new ScoreHistogram(entries);
        }

        /// <summary>
        /// Any tag other than TIME and SIZE, including COUNT_MIN and COUNT_MAX, yields null.
        /// </summary>
        public static SCORE_BUCKET_TAG? DefaultBucketTag(SCORE_TAG scoreTag) {
            switch (scoreTag) {
                case SCORE_TAG.TIME:
                    return SCORE_BUCKET_TAG.TIME_EXACT;
                case SCORE_TAG.SIZE:
                    return SCORE_BUCKET_TAG.SIZE_TRUNCATED_MM;
            }
            return null;
        }
    }
}
