/*
 * Shows a splits table under a Splits header on the overworld for the run passed to Show, with
 * split id, time and delta in each row. If that run is the one just played, its splits are shown
 * against the saved comparison. When there is no comparison and the run state reports a valid
 * completion, the run is compared with itself. Otherwise, if a saved comparison exists, it is
 * shown alone in grey. The table is hidden when the splits collection has no splits for the run or
 * there is nothing to compare against.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using PMod.Gameplay;
using PMod.Splits;
using PMod.UI;
using PMod.Save;
using PMod.Score;

namespace PMod.Overworld.UI {
    public class SplitsTableUI : OverworldUI {
        private PModGameplay gameplay = SingletonMonoBehaviour<PModGameplay>.Instance;
        private SplitConditionsDB splitConditionsDB = SingletonMonoBehaviour<SplitConditionsDB>.Instance;
        private PMod.UI.UIHelper ui = SingletonMonoBehaviour<PMod.UI.UIHelper>.Instance;
        private SplitsSave splitsSave = SingletonMonoBehaviour<SplitsSave>.Instance;
        private PModOverworld overworld = SingletonMonoBehaviour<PModOverworld>.Instance;

        private Text header;
        private TextTable table;

        private enum TABLE_COLUMN {
            SPLIT_ID, DELTA, TIME
        }

        public SplitsTableUI() {
            Init();
        }

        private void Init() {
            float headerY = 0.74f;
            float dy = 0.05f;
            float tableY = headerY - dy;
            // The table holds at most 20 rows of three columns. Each column is an eighth of the
            // boundary width and each row a thirtieth of its height.
            int maxSplits = 20;
            int headerFontSize = 35;
            int tableFontSize = 25;

            header = ui.CreateOverworldText();
            header.fontSize = headerFontSize;
            header.alignment = TextAnchor.MiddleLeft;
            header.transform.position = ui.GetOverworldPosition(0, headerY);
            header.text = PModStrings.GetLocalString("PMOD_052"); // Splits
            header.enabled = false;

            Text entryTemplate = ui.CreateOverworldText();
            entryTemplate.fontSize = tableFontSize;
            entryTemplate.alignment = TextAnchor.MiddleLeft;

            Vector2 boundaryRect = ui.GetOverworldBoundaryRect().GetDimensions();
            float columnWidth = boundaryRect.x / 8;
            float height = boundaryRect.y / 30;
            Vector3 startPos = ui.GetOverworldPosition(0, tableY);
            table = new TextTable(startPos, entryTemplate, maxSplits, 3, height, columnWidth);
        }

        public void Show(RunID runId) {
            var runState = gameplay.CurrentRunState();

            // Try to show splits for the last played mission.
            SplitTimes comparisonSplits = splitsSave.GetLastComparisonSplits(runId);
            SplitTimes lastFinishedSplits   = overworld.LastPlayedSplits();
            bool playedLastPlayedMission = lastFinishedSplits != null && lastFinishedSplits.runId.Equals(runId);
            if (playedLastPlayedMission) {
                // This fallback makes the comparison the same object as the active splits.
                // LoadSplits detects that and draws every row in grey as a plain record.
                if (comparisonSplits == null && runState != null && runState.IsValidCompletion()) {
                    comparisonSplits = lastFinishedSplits;
                }
                LoadSplits(runId, lastFinishedSplits, comparisonSplits);
                return;
            }

            if (comparisonSplits != null) {
                LoadSplits(runId, null, comparisonSplits);
                return;
            }

            overworld.LastPlayedMission();
            ShowNoSplits(runId);
        }

        public void Hide() {
            table.SetVisibility(false);
            header.enabled = false;
        }

        private void ShowNoSplits(RunID runId, bool canSplitsExist = false) {
            Hide();
        }

        private void LoadSplits(RunID runId, SplitTimes active, SplitTimes comparison) {
            SPLITS_COLL_TAG collection = overworld.ActiveSplitsCollectionTag();
            var runState = gameplay.CurrentRunState();
            var dqTime = runState == null ? null : runState.dqTime;

            // Reference equality. It is true when the run is compared with itself, and also when
            // both are null.
            bool comparingToSamePb = active == comparison;
            if (!splitConditionsDB.SplitsExist(collection, runId)) {
                ShowNoSplits(runId);
                return;
            }

            if (comparison == null) {
                ShowNoSplits(runId, canSplitsExist: true);
                return;
            }

            int splitCount = comparison.splits.Count;
            string[] values = new string[splitCount * 3];

            // Carries the previous row's delta so each new delta can be formatted knowing whether
            // it dropped. It starts at 0.
            int previousDelta = 0;
            for (int i = 0; i < splitCount; i++) {
                string splitId = comparison.splits[i].id;
                string deltaString = null;
                string timeString = null;

                // The active time is shown only when there is a separate comparison and the active
                // run has a time for split i. Other rows show the comparison time in grey with
                // "--".
                if (!comparingToSamePb && active != null && active.GetTime(i) != null) {
                    GameTime activeTime = active.GetTime(i);
                    timeString = activeTime.IGTString();

                    SplitCondition sc = splitConditionsDB.GetSplitCondition(collection, runId, splitId);
                    // Without a split condition the row keeps the active time, leaves the delta
                    // blank and skips the DQ colouring.
                    if (sc != null) {
                        int delta = sc.ComputeDelta(activeTime, comparison.GetTime(i));
                        deltaString = PModStrings.ConvertFramesToDelta(delta, delta < previousDelta);
                        // previousDelta is updated only on rows where a delta was actually
                        // computed.
                        previousDelta = delta;

                        // Make split times after a DQ red
                        if (dqTime != null && dqTime.IsBefore(activeTime)) {
                            timeString = PModStrings.AddColor(Colors.RED, $"{timeString} (DQ)");
                        }
                    }
                } else {
                    timeString = PModStrings.AddColor(Colors.GREY, comparison.GetTime(i).IGTString());
                    deltaString = PModStrings.AddColor(Colors.GREY, "--");
                }


                // Row i fills indices 3i to 3i+2, so the second split uses 3, 4 and 5.
                values[3*i]   = splitId;
                values[3*i+1] = timeString;
                values[3*i+2] = deltaString;
            }

            
            table.SetEntryValues(values);
            table.SetVisibility(true);
            header.enabled = true;
        }
    }
}
