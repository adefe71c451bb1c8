using System.Collections.Generic;
using System.Linq;

namespace PMod.Score {
    /// <summary>
    /// A count of objects or object types, better when higher (COUNT_MAX) or lower (COUNT_MIN).
    /// The min-types score carries its List&lt;int&gt; of type indices as metadata.
    /// </summary>
    public class CountScore : AbstractScore {
        public int count;
        public int? frames;
        public object metadata;

        public CountScore() { }

        public CountScore(int count, int? frames, bool higherIsBetter, object metadata = null) {
            tag = higherIsBetter ? SCORE_TAG.COUNT_MAX : SCORE_TAG.COUNT_MIN;
            this.count = count;
            this.frames = frames;
            this.metadata = metadata;
        }

        private bool HigherIsBetter() => tag == SCORE_TAG.COUNT_MAX;

        /// <summary>
        /// Only a strictly better count is recorded, with its frame and metadata.
        /// </summary>
        public void Update(int nextCount, int nextFrames, object nextMetadata = null) {
            if (HigherIsBetter() ? nextCount > count : nextCount < count) {
                count = nextCount;
                frames = nextFrames;
                metadata = nextMetadata;
            }
        }

        /// <summary>
        /// Counts rank in the tag's direction; with equal counts the earlier frame ranks higher.
        /// </summary>
        public override int CompareTo(AbstractScore other) {
            EnforceSameType(other);
            CountScore countScore = other as CountScore;
            int comparison = HigherIsBetter() ? count - countScore.count : countScore.count - count;
            return comparison != 0 ? comparison : PModUtil.CompareNullableInts(countScore.frames, frames);
        }

        public override AbstractScore Add(AbstractScore other) {
            CountScore countScore = other as CountScore;
            return countScore == null ? null : new CountScore(
                count + countScore.count, PModUtil.AddNullableInts(frames, countScore.frames), HigherIsBetter());
        }

        public override string ToString() {
            return frames == null ? count.ToString() : $"{count} ({PModStrings.ConvertFramesToString(frames.Value)})";
        }

        public override string ToPrimaryString() => count.ToString();

        /// <summary>
        /// "count,frames" with frames empty when unknown, then ",i;j;k" when the metadata is a
        /// list of type indices.
        /// </summary>
        public override string Serialize() {
            string str = $"{count},{frames}";
            List<int> types = metadata as List<int>;
            return types == null ? str : $"{str},{string.Join(";", types)}";
        }

        public static CountScore Parse(string str, bool higherIsBetter) {
            string[] strings = str.Split(',');
            List<int> types = strings.Length > 2
                ? strings[2].Split(';').Where(s => s.Length > 0).Select(int.Parse).ToList()
                : null;
            return new CountScore(
                int.Parse(strings[0]),
                strings[1].Length == 0 ? (int?)null : int.Parse(strings[1]),
                higherIsBetter,
                types
            );
        }

        public static CountScore ParseImport(string str, bool higherIsBetter) {
            return new CountScore(int.Parse(str), null, higherIsBetter);
        }
    }
}
