/*
 * Takes over the game's moon-mode label, moved sideways by earthBottomTextDx, to show the name of
 * GlobalWork.playMission. It shows a confirm-import prompt while a PB import is open. Hide and
 * value changes leave the text as it is.
 */
using PMod.Overworld.UI;
using UnityEngine;
using UnityEngine.UI;

namespace PMod.Overworld.UI
{
    class ReplayLastMissionUI : OverworldUI, ImportPbUI
    {
        private const string CONFIRM_IMPORT_STRINGID = "PMOD_044";

        private PModOverworld overworld = SingletonMonoBehaviour<PModOverworld>.Instance;
        private GlobalWork gWork = SingletonMonoBehaviour<GlobalWork>.Instance;

        private Text textComponent;

        public ReplayLastMissionUI(StartsMover startsMover)
        {
            OnOverworldStart(startsMover);
        }

        public void CancelPbImport(RunID runId)
        {
            ShowLastPlayedMission();
        }

        public void ConfirmPbImport(RunID runId)
        {
            ShowLastPlayedMission();
        }

        public void PbImportValueChange(StringEventData value)
        {
        }

        public void StartPbImport(RunID runId)
        {
            ShowConfirmPbImport();
        }

        private void OnOverworldStart(StartsMover startsMover)
        {
            var dX = OverworldUIManager.earthBottomTextDx;
            var parent = startsMover._uiCommon._text_title.transform.parent;
            var moonText = parent.Find("go_earchUI/GO_moonMode/Text_moon");
            // The localizer is turned off so it does not overwrite the text. Translate shifts the
            // label by dX each time this runs, and the constructor runs it once.
            moonText.GetComponent<UITextLocalizer>().SetEnabled(false);
            moonText.Translate(dX, 0, 0);
            textComponent = moonText.GetComponent<Text>();
            ShowLastPlayedMission();
        }

        private void ShowLastPlayedMission()
        {
            // Reads GlobalWork.playMission directly, not PModOverworld.LastPlayedMission.
            textComponent.text = PModStrings.GetLocalMissionName(gWork.playMission);
        }

        private void ShowConfirmPbImport()
        {
            textComponent.text = PModStrings.GetLocalString(CONFIRM_IMPORT_STRINGID);
        }


        public void Show(RunID runId)
        {
            ShowLastPlayedMission();
        }

        public void Hide()
        {
        }
    }
}
