/*
 * A category scored by the largest size reached, across all missions. It keeps the base completion
 * rule.
 */
using PMod.Gameplay;
using PMod.Overworld.UI;
using PMod.Score;

namespace PMod.Category
{
    public class MaxSize : AbstractCategory
    {
        public override CATEGORY_TAG GetCategoryTag()
        {
            return CATEGORY_TAG.MAX_SIZE;
        }

        public override SCORE_TAG GetScoreTag()
        {
            return SCORE_TAG.SIZE;
        }

        public override string GetName(RunID runId)
        {
            return PModStrings.GetLocalString("PMOD_015");
        }

        /// <summary>
        /// The score comes from gameplay's current size, stored under the SIZE score tag.
        /// </summary>
        public override AbstractScore GetScore()
        {
            return gameplay.CurrentSizeScore();
        }

        public override DefineEnum.GAMEINFO_MIS[] GetRelevantMissions()
        {
            return PModConstants.allMissions;
        }
    }
}
