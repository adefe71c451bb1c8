/*
 * A category over the RTA missions that scores the fewest distinct object types. It runs under the
 * theme-objects game type, with the distinct-type count on the HUD. The object-type list is stored
 * as metadata on each score. The Earth list then compares the last run's types with the previous
 * best, colour-coding each type by which run had it.
 */
using PMod.Gameplay;
using PMod.Overworld;
using PMod.Overworld.UI;
using PMod.Score;
using System.Collections.Generic;
using System.Linq;

namespace PMod.Category
{
    public class MinObjectTypes : AbstractCategory
    {
        /// <summary>
        /// The declaration order also sets the display order, because rows are sorted by this
        /// value: types only in the last run first, then shared types, then types only in the saved
        /// best.
        /// </summary>
        private enum COMPARE_CASE
        {
            ONLY_LAST,
            ONLY_LAST_DNF,
            BOTH,
            ONLY_SAVED
        }

        private Dictionary<COMPARE_CASE, string> listColors;

        public override CATEGORY_TAG GetCategoryTag()
        {
            return CATEGORY_TAG.MIN_OBJECT_TYPES;
        }

        public override SCORE_TAG GetScoreTag()
        {
            return SCORE_TAG.COUNT_MIN;
        }

        public override string GetName(RunID runId)
        {
            return PModStrings.GetLocalString("PMOD_017");
        }

        public override AbstractScore GetScore()
        {
            return gameplay.CurrentMinTypesScore();
        }

        public override bool ReEnforceCompletion()
        {
            return true;
        }

        public override DefineEnum.GAMEINFO_MIS[] GetRelevantMissions()
        {
            return PModConstants.rtaMissions;
        }

        /// <summary>
        /// Returns null when the score is missing, is not a CountScore, or carries no
        /// List&lt;int&gt; metadata.
        /// </summary>
        private List<int> ParseScoreMetadata(AbstractScore score)
        {
            return (score as CountScore)?.metadata as List<int>;
        }

        public MinObjectTypes() {
            listColors = new Dictionary<COMPARE_CASE, string>{
                {COMPARE_CASE.ONLY_LAST, Colors.GREEN},
                {COMPARE_CASE.ONLY_LAST_DNF, Colors.GREY},
                {COMPARE_CASE.BOTH, Colors.WHITE},
                {COMPARE_CASE.ONLY_SAVED, Colors.RED}
            };
        }

        public override ScrollableListData GetEarthScrollableListData(DefineEnum.GAMEINFO_MIS mission, int listIndex)
        {
            // Without a stored best there is nothing to show, even if a run was just played.
            List<int> pbIndices = ParseScoreMetadata(PbScore(mission));
            List<int> prevPbIndices = ParseScoreMetadata(PbScoreBeforeLastMission(mission));
            if (pbIndices == null)
            {
                return null;
            }

            ScrollableListData data = new ScrollableListData();
            string title = PModStrings.GetLocalString("PMOD_038");
            RunID lastPlayed = overworld.LastPlayedRun();
            RunState runState = gameplay.CurrentRunState();
            List<int> lastIndices = gameplay.AttachedObjectTypes();
            // Shows the plain best list, with its count, when no comparison is possible. That is
            // when there is no attached-type list, no earlier best, or the last played run was a
            // different mission or category.
            if (lastIndices == null || prevPbIndices == null || lastPlayed.mission != mission || lastPlayed.category != GetCategoryTag())
            {
                data.title = $"{title} ({pbIndices.Count}):";
                data.rows = pbIndices.Select(PModStrings.GetLocalPropUniqueName).ToArray();
                return data;
            }
            else if (!runState.completed)
            {
                string color = listColors[COMPARE_CASE.ONLY_LAST_DNF];
                string countString = PModStrings.AddColor(color, lastIndices.Count.ToString());
                data.title = $"{title} ({countString}):";
                data.rows = lastIndices.Select(PModStrings.GetLocalPropUniqueName).ToArray();
            }
            else
            {
                // The dictionary merges both lists. Last-run types are marked first, then each
                // earlier-best type becomes BOTH if already present or ONLY_SAVED if not. For
                // example, last {1,2} and best {2,3} give 1 ONLY_LAST, 2 BOTH, 3 ONLY_SAVED, and
                // the title count is 2/2.
                Dictionary<int, COMPARE_CASE> typeToColorKey = new Dictionary<int, COMPARE_CASE>();
                foreach (int type in lastIndices)
                {
                    typeToColorKey[type] = COMPARE_CASE.ONLY_LAST;
                }
                foreach (int type in prevPbIndices)
                {
                    typeToColorKey[type] = typeToColorKey.ContainsKey(type) ? COMPARE_CASE.BOTH : COMPARE_CASE.ONLY_SAVED;
                }
                string lastCountStr = PModStrings.AddColor(listColors[COMPARE_CASE.ONLY_LAST], lastIndices.Count.ToString());
                string prevPbCountStr = PModStrings.AddColor(listColors[COMPARE_CASE.ONLY_SAVED], prevPbIndices.Count.ToString());
                data.title = $"{title} ({lastCountStr}/{prevPbCountStr}):";
                data.rows = typeToColorKey.Keys.OrderBy((type) => typeToColorKey[type]).Select(
                    (type) => PModStrings.AddColor(listColors[typeToColorKey[type]], PModStrings.GetLocalPropUniqueName(type))
                ).ToArray();
            }
            return data;
        }

        public override ScrollableListData GetPauseMenuListData(DefineEnum.GAMEINFO_MIS mission)
        {
            // Control indices are mapped to name indices, and Distinct keeps each type once in
            // first-attached order. The total is then shown in red in the title.
            string[] rows = gameplay.AttachedObjectOrder().Select((idx) => PModUtil.ControlIndexToNameIndex(idx)).Distinct().Select(PModStrings.GetLocalPropUniqueName).ToArray();
            string title = PModStrings.GetLocalString("PMOD_038");
            title += PModStrings.AddColor(Colors.RED, $" ({rows.Length})") + ":";
            return new ScrollableListData
            {
                title = title,
                rows = rows
            };
        }

        public override DefineEnum.GI_GAMETYPE? GetGameType()
        {
            return DefineEnum.GI_GAMETYPE.THEME_OBJECTS;
        }

        public override int? GetHudCounterValue()
        {
            // The HUD counter shows the distinct attached-type count, which is the quantity this
            // category minimizes.
            return gameplay.AttachedObjectTypeCount();
        }
    }
}
