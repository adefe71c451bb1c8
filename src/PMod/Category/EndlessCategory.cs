/*
 * Base class for endless categories. It is timed, shares one display name, and has no Earth
 * score-history lists.
 */
using PMod.Gameplay;
using PMod.Overworld;
using PMod.Overworld.UI;
using PMod.Score;

namespace PMod.Category
{
    public abstract class EndlessCategory : AbstractCategory
    {

        public override string GetName(RunID runId)
        {
            return PModStrings.GetLocalString("PMOD_061");
        }

        public override AbstractScore GetScore()
        {
            return gameplay.CurrentTimeScore();
        }

        public override SCORE_TAG GetScoreTag()
        {
            return SCORE_TAG.TIME;
        }

        /// <summary>
        /// Returns null for every list index, so the base class's histogram and recent-score lists
        /// never appear for endless runs.
        /// </summary>
        public override ScrollableListData GetEarthScrollableListData(DefineEnum.GAMEINFO_MIS mission, int listIndex)
        {
            return null;
        }
    }
}
