/*
 * Builds an overworld stats table for one category, plus a category label cloned from the game's
 * Ok prompt whose key icon shows the Y key. The constructor must run InitTable and HijackControlUI
 * before SyncText, because SyncText writes to categoryText. SyncText fills five entries per row: a
 * header row, one row per mission from the saved IL stats, and a totals row. AdvanceCategory steps
 * through CATEGORY_ORDER and refills the table. SetVisibility destroys the cloned label when
 * hiding and re-clones it when showing.
 */
using System.Collections.Generic;
using MyGame;
using InputStatus = MyGame.InputStatus;
using PMod.Category;
using PMod.Debug;
using PMod.Save;
using UnityEngine;
using UnityEngine.UI;
using UT = PMod.UI;

namespace PMod.Overworld
{
    class StatsTable
    {
        private PModOverworld overworld = SingletonMonoBehaviour<PModOverworld>.Instance;
        private UT.UIHelper ui = SingletonMonoBehaviour<UT.UIHelper>.Instance;
        private ILStatsSave ilStats = SingletonMonoBehaviour<ILStatsSave>.Instance;

        private UIOujiStar uiOujiStar;
        private GameObject categoryUi;
        private UT.TextTable table;
        public const InputStatus.KeyMap ADVANCE_CATEGORY = InputStatus.KeyMap.Y;
        /// <summary>
        /// The categories cycled by AdvanceCategory, in this order.
        /// </summary>
        private readonly List<CATEGORY_TAG> CATEGORY_ORDER = new List<CATEGORY_TAG> {
            CATEGORY_TAG.ANY,
            CATEGORY_TAG.NO_BOOST,
        };

        private Text categoryText;
        private CATEGORY_TAG activeCategory = CATEGORY_TAG.ANY;

        public StatsTable(UIOujiStar uiOujiStar)
        {
            this.uiOujiStar = uiOujiStar;
            InitTable();
            HijackControlUI();
            SyncText();
        }

        public void InitTable()
        {
            // One height per row and one width per column. The header row (index 0) and the row at
            // index 10 are taller.
            var nRows = 12;
            var nCols = 5;
            var rowHeights = new float[] { 60, 30, 30, 30, 30, 30, 30, 30, 30, 30, 60, 30 };
            var colWidths = new float[] { 100, 180, 190, 150, 120 };

            var text = ui.CreateOverworldText();
            text.alignment = TextAnchor.LowerRight;
            text.fontSize = 30;
            table = new UT.TextTable(ui.GetOverworldPosition(0.4f, 0.90f), text, nRows, nCols, rowHeights, colWidths);
        }

        public void SyncText()
        {
            // Requires categoryText, which HijackControlUI assigns.
            categoryText.text = PModStrings.GetLocalCategoryBaseName(activeCategory);

            var categoryTag = activeCategory;

            var texts = new List<string>();
            int totalCompletions = 0;
            int totalAttempts = 0;
            int totalPlaytime = 0;
            texts.Add("");
            texts.Add(PModStrings.GetLocalString("PMOD_045"));
            texts.Add(PModStrings.GetLocalString("PMOD_004"));
            texts.Add(PModStrings.GetLocalString("PMOD_002"));
            texts.Add(PModStrings.GetLocalString("PMOD_003"));
            var missions = CategoryHelper.GetCategoryMissions(categoryTag);
            foreach (var mission in missions)
            {
                var runId = new RunID(mission, categoryTag);
                var ilStat = ilStats.FindILStat(runId);
                texts.Add(PModStrings.GetLocalMissionName(mission));
                // A mission with no stored stat shows dashes and zero counts and adds nothing to
                // the totals.
                if (ilStat != null)
                {
                    texts.Add(ilStat.HasPB() ? ilStat.pbScore.ToPrimaryString() : "--");
                    texts.Add(ilStat.PlaytimeString());
                    texts.Add(ilStat.completions.ToString());
                    texts.Add(ilStat.attempts.ToString());
                    totalCompletions += ilStat.completions;
                    totalAttempts += ilStat.attempts;
                    // Playtime is summed in frames and converted to a display string once, for the
                    // totals row.
                    totalPlaytime += ilStat.playtimeFrames;
                }
                else
                {
                    texts.Add("--");
                    texts.Add("--");
                    texts.Add("0");
                    texts.Add("0");
                }
            }

            texts.Add(PModStrings.GetLocalString("PMOD_055"));
            texts.Add(ilStats.SumOfILsScoreString(categoryTag));
            texts.Add(PModStrings.ConvertFramesToPlaytimeString(totalPlaytime));
            texts.Add(totalCompletions.ToString());
            texts.Add(totalAttempts.ToString());

            table.SetEntryValues(texts.ToArray());
        }

        /// <summary>
        /// A non-null categoryUi means the clone already exists, so repeated calls do not stack
        /// copies.
        /// </summary>
        public void HijackControlUI()
        {
            if (categoryUi != null)
            {
                return;
            }
            foreach (Transform child in uiOujiStar._go_guide_yesNoCancel.transform)
            {
                if (child.gameObject.name == "Text_Ok")
                {
                    // The Ok label is cloned under the same parent and the original is hidden.
                    // Text_Choice is hidden too.
                    categoryUi = GameObject.Instantiate(child.gameObject, child.parent);
                    categoryUi.SetActive(true);
                    categoryUi.GetComponent<UITextLocalizer>().SetEnabled(false);
                    categoryUi.transform.position = ui.GetOverworldPosition(0.26f, 0.97f);
                    categoryText = categoryUi.GetComponent<Text>();
                    // Integer arithmetic scales the font by 5/3 and truncates. For example, 30
                    // becomes 50, and 25 becomes 41 (125 / 3).
                    categoryText.fontSize = categoryText.fontSize * 5 / 3;
                    categoryText.text = PModStrings.GetLocalCategoryBaseName(activeCategory);

                    var keyImage = categoryUi.GetComponentInChildren<KeyImageCheck>();
                    keyImage.iconKeyType = ADVANCE_CATEGORY;

                    child.gameObject.SetActive(false);
                }
                else if (child.gameObject.name == "Text_Choice")
                {
                    child.gameObject.SetActive(false);
                }
            }
        }

        public void SetVisibility(bool visibility)
        {
            table.SetVisibility(visibility);
            if (visibility)
            {
                HijackControlUI();
            }
            else
            {
                // Nulling after destroy lets the guard in HijackControlUI build a new clone the
                // next time the table is shown.
                GameObject.DestroyImmediate(categoryUi);
                categoryUi = null;
            }
        }

        public void AdvanceCategory()
        {
            // Picks the category after the current one via PModUtil.CircularNextIndex, then plays
            // the hover sound and refills the whole table.
            var nextIndex = PModUtil.CircularNextIndex(CATEGORY_ORDER, activeCategory);
            activeCategory = CATEGORY_ORDER[nextIndex];
            PModAudio.PlaySFX(SOUND.SELECT_MISSION_HOVER);

            SyncText();
        }
    }
}
