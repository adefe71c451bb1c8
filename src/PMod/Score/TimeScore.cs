/*
 * A time score in in-game frames at 30 per second, where fewer frames rank higher. Add, the
 * truncated-second bucket and the primary string all use whole-second truncation, while ToString
 * and the exact bucket keep every frame. ParseImport turns minutes:seconds.hundredths text into
 * frames.
 */
using UnityEngine;

namespace PMod.Score {
    public class TimeScore : AbstractScore
    {
        public int igtFrames;

        public TimeScore() { }

        public TimeScore(int igtFrames) {
            tag = SCORE_TAG.TIME;
            this.igtFrames = igtFrames;
        }

        public override int CompareTo(AbstractScore other) {
            EnforceSameType(other);
            TimeScore timeScore = other as TimeScore;
            // The subtraction is reversed: 100 frames against 130 gives 30, so the faster time
            // compares greater.
            return timeScore.igtFrames - igtFrames;
        }

        public override AbstractScore Add(AbstractScore other) {
            TimeScore timeScore = other as TimeScore;
            // Sums whole seconds only: 95 and 40 frames become 90 + 30 = 120.
            return timeScore == null ? null : new TimeScore(TruncatedFrames() + timeScore.TruncatedFrames());
        }

        public override ScoreBucket? ToBucket(SCORE_BUCKET_TAG tag) {
            switch (tag) {
                case SCORE_BUCKET_TAG.TIME_TRUNCATED_SECOND:
                    int truncatedFrames = TruncatedFrames();
                    return new ScoreBucket() { name = PModStrings.ConvertFramesToString(truncatedFrames, TIMER_FORMAT_TAG.SECONDS), score = new TimeScore(truncatedFrames) };
                case SCORE_BUCKET_TAG.TIME_EXACT:
                    return new ScoreBucket() { name = PModStrings.ConvertFramesToString(igtFrames), score = this };
            }
            return null;
        }

        public override string ToString() {
            return PModStrings.ConvertFramesToString(igtFrames);
        }

        public override string ToPrimaryString() {
            int totalFrames = TruncatedFrames();
            string truncatedString = PModStrings.ConvertFramesToString(totalFrames);
            // Times under 1800 frames (one minute) get a "0:" prefix, and then the last three
            // characters of the formatted text are dropped.
            if (totalFrames < 1800) truncatedString = "0:" + truncatedString;
            return truncatedString.Substring(0, truncatedString.Length - 3);
        }

        public override string Serialize() => igtFrames.ToString();

        public static TimeScore Parse(string str) => new TimeScore(int.Parse(str));

        /// <summary>
        /// Rounds down to a multiple of 30, so 95 becomes 90.
        /// </summary>
        private int TruncatedFrames() => igtFrames - (igtFrames % 30);

        public static TimeScore ParseImport(string str) {
            int totalFrames = 0;
            int colonIdx = str.IndexOf(':');
            if (colonIdx > 0) {
                totalFrames += int.Parse(str.Substring(0, colonIdx)) * 60 * 30;
                str = str.Substring(colonIdx + 1);
            }
            int pointIdx = str.IndexOf('.');
            if (pointIdx >= 0) {
                // Only two decimal digits count, and missing ones are padded with zeros, so "5.4"
                // is read as "40".
                string decimals = str.Substring(pointIdx + 1).PadRight(2, '0').Substring(0, 2);
                char dec1 = decimals[0], dec2 = decimals[1];
                // Each tenth is 3 frames, and the hundredths digit adds 0, 1 or 2. For example,
                // "1:05.47" gives 1800 + 12 + 2 + 150 = 1964.
                totalFrames += 3 * int.Parse(dec1.ToString());
                if ('0' <= dec2 && dec2 <= '2') {
                    totalFrames += 0;
                } else if ('3' <= dec2 && dec2 <= '6') {
                    totalFrames += 1;
                } else if ('7' <= dec2 && dec2 <= '9') {
                    totalFrames += 2;
                }
                str = str.Substring(0, pointIdx);
            } else {
                // Without decimals the time takes the last frame of that second, so "5" gives 150
                // + 29 = 179.
                totalFrames += 29;
            }
            totalFrames += int.Parse(str) * 30;
            return new TimeScore(totalFrames);
        }
    }
}
