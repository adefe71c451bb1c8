/*
 * One category class serves several fixed-route runs, chosen by the run value passed in. The route
 * loader's 1438 route supplies a dictionary from mission to index list for each run.
 * GetRelevantMissions returns the keys of that same dictionary, so both answers agree for a given
 * run.
 */
using System.Collections.Generic;
using System.Linq;

using PMod.Debug;

namespace PMod.Category {
    public class Generic1438Category : FixedObjectTypes {
        private CATEGORY_TAG category;
        private string name;
        private Routes.RUN run;
        /// <summary>
        /// Read once when each instance is constructed, so the RouteLoader singleton must already
        /// exist at that point.
        /// </summary>
        private Routes.RouteLoader routeLoader = SingletonMonoBehaviour<Routes.RouteLoader>.Instance;

        public Generic1438Category(CATEGORY_TAG category, string name, Routes.RUN run) {
            this.category = category;
            this.name = name;
            this.run = run;
        }

        public override CATEGORY_TAG GetCategoryTag() {
            return category;
        }

        public override string GetName(RunID runId) {
            return name;
        }

        public override Dictionary<DefineEnum.GAMEINFO_MIS, int[]> GetMonoNameIdxLists() {
            return routeLoader.route1438.GetRunRoute(run);
        }

        public override DefineEnum.GAMEINFO_MIS[] GetRelevantMissions() {
            return routeLoader.route1438.GetRunRoute(run).Keys.ToArray();
        }

        /// <summary>
        /// Runs other than the four listed here return null rather than true or false.
        /// </summary>
        public override bool? OverrideCousinSpawn() {
            switch (run) {
                case Routes.RUN.RUN_1:
                    return false;
                case Routes.RUN.RUN_2:
                case Routes.RUN.RUN_KINTARO:
                case Routes.RUN.RUN_HOLY:
                    return true;
            }
            return null;
        }
    }
}
