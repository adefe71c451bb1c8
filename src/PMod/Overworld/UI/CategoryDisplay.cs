/*
 * Repurposes two existing overworld menu labels, one in the moon mode and one in the dialog mode,
 * to show the name of the active category. OnOverworldStart finds the labels and their button
 * icons once, switches the icons to the Y key, and disables the labels' localizers. After that,
 * hover and category-change events rewrite both labels. Personal-best import start hides the
 * collected objects, and confirm or cancel shows them again.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using PMod.Gameplay;
using PMod.UI;
using PMod.Score;
using PMod.Save;
using PMod.Stats;

namespace PMod.Overworld.UI {
    public class CategoryDisplay : SingletonMonoBehaviour<CategoryDisplay> {
        private EventBus eventBus = SingletonMonoBehaviour<EventBus>.Instance;
        private PModOverworld overworld = SingletonMonoBehaviour<PModOverworld>.Instance;

        private Text categoryText;
        private Text dialogCategoryText;
        private List<GameObject> shownObjects;

        public CategoryDisplay() {
            string subscriber = GetType().ToString();
            eventBus.On(STARTS_MOVER_EVENT.OVERWORLD_START,           subscriber, 0, OnOverworldStart);
            eventBus.On(RUN_ID_EVENT.OVERWORLD_MISSION_HOVER,         subscriber, 0, SyncCategoryUIText);
            eventBus.On(RUN_ID_EVENT.OVERWORLD_CATEGORY_CHANGE,       subscriber, 0, SyncCategoryUIText);

            eventBus.On(RUN_ID_EVENT.OVERWORLD_PB_IMPORT_START,       subscriber, 0, OnPbImportStart);
            eventBus.On(RUN_ID_EVENT.OVERWORLD_PB_IMPORT_CONFIRM,     subscriber, 0, OnPbImportConfirm);
            eventBus.On(RUN_ID_EVENT.OVERWORLD_PB_IMPORT_CANCEL,      subscriber, 0, OnPbImportCancel);
            eventBus.On(STRING_EVENT.OVERWORLD_PB_IMPORT_VALUE_CHANGE, subscriber, 0, OnPbImportValueChange);
        }

        private void OnOverworldStart(StartsMover startsMover) {
            shownObjects = new List<GameObject>();
            // The menu root is the parent of the title text's transform. The child paths below are
            // resolved from it.
            Transform menu = startsMover._uiCommon._text_title.transform.parent;

            Transform aButton = menu.Find("go_earchUI/GO_moonMode/Text_kettei/Image_aButton");
            shownObjects.Add(aButton.gameObject);
            aButton.GetComponent<KeyImageCheck>().iconKeyType = MyGame.InputStatus.KeyMap.Y;

            Transform categoryTextTransform = menu.Find("go_earchUI/GO_moonMode/Text_kettei");
            shownObjects.Add(categoryTextTransform.gameObject);
            // With the localizer disabled, the category name written by SyncCategoryUIText is not
            // replaced by localized text.
            categoryTextTransform.GetComponent<UITextLocalizer>().SetEnabled(false);
            categoryText = categoryTextTransform.GetComponent<Text>();

            aButton = menu.Find("go_earchUI/GO_dialogMode/Text_kettei/Image_aButton");
            shownObjects.Add(aButton.gameObject);
            aButton.GetComponent<KeyImageCheck>().iconKeyType = MyGame.InputStatus.KeyMap.Y;

            categoryTextTransform = menu.Find("go_earchUI/GO_dialogMode/Text_kettei");
            shownObjects.Add(categoryTextTransform.gameObject);
            categoryTextTransform.GetComponent<UITextLocalizer>().SetEnabled(false);
            dialogCategoryText = categoryTextTransform.GetComponent<Text>();

            // Writes the current category immediately instead of waiting for the first hover or
            // category change.
            SyncCategoryUIText(overworld.ActiveRunID());
        }

        private void SyncCategoryUIText(RunID runId) {
            string categoryName = PModStrings.GetLocalCategoryName(runId);
            // The null checks cover hover or category events that arrive before OnOverworldStart
            // has found the labels.
            if (categoryText != null) {
                categoryText.text = categoryName;
            }
            if (dialogCategoryText != null) {
                dialogCategoryText.text = categoryName;
            }
        }

        private void Hide() {
            // The null-conditional makes Hide and Show do nothing if an import event arrives
            // before OnOverworldStart has built the list.
            shownObjects?.ForEach(obj => obj.SetActive(false));
        }

        private void Show() {
            shownObjects?.ForEach(obj => obj.SetActive(true));
        }

        private void OnPbImportStart(RunID runId) {
            Hide();
        }

        private void OnPbImportConfirm(RunID runId) {
            Show();
        }

        private void OnPbImportCancel(RunID runId) {
            Show();
        }

        private void OnPbImportValueChange(StringEventData data) {
        }
    }
}
