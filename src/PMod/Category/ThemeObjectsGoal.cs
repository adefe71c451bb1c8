/*
 * A timed category for the theme-object missions whose name shows the per-mission goal count.
 * Completion is left to the base game-type rule.
 */
using PMod.Gameplay;
using PMod.Overworld.UI;
using PMod.Score;
using System.Collections.Generic;

namespace PMod.Category
{
    public class ThemeObjectsGoal : AbstractCategory
    {
        public override CATEGORY_TAG GetCategoryTag()
        {
            return CATEGORY_TAG.THEME_OBJECTS_GOAL;
        }

        public override string GetName(RunID runId)
        {
            Dictionary<DefineEnum.GAMEINFO_MIS, int> objs = PModConstants.themeObjectGoals;
            // The goal count from themeObjectGoals fills the PMOD_039 format string; missions
            // without an entry are named "???".
            return objs.ContainsKey(runId.mission) ? string.Format(PModStrings.GetLocalString("PMOD_039"), objs[runId.mission]) : "???";
        }

        public override DefineEnum.GAMEINFO_MIS[] GetRelevantMissions()
        {
            return PModConstants.themeObjectMissions;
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
