/*
 * Coordinates the overworld's mission panels. On overworld start it builds the title, stats,
 * splits, scrollable list and replay panels. After that it shows or hides all of them together
 * when a mission is hovered, the category changes, the planet changes, the earth object is exited
 * or a mission is confirmed. Personal-best import events go only to the stats and replay panels.
 * The showing flag records whether the panels are up, and AdvanceListIndex uses it to ignore list
 * switching while they are hidden.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using PMod.UI;
using PMod.Score;
using PMod.Gameplay;
using System.Runtime.ExceptionServices;

namespace PMod.Overworld.UI {
    class OverworldUIManager : SingletonMonoBehaviour<OverworldUIManager> {
        private EventBus eventBus = SingletonMonoBehaviour<EventBus>.Instance;
        private PModOverworld overworld = SingletonMonoBehaviour<PModOverworld>.Instance;
        private PMod.UI.UIHelper ui = SingletonMonoBehaviour<PMod.UI.UIHelper>.Instance;
        private EarthMovementTimer earthMovementTimer = SingletonMonoBehaviour<EarthMovementTimer>.Instance;

        private List<OverworldUI> uis;
        private List<ImportPbUI> pbImportUIs;
        private ScrollableListUI scrollableList;

        /// <summary>
        /// Static so other panels can read it. It holds one twenty-fifth of the overworld boundary
        /// width and is recomputed on each overworld start.
        /// </summary>
        public static float earthBottomTextDx = 0;
        private bool showing = false;
        /// <summary>
        /// Alternates between 0 and 1. It persists across overworld starts because it is passed
        /// into each new ScrollableListUI.
        /// </summary>
        private int listIndex = 0;

        /// <summary>
        /// OVERWORLD_START is registered with priority 50 while the other handlers use 0, which
        /// sets where this handler runs relative to other subscribers such as CategoryDisplay.
        /// ReplayLastMissionUI reads earthBottomTextDx, which is set in this handler.
        /// </summary>
        public OverworldUIManager() {
            string subscriber = GetType().ToString();
            eventBus.On(STARTS_MOVER_EVENT.OVERWORLD_START,           subscriber, 50, OnOverworldStart);
            eventBus.On(PLANET_CHANGE_EVENT.OVERWORLD_PLANET_CHANGE,  subscriber,  0, OnOverworldPlanetChange);
            eventBus.On(RUN_ID_EVENT.OVERWORLD_MISSION_HOVER,         subscriber, 0,  OnMissionHover);
            eventBus.On(EARCH_OBJECT_EVENT.OVERWORLD_EARCH_OBJ_EXIT,  subscriber, 0,  OnEarchObjectExit);
            eventBus.On(RUN_ID_EVENT.OVERWORLD_MISSION_CONFIRM,       subscriber, 0,  OnOverworldMissionConfirm);
            eventBus.On(RUN_ID_EVENT.OVERWORLD_CATEGORY_CHANGE,       subscriber, 0,  OnOverworldCategoryChange);

            eventBus.On(RUN_ID_EVENT.OVERWORLD_PB_IMPORT_START,       subscriber, 0, OnPbImportStart);
            eventBus.On(RUN_ID_EVENT.OVERWORLD_PB_IMPORT_CONFIRM,     subscriber, 0, OnPbImportConfirm);
            eventBus.On(RUN_ID_EVENT.OVERWORLD_PB_IMPORT_CANCEL,      subscriber, 0, OnPbImportCancel);
            eventBus.On(STRING_EVENT.OVERWORLD_PB_IMPORT_VALUE_CHANGE, subscriber, 0, OnPbImportValueChange);
        }

        public void AdvanceListIndex() {
            if (!showing) { return; }
            listIndex++;
            // Wraps after index 1, so repeated presses go 0, 1, 0, 1.
            if (listIndex == 2) {
                listIndex = 0;
            }
            PModAudio.PlaySFX(SOUND.COMMON_ACK_NEUTRAL, 1f, 1f);
            scrollableList.SetListIndex(overworld.ActiveRunID(), listIndex);
        }

        public void RightStickScroll(bool up) {
            scrollableList.Scroll(up);
        }

        private void OnOverworldStart(StartsMover startsMover) {
            earthBottomTextDx = ui.GetOverworldBoundaryRect().GetDimensions().x / 25;
            scrollableList = new ScrollableListUI(listIndex);
            MissionTitleUI titleUI = new MissionTitleUI();
            MissionStatsUI missionStatsUI = new MissionStatsUI();
            SplitsTableUI splitsTable = new SplitsTableUI();
            ReplayLastMissionUI replayLastMissionUI = new ReplayLastMissionUI(startsMover);
            // The stats and replay panels appear in both lists, so the same objects receive
            // show/hide calls and import calls.
            uis = new List<OverworldUI>{titleUI, missionStatsUI, splitsTable, scrollableList, replayLastMissionUI};
            pbImportUIs = new List<ImportPbUI>{missionStatsUI, replayLastMissionUI};

            // If a last played run exists, the panels open for it immediately instead of waiting
            // for a hover.
            RunID lastRunId = overworld.LastPlayedRun();
            if (lastRunId != null) {
                ShowAll(lastRunId);
            }
        }

        private void OnOverworldPlanetChange(PlanetChangeEventData data) {
            HideAll();
        }

        private void OnMissionHover(RunID runId) {
            ShowAll(runId);
        }

        private void OnEarchObjectExit(EarchObject earchObject) {
            HideAll();
        }

        private void OnOverworldMissionConfirm(RunID runId) {
            HideAll();
        }

        private void OnOverworldCategoryChange(RunID runId) {
            ShowAll(runId);
        }

        private void ShowAll(RunID runId) {
            // While the earth movement timer runs, nothing is shown and the showing flag keeps its
            // previous value.
            if (earthMovementTimer.IsRunning()) { return; }
            showing = true;
            uis.ForEach(ui => ui.Show(runId));
        }

        private void HideAll() {
            // Clearing the flag makes AdvanceListIndex ignore input until the next successful
            // ShowAll.
            showing = false;
            uis.ForEach(ui => ui.Hide());
        }

        private void OnPbImportStart(RunID runId) {
            pbImportUIs.ForEach(ui => ui.StartPbImport(runId));
        }

        private void OnPbImportConfirm(RunID runId) {
            pbImportUIs.ForEach(ui => ui.ConfirmPbImport(runId));
        }

        private void OnPbImportCancel(RunID runId) {
            pbImportUIs.ForEach(ui => ui.CancelPbImport(runId));
        }

        private void OnPbImportValueChange(StringEventData data) {
            pbImportUIs.ForEach(ui => ui.PbImportValueChange(data));
        }
    }

}
