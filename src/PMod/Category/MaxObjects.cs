/*
 * A category scored by the largest number of objects, across all missions. It keeps the base
 * completion rule.
 */
using PMod.Gameplay;
using PMod.Overworld.UI;
using PMod.Score;

namespace PMod.Category
{
    public class MaxObjects : AbstractCategory
    {
        public override CATEGORY_TAG GetCategoryTag()
        {
            return CATEGORY_TAG.MAX_OBJECTS;
        }

        public override SCORE_TAG GetScoreTag()
        {
            return SCORE_TAG.COUNT_MAX;
        }

        public override string GetName(RunID runId)
        {
            return PModStrings.GetLocalString("PMOD_016");
        }

        /// <summary>
        /// The score comes from gameplay's running object tally, stored under the COUNT_MAX score
        /// tag.
        /// </summary>
        public override AbstractScore GetScore()
        {
            return gameplay.CurrentMaxObjectsScore();
        }

        public override DefineEnum.GAMEINFO_MIS[] GetRelevantMissions()
        {
            return PModConstants.allMissions;
        }
    }
}
