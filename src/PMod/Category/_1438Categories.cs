/*
 * Static category instances for the 1438 runs: one Eternal2Ring plus four Generic1438Category
 * objects, each given a tag, a display name and a route run. The names are built when the class is
 * first initialized, so each localized string or prop name is read only once.
 */
using PMod.Gameplay;
using PMod.Overworld;
using PMod.Save;
using PMod.Score;
using PMod.Stats;
using PMod.UI;
using UnityEngine;

namespace PMod.Category
{
    public static class _1438Categories
    {
        public static AbstractCategory eternal2Ring = new Eternal2Ring();
        public static AbstractCategory firstRun = new Generic1438Category(
            CATEGORY_TAG._1438_FIRST_RUN,
            PModStrings.GetLocalString("PMOD_018"),
            Routes.RUN.RUN_1
        );
        public static AbstractCategory secondRun = new Generic1438Category(
            CATEGORY_TAG._1438_SECOND_RUN,
            PModStrings.GetLocalString("PMOD_019"),
            Routes.RUN.RUN_2
        );
        /// <summary>
        /// The prop name for index 472 gets a " (1438)" suffix; the entry below does the same with
        /// index 490.
        /// </summary>
        public static AbstractCategory ursaKintaro = new Generic1438Category(
            CATEGORY_TAG._1438_URSA_KINTARO,
            PModStrings.GetLocalPropName(472) + " (1438)",
            Routes.RUN.RUN_KINTARO
        );
        public static AbstractCategory taurusHoly = new Generic1438Category(
            CATEGORY_TAG._1438_TAURUS_HOLY,
            PModStrings.GetLocalPropName(490) + " (1438)",
            Routes.RUN.RUN_HOLY
        );
    }
}
