/*
 * Shared base for the goal-size timed categories. It fixes time scoring, limits them to the RTA
 * missions, and turns on the sum-of-ILs display on Earth.
 */
using PMod.Gameplay;
using PMod.Overworld;
using PMod.Overworld.UI;
using PMod.Score;
using PMod.Stats;
using PMod.Save;

namespace PMod.Category
{
    // anypct or anypct no boost
    public abstract class TimedGoalsizeCategory : AbstractCategory
    {
        public override SCORE_TAG GetScoreTag()
        {
            return SCORE_TAG.TIME;
        }

        public override AbstractScore GetScore()
        {
            return gameplay.CurrentTimeScore();
        }

        public override DefineEnum.GAMEINFO_MIS[] GetRelevantMissions()
        {
            return PModConstants.rtaMissions;
        }

        /// <summary>
        /// Every subclass asks the Earth menu to show a sum of ILs.
        /// </summary>
        public override bool ShowSumOfIls()
        {
            return true;
        }
    }
}
