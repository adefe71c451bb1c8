/*
 * Base for the score kinds: it holds the SCORE_TAG that identifies each one and routes text to the
 * matching subclass. Parse reads the Serialize form, while ParseImport reads hand-entered text.
 * Both pick the subclass by tag and turn any parse exception into a logged null; a tag with no
 * matching case also yields null. Sum folds scores together through the subclasses' Add.
 */
using PMod.Debug;
using System;
using System.Collections;
using System.Collections.Generic;

namespace PMod.Score {
    public abstract class AbstractScore: IComparable<AbstractScore>
    {
        public SCORE_TAG tag;

        public static AbstractScore Parse(SCORE_TAG tag, string str) {
            try {
                switch (tag) {
                    case SCORE_TAG.TIME:
                        return TimeScore.Parse(str);
                    case SCORE_TAG.SIZE:
                        return SizeScore.Parse(str);
                    case SCORE_TAG.COUNT_MIN:
                        return CountScore.Parse(str, false);
                    case SCORE_TAG.COUNT_MAX:
                        return CountScore.Parse(str, true);
                }
                return null;
            } catch (Exception e) {
                DebugUtil.DebugLog("ILScore parse error:\n" + e);
                return null;
            }
        }

        /// <summary>
        /// An empty sequence gives null, and a single score is returned as that same object, not a
        /// copy. For a, b, c the result is a.Add(b).Add(c).
        /// </summary>
        public static AbstractScore Sum(IEnumerable<AbstractScore> scores) {
            AbstractScore total = null;
            foreach (AbstractScore score in scores) {
                total = total == null ? score : total.Add(score);
            }
            return total;
        }

        /// <summary>
        /// Throws ArgumentException when the two tags differ. The subclasses' CompareTo call this
        /// before casting.
        /// </summary>
        public void EnforceSameType(AbstractScore other) {
            if (tag != other.tag) throw new ArgumentException(string.Format(
                "error comparing ${0} score to ${1} score", other.tag, tag));
        }

        /// <summary>
        /// In the subclasses here, a better score compares greater: fewer frames for TimeScore, and
        /// a larger millimetre block for SizeScore.
        /// </summary>
        public abstract int CompareTo(AbstractScore other);
        public abstract AbstractScore Add(AbstractScore other);

        public static string NullScoreString() {
            // shown in grey to indicate a null score
            return PModStrings.AddColor(Colors.GREY, PModStrings.GetLocalString("PMOD_014"));
        }

        public static string ScoreToString(AbstractScore score) {
            return score == null ? NullScoreString() : score.ToString();
        }

        public abstract string ToPrimaryString();
        public abstract override string ToString();

        /// <summary>
        /// Default for score kinds that have no buckets. ScoreHistogram skips any score whose
        /// bucket is null.
        /// </summary>
        public virtual ScoreBucket? ToBucket(SCORE_BUCKET_TAG tag) {
            return null;
        }

        public abstract string Serialize();

        public static AbstractScore ParseImport(SCORE_TAG tag, string str) {
            try {
                switch (tag) {
                    case SCORE_TAG.TIME:
                        return TimeScore.ParseImport(str);
                    case SCORE_TAG.SIZE:
                        return SizeScore.ParseImport(str);
                    case SCORE_TAG.COUNT_MIN:
                        return CountScore.ParseImport(str, false);
                    case SCORE_TAG.COUNT_MAX:
                        return CountScore.ParseImport(str, true);
                }
                return null;
            } catch {
                DebugUtil.DebugLog($"Invalid import {tag} score: {str}");
                return null;
            }
        }
    }
}
