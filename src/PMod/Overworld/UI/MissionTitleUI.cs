/*
 * A single top-left overworld text that shows a run's localized name when shown and is disabled
 * when hidden.
 */
using PMod.Debug;
using PMod.Score;
using PMod.Splits;
using PMod.Stats;
using PMod.UI;
using UnityEngine;
using UnityEngine.UI;

namespace PMod.Overworld.UI
{
    class MissionTitleUI : OverworldUI
    {
        private UIHelper ui = SingletonMonoBehaviour<UIHelper>.Instance;

        private Text titleText;
        public MissionTitleUI()
        {
            InitText();
        }

        private void InitText()
        {
            titleText = ui.CreateOverworldText();
            titleText.alignment = TextAnchor.MiddleLeft;
            titleText.transform.position = ui.GetOverworldPosition(0f, 1f);
        }

        public void Show(RunID runId)
        {
            titleText.text = PModStrings.GetLocalRunIDName(runId);
            titleText.enabled = true;
        }
        public void Hide()
        {
            titleText.enabled = false;
        }
    }
}
