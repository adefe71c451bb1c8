/*
 * Takes over the overworld title text to show the sum-of-ILs string for the active run. The text
 * is rewritten on overworld start, on category change and on confirmed personal-best import. On a
 * planet change it is rewritten for the earth and cleared for any other star kind.
 */
using UnityEngine;
using UnityEngine.UI;

using PMod.Gameplay;
using PMod.UI;
using PMod.Score;
using PMod.Save;
using PMod.Stats;

namespace PMod.Overworld.UI {
    class SumOfIlsDisplay : SingletonMonoBehaviour<SumOfIlsDisplay> {
        private EventBus eventBus = SingletonMonoBehaviour<EventBus>.Instance;
        private PModOverworld overworld = SingletonMonoBehaviour<PModOverworld>.Instance;
        private ILStatsManager ilStatsManager = SingletonMonoBehaviour<ILStatsManager>.Instance;

        private StartsMover startsMover;

        private Text sumOfIlsText;

        public SumOfIlsDisplay() {
            string subscriber = GetType().ToString();
            eventBus.On(STARTS_MOVER_EVENT.OVERWORLD_START,           subscriber, 0, OnOverworldStart);
            eventBus.On(RUN_ID_EVENT.OVERWORLD_CATEGORY_CHANGE,       subscriber, 0, WriteSumOfILsUI);
            eventBus.On(PLANET_CHANGE_EVENT.OVERWORLD_PLANET_CHANGE,  subscriber, 0, OnOverworldPlanetChange);

            eventBus.On(RUN_ID_EVENT.OVERWORLD_PB_IMPORT_CONFIRM,     subscriber, 0, WriteSumOfILsUI);
        }

        private void OnOverworldStart(StartsMover startsMover) {
            this.startsMover = startsMover;
            sumOfIlsText = startsMover._uiCommon._text_title;
            WriteSumOfILsUI(overworld.ActiveRunID());
        }

        private void OnOverworldPlanetChange(PlanetChangeEventData data) {
            if (data.starKind == StartsMover.STAR_KIND.EARCH) {
                WriteSumOfILsUI(overworld.ActiveRunID());
            } else {
                sumOfIlsText.text = "";
            }
        }

        /// <summary>
        /// Skips events that arrive before OnOverworldStart has set the text. A null sum is written
        /// as an empty string.
        /// </summary>
        private void WriteSumOfILsUI(RunID runId) {
            if (sumOfIlsText == null) { return; }
            sumOfIlsText.text = ilStatsManager.SumOfILsString(runId) ?? "";
        }
    }
}
