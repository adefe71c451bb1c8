/*
 * Builds a title and a 27-row text table on the overworld. Show fills them from the category's
 * list data for the given run and list index, and remembers that run so later scrolls can redraw
 * it. Scrolling is throttled per call, with a slower cooldown on the recent-scores view, where
 * each step changes the saved recentScoresShown option and then redraws. SetListPosition moves the
 * title and table together.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

using PMod.Save;
using PMod.Category;
using PMod.Overworld.UI;
using PMod.UI;

namespace PMod.Overworld.UI {
    /// <summary>
    /// Right-hand overworld list whose contents come from the active category for the chosen list
    /// index. Index 1 in the ANY and NO_BOOST categories is a recent-scores view, where
    /// scrolling changes how many scores are shown rather than moving the table.
    /// </summary>
    class ScrollableListUI : OverworldUI {
        private SoundController soundController = SingletonMonoBehaviour<SoundController>.Instance;
        private XmlSaveFile saveFile = SingletonMonoBehaviour<XmlSaveFile>.Instance;
        private PModOverworld overworld = SingletonMonoBehaviour<PModOverworld>.Instance;
        private PMod.UI.UIHelper ui = SingletonMonoBehaviour<PMod.UI.UIHelper>.Instance;
        private EventBus eventBus = SingletonMonoBehaviour<EventBus>.Instance;
        private ScoreHistorySave scoreHistory = SingletonMonoBehaviour<ScoreHistorySave>.Instance;

        private Text tableTitle;

        private ScrollableTextTable table;

        /// <summary>
        /// Reassigned on every Show, so the cooldown follows whichever view is displayed.
        /// </summary>
        private TimeSpan scrollCooldown = TimeSpan.FromSeconds(1.0 / 25);
        private DateTimeOffset lastScrollTime = DateTimeOffset.Now;
        private DateTimeOffset lastScrollSoundTime = DateTimeOffset.Now;

        public ScrollableListUI(int listIndex) {
            InitTable();
            // The table is created here but stays unfilled until Show is called.
            this.listIndex = listIndex;
        }

        public void SetListIndex(RunID runId, int listIndex) {
            this.listIndex = listIndex;
            Show(runId);
        }

        public void Show(RunID runId) {
            ScrollableListData data = CategoryHelper.GetCategoryInstance(runId.category).GetEarthScrollableListData(runId.mission, listIndex);
            lastShownRunId = runId;
            // lastShownRunId is stored before the cooldown is chosen, because GetScrollCooldown
            // reads it through ShowingRecentScores.
            scrollCooldown = GetScrollCooldown(runId);
            if (data != null) {
                // Data with null rows hides the table but still shows the title if one is set.
                // Null data hides both.
                table.SetVisibility(data.rows != null);
                table.SetEntryValues(data.rows);
                tableTitle.enabled = data.title != null;
                tableTitle.text = data.title ?? "";
                foreach (Text entry in table.entries) {
                    entry.alignment = data.textAlignment;
                }
            } else {
                Hide();
            }
        }

        public void Hide() {
            table.SetVisibility(false);
            tableTitle.enabled = false;
        }

        RunID lastShownRunId;
        public int listIndex = 0;


        public void Scroll(bool up) {
            if (table == null) { return; }
            DateTimeOffset currentTime = DateTimeOffset.Now;
            // Calls within the cooldown are dropped. With the 0.15 s cooldown, a second call 0.1 s
            // after the first does nothing.
            if (currentTime - lastScrollTime < scrollCooldown) { return; }
            lastScrollTime = currentTime;

            // Special handling for recent scores
            if (ShowingRecentScores()) {
                // Up lowers the count by one and down raises it. The redraw through Show then
                // reads the new saved value.
                UpdateRecentScoresShown(up ? -1 : 1);
                Show(lastShownRunId);
            } else {
                table.Scroll(up ? -1 : 1);
            }
        }

        private void InitTable() {
            // Positions are relative overworld coordinates passed to GetOverworldPosition. The
            // table starts 0.05 below the title.
            Vector2 basePos = new Vector2(1.27f, 0.92f);

            tableTitle = ui.CreateOverworldText();
            tableTitle.alignment = TextAnchor.MiddleCenter;
            tableTitle.fontSize = 35;
            tableTitle.transform.position = ui.GetOverworldPosition(basePos.x, basePos.y);

            Text entryTemplate = ui.CreateOverworldText();
            entryTemplate.alignment = TextAnchor.MiddleCenter;
            entryTemplate.fontSize = 24;

            Vector2 boundaryRect = ui.GetOverworldBoundaryRect().GetDimensions();
            // Each row is 3% of the boundary height.
            float height = boundaryRect.y * 0.03f;
            Vector3 startPos = ui.GetOverworldPosition(basePos.x, basePos.y - 0.05f);
            int entries = 27;
            table = new ScrollableTextTable(startPos, entryTemplate, entries, 1, height, 0, true);
        }

        public void SetListPosition(float x, float y) {
            tableTitle.transform.position = ui.GetOverworldPosition(x, y);
            table.SetTablePosition(ui.GetOverworldPosition(x, y - 0.05f));
        }

        private TimeSpan GetScrollCooldown(RunID shownRunId) {
            return ShowingRecentScores()
                ? TimeSpan.FromSeconds(0.15)
                : TimeSpan.FromSeconds(1.0 / 25);
        }

        private bool ShowingRecentScores() {
            return listIndex == 1 && (lastShownRunId.category == CATEGORY_TAG.ANY || lastShownRunId.category == CATEGORY_TAG.NO_BOOST);
        }

        private int GetRecentScoresShown() {
            return saveFile.saveData.modOptions.recentScoresShown;
        }

        private void UpdateRecentScoresShown(int delta) {
            int historyLength = scoreHistory.GetScoreHistoryLength(lastShownRunId);
            // The upper bound is the run's history length capped at 20. With 7 stored scores and 7
            // shown, one step down gives 8, which is clamped back to 7.
            int maxShown = Math.Min(historyLength, 20);
            int updatedValue = GetRecentScoresShown() + delta;
            saveFile.saveData.modOptions.recentScoresShown = Mathf.Clamp(updatedValue, 1, maxShown);
        }
    }

}
