/*
 * A timed category that applies only to the ENDING mission and is scored by the current run time.
 * It keeps the base completion rule.
 */
using PMod.Gameplay;
using PMod.Overworld.UI;
using PMod.Score;

namespace PMod.Category
{
    public class AllCountries : AbstractCategory
    {
        private DefineEnum.GAMEINFO_MIS[] relevantMissions = new DefineEnum.GAMEINFO_MIS[] { DefineEnum.GAMEINFO_MIS.ENDING };

        public override CATEGORY_TAG GetCategoryTag()
        {
            return CATEGORY_TAG.ALL_COUNTRIES;
        }

        public override string GetName(RunID runId)
        {
            // Fills the PMOD_040 format string with the fixed number 195; ThemeObjectsAll uses the
            // same format string with its per-mission maxima.
            return string.Format(PModStrings.GetLocalString("PMOD_040"), 195);
        }

        public override DefineEnum.GAMEINFO_MIS[] GetRelevantMissions()
        {
            return relevantMissions;
        }

        public override AbstractScore GetScore()
        {
            return gameplay.CurrentTimeScore();
        }

        public override SCORE_TAG GetScoreTag()
        {
            return SCORE_TAG.TIME;
        }
    }
}
