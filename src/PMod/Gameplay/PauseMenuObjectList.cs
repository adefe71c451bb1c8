/*
 * Fills a pause-menu text table when the game pauses. If the active category supplies its own list
 * for the mission, its title and rows are shown. Otherwise the attached objects are listed in the
 * order AttachedObjectOrder returns, with runs of equal consecutive names merged into one row with
 * a count. The table is built on the first pause after each physics start, because OnPhysicsStart
 * drops it. Scrolling is rate-limited by a timestamp that pausing also resets.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using PMod.Save;
using PMod.UI;

namespace PMod.Gameplay {
    class PauseMenuObjectList : SingletonMonoBehaviour<PauseMenuObjectList> {
        private EventBus eventBus = SingletonMonoBehaviour<EventBus>.Instance;
        private PMod.UI.UIHelper ui = SingletonMonoBehaviour<PMod.UI.UIHelper>.Instance;
        private PModGameplay gameplay = SingletonMonoBehaviour<PModGameplay>.Instance;

        private Text title;
        private ScrollableTextTable table;

        /// <summary>
        /// Allows at most one scroll step per 1/25 second (40 ms) while a direction is held.
        /// </summary>
        private readonly TimeSpan scrollCooldown = TimeSpan.FromSeconds(1.0 / 25);
        private DateTimeOffset lastScrollTime;

        private struct ValueQuantity {
            public string value;
            public int quantity;
        }

        public PauseMenuObjectList() {
            string subscriber = GetType().ToString();
            eventBus.On(PAUSE_MENU_EVENT.GAME_PAUSED, subscriber, 0, OnGamePaused);
            eventBus.On(VOID_EVENT.GAME_PHYSICS_START, subscriber, 0, OnPhysicsStart);
        }

        public void OnGamePaused(PauseMenu pauseMenu) {
            // Resetting the timestamp here ignores scroll input during the first cooldown window
            // after the menu opens.
            lastScrollTime = DateTimeOffset.Now;
            if (table == null) {
                InitTable();
            }

            var runId = gameplay.ActiveRunID();
            var category = gameplay.ActiveCategory();
            var data = category.GetPauseMenuListData(runId.mission);
            

            if (data != null) {
                title.text = data.title;
                table.SetEntryValues(data.rows);

            } else {
                var controlIndices = gameplay.AttachedObjectOrder();
                var nameIndices = controlIndices.Select(PModUtil.ControlIndexToNameIndex);
                var values = nameIndices.Select(PModStrings.GetLocalPropTrueName).ToList();
                var renderedValues = CollapseDuplicates(values).Select(RenderVq).ToArray();
                table.SetEntryValues(renderedValues);
                // Starts the view at the end of the list rather than at its first row.
                table.JumpToBottom();
            }
        }

        private string RenderVq(ValueQuantity vq) {
            // A single object shows only its name. A run of three identical names gets " (x3)"
            // appended in red.
            return vq.value + (vq.quantity == 1 ? "" : PModStrings.AddColor(Colors.RED, $" (x{vq.quantity})"));
        }

        public void OnPhysicsStart() {
            table = null;
        }

        public void Scroll(bool down) {
            DateTimeOffset currentTime = DateTimeOffset.Now;
            if (currentTime - lastScrollTime > scrollCooldown) {
                table.Scroll(down ? 1 : -1);
                lastScrollTime = currentTime;
            }
        }

        private void InitTable() {
            Text templateText = ui.CreatePauseMenuText();
            templateText.gameObject.SetActive(true);
            templateText.fontSize = 25;

            Vector3 startPos = templateText.transform.position;
            // Twice the template's absolute y is taken as the screen-space height, and each row
            // gets one thirtieth of it.
            float screenSpaceHeight = 2 * Math.Abs(startPos.y);
            float height = screenSpaceHeight / 30;
            // The title sits 20 units right of the template and 90% of that height above it. The
            // table begins one and a half rows below the title.
            Vector3 titlePos = new Vector3(startPos.x + 20, startPos.y + 0.9f * screenSpaceHeight, startPos.z);
            Vector3 tableStart = titlePos + new Vector3(0, -1.5f * height, 0);
            int entryCount = 24;
            table = new ScrollableTextTable(tableStart, templateText, entryCount, 1, height, 0, true);


            title = ui.CreatePauseMenuText();
            title.transform.position = titlePos;
            title.fontSize = 32;
            title.text = PModStrings.GetLocalString("PMOD_038") + ":"; // Props
        }

        /// <summary>
        /// Only adjacent duplicates merge, so [A, A, B, A] becomes A x2, B, A. An empty list yields
        /// an empty result.
        /// </summary>
        private static List<ValueQuantity> CollapseDuplicates(List<string> values) {
            List<ValueQuantity> collapsed = new List<ValueQuantity>();
            if (values.Count == 0) { return collapsed; }

            string currentValue = values[0];
            int currentQuantity = 1;
            for (int i = 1; i < values.Count; i++) {
                if (values[i] == currentValue) {
                    currentQuantity++;
                } else {
                    collapsed.Add(new ValueQuantity { value = currentValue, quantity = currentQuantity });
                    currentValue = values[i];
                    currentQuantity = 1;
                }
            }
            // The last run is added after the loop, because inside the loop a run is only added
            // when the value changes.
            collapsed.Add(new ValueQuantity { value = currentValue, quantity = currentQuantity });
            return collapsed;
        }
    }
}
