/*
 * The plain timed category over the RTA missions. Scoring and the mission list come from
 * TimedGoalsizeCategory, and completion from the base game-type rule.
 */
using PMod.Gameplay;
using PMod.Overworld.UI;
using PMod.Score;

namespace PMod.Category
{
    public class AnyPct : TimedGoalsizeCategory
    {
        public override CATEGORY_TAG GetCategoryTag()
        {
            return CATEGORY_TAG.ANY;
        }
        /// <summary>
        /// The run is ignored; the name is always the base name.
        /// </summary>
        public override string GetName(RunID runId)
        {
            return GetBaseName();
        }

        public override string GetBaseName()
        {
            return PModStrings.GetLocalString("PMOD_009");
        }
    }
}
