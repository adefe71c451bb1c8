/*
 * A timed category for the theme-object missions. It finishes once the attached theme-object count
 * reaches the per-mission maximum from PModConstants.themeObjectMaxes.
 */
using PMod.Gameplay;
using PMod.Overworld.UI;
using PMod.Score;
using System.Collections.Generic;

namespace PMod.Category
{
    public class ThemeObjectsAll : AbstractCategory
    {
        public override CATEGORY_TAG GetCategoryTag()
        {
            return CATEGORY_TAG.THEME_OBJECTS_ALL;
        }

        public override string GetName(RunID runId)
        {
            Dictionary<DefineEnum.GAMEINFO_MIS, int> objs = PModConstants.themeObjectMaxes;
            // Missions without a maximum get the literal name "???".
            return objs.ContainsKey(runId.mission) ? string.Format(PModStrings.GetLocalString("PMOD_040"), objs[runId.mission]) : "???";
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

        public override bool CheckCompleted()
        {
            Dictionary<DefineEnum.GAMEINFO_MIS, int> objMaxes = PModConstants.themeObjectMaxes;
            DefineEnum.GAMEINFO_MIS currentMission = gameplay.ActiveMission();
            // A mission without an entry can never complete this category.
            if (!objMaxes.ContainsKey(currentMission))
            {
                return false;
            }
            return gameplay.AttachedThemeObjectCount() >= objMaxes[currentMission];
        }
    }
}
