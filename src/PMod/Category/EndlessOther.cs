/*
 * The endless category for missions without a clock; the rest of its behaviour comes from
 * EndlessCategory.
 */
using PMod.Gameplay;
using PMod.Overworld;
using PMod.Overworld.UI;
using PMod.Score;

namespace PMod.Category
{
    public class EndlessOther : EndlessCategory
    {

        public override CATEGORY_TAG GetCategoryTag()
        {
            return CATEGORY_TAG.ENDLESS_OTHER;
        }

        public override DefineEnum.GAMEINFO_MIS[] GetRelevantMissions()
        {
            return PModConstants.missionsWithoutClock;
        }
    }
}
