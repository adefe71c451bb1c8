/*
 * A size score in centimetres, ranked and displayed by whole millimetres, plus frame counts that
 * break ties. Update grows it as a run goes on. Serialize and Parse round-trip the three fields as
 * comma-separated text, and ParseImport reads an m/cm/mm string that carries no frames.
 */
using System;
using System.Text.RegularExpressions;

namespace PMod.Score {
    public class SizeScore : AbstractScore {
        public float cm;
        /// <summary>
        /// frames is the frame of the latest growth; lastMmFrames is the frame at which the current
        /// millimetre was first reached.
        /// </summary>
        public int? frames;
        public int? lastMmFrames;

        public SizeScore() { }

        public SizeScore(float cm, int? frames, int? lastMmFrames) {
            tag = SCORE_TAG.SIZE;
            this.cm = cm;
            this.frames = frames;
            this.lastMmFrames = lastMmFrames;
        }

        /// <summary>
        /// Ignores anything that is not growth. Starting from 12.34 cm (block 123), 12.38 updates
        /// cm and frames but not lastMmFrames; then 12.41 (block 124) updates all three.
        /// </summary>
        public void Update(float nextCm, int nextFrames) {
            if (nextCm > cm) {
                int mmBlock = (int)(nextCm * 10);
                int oldMmBlock = (int)(cm * 10);
                cm = nextCm;
                frames = nextFrames;
                if (mmBlock > oldMmBlock) {
                    lastMmFrames = nextFrames;
                }
            }
        }

        public override int CompareTo(AbstractScore other)
        {
            EnforceSameType(other);
            SizeScore sizeScore = other as SizeScore;
            int mmBlock = (int)(cm * 10), otherMmBlock = (int)(sizeScore.cm * 10);
            // Millimetre blocks decide first, so 12.34 and 12.38 tie. A tie falls to lastMmFrames,
            // whose arguments are passed in the reverse order of the block difference.
            return mmBlock != otherMmBlock ? (mmBlock - otherMmBlock) : (PModUtil.CompareNullableInts(sizeScore.lastMmFrames, lastMmFrames));
        }

        public override AbstractScore Add(AbstractScore other)
        {
            SizeScore sizeScore = other as SizeScore;
            // lastMmFrames uses the lifted + operator, so the sum is null if either side is null.
            return sizeScore == null ? null : new SizeScore(
                cm + sizeScore.cm,
                PModUtil.AddNullableInts(frames, sizeScore.frames),
                lastMmFrames + sizeScore.lastMmFrames
            );
        }

        public override ScoreBucket? ToBucket(SCORE_BUCKET_TAG tag) {
            switch (tag) {
                case SCORE_BUCKET_TAG.SIZE_TRUNCATED_MM:
                    int mm = (int)(cm * 10);
                    // Truncates to the millimetre: 12.37 cm goes into the 12.3 cm bucket, with
                    // lastMmFrames copied into both frame fields.
                    return new ScoreBucket() { name = PModStrings.MmToString(mm), score = new SizeScore(mm / 10f, lastMmFrames, lastMmFrames) };
            }
            return null;
        }

        public override string ToString()
        {
            string cmstring = PModStrings.MmToString((int)(cm * 10));
            return lastMmFrames == null ? cmstring : $"{cmstring} ({PModStrings.ConvertFramesToString(lastMmFrames.Value)})";
        }

        public override string ToPrimaryString() => PModStrings.MmToString((int)(cm * 10));

        /// <summary>
        /// A null frame value prints as an empty field, and Parse reads that back as null. For
        /// example, "12.5,,300" has no frames.
        /// </summary>
        public override string Serialize() => $"{cm},{frames},{lastMmFrames}";

        public static SizeScore Parse(string str) {
            string[] strings = str.Split(',');
            return new SizeScore(
                float.Parse(strings[0]),
                strings[1].Length == 0 ? (int?)null : int.Parse(strings[1]),
                strings[2].Length == 0 ? (int?)null : int.Parse(strings[2])
            );
        }

        public static SizeScore ParseImport(string str)
        {
            float cm = 0;
            Match match = Regex.Match(str, @"^(?:(?:(\d+)m)?(?:(\d+)cm)?(?:(\d+)mm)?)$");
            // The empty string also matches the all-optional pattern, hence the separate length
            // check.
            if (str.Length == 0 || !match.Success) return null;
            string digits = match.Groups[1].Value;
            if (digits != "") cm += int.Parse(digits) * 100;
            digits = match.Groups[2].Value;
            if (digits != "") {
                // Centimetres are limited to two digits and millimetres to one; metres have no
                // limit. For example, "1m23cm4mm" gives 100 + 23 + 0.4 = 123.4 cm.
                if (digits.Length > 2) return null;
                cm += int.Parse(digits);
            }
            digits = match.Groups[3].Value;
            if (digits != "") {
                if (digits.Length > 1) return null;
                cm += int.Parse(digits) * 0.1f;
            }
            return new SizeScore(cm, null, null);
        }
    }
}
