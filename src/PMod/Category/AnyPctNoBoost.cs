/*
 * Same timing and missions as AnyPct, with one extra rule: a run stops being valid once a boost
 * has started.
 */
using PMod.Gameplay;
using PMod.Overworld.UI;
using PMod.Score;

namespace PMod.Category
{
    public class AnyPctNoBoost : TimedGoalsizeCategory
    {
        public override CATEGORY_TAG GetCategoryTag()
        {
            return CATEGORY_TAG.NO_BOOST;
        }

        public override string GetName(RunID runId)
        {
            return GetBaseName();
        }

        public override string GetBaseName()
        {
            return PModStrings.GetLocalString("PMOD_010");
        }

        /// <summary>
        /// Validity is read from live gameplay state, so it reflects the run in progress at the
        /// moment of the call.
        /// </summary>
        public override bool CheckValidity() {
            return !gameplay.StartedBoost();
        }
    }
}
