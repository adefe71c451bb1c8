/*
 * Shows a 5-by-2 stats table for a run near the top-left of the overworld, filled from
 * ILStatsManager.MissionStatsTable. During a PB import it patches single cells with
 * ILStatsManager.PbImportTableUpdates as the typed value changes. Cancel and confirm refill the
 * whole table from stored stats.
 */
using PMod.Debug;
using PMod.Stats;
using PMod.UI;
using UnityEngine;
using UnityEngine.UI;

namespace PMod.Overworld.UI
{
    class MissionStatsUI : OverworldUI, ImportPbUI
    {
        private EventBus eventBus = SingletonMonoBehaviour<EventBus>.Instance;
        private UIHelper ui = SingletonMonoBehaviour<UIHelper>.Instance;
        private ILStatsManager ilStatsManager = SingletonMonoBehaviour<ILStatsManager>.Instance;

        private TextTable statsTable;

        public MissionStatsUI()
        {
            Init();
        }

        private void Init()
        {
            // Rows are 1/30 of the overworld height and columns 1/6 of its width. For example, a
            // 1080-high area gives 36-unit rows.
            var overworldSize = ui.GetOverworldBoundaryRect().GetDimensions();
            var nRows = 5;
            var nCols = 2;
            var origin = ui.GetOverworldPosition(0f, 0.93f);
            var rowHeight = overworldSize.y / 30;
            var colWidth = overworldSize.x / 6;
            var text = ui.CreateOverworldText();
            text.fontSize = 24;
            text.alignment = TextAnchor.MiddleLeft;
            statsTable = new TextTable(origin, text, nRows, nCols, rowHeight, colWidth);
        }
        public void Show(RunID runId)
        {
            statsTable.SetEntryValues(ilStatsManager.MissionStatsTable(runId));
            statsTable.SetVisibility(true);
        }
        public void Hide()
        {
            statsTable.SetVisibility(false);
        }


        public void StartPbImport(RunID runId)
        {
            // The start of an import goes through the same cell-update path as typing, with an
            // empty, invalid value.
            var data = new StringEventData
            {
                valid = false,
                value = "",
            };
            var updates = ilStatsManager.PbImportTableUpdates(data);
            foreach(var kvp in updates)
            {
                statsTable.SetEntryValue(kvp.Key, kvp.Value);
            }
        }

        public void PbImportValueChange(StringEventData data)
        {
            var updates = ilStatsManager.PbImportTableUpdates(data);
            foreach (var kvp in updates)
            {
                statsTable.SetEntryValue(kvp.Key, kvp.Value);
            }
        }

        public void CancelPbImport(RunID runId)
        {
            statsTable.SetEntryValues(ilStatsManager.MissionStatsTable(runId));
        }

        public void ConfirmPbImport(RunID runId)
        {
            statsTable.SetEntryValues(ilStatsManager.MissionStatsTable(runId));
        }
    }
}
