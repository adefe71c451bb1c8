/*
 * Runs a keyboard-driven entry mode for typing a personal-best score for the active run, reusing
 * the game's moon-mode and dialog-mode prompt labels as its on-screen cue. UpdatePbImport is
 * polled with the controller. The start key opens the mode while the prompt is visible. After
 * that, the cancel key leaves it, the confirm key parses the typed text and hands a valid score to
 * ILStatsManager, and on any other frame digit and symbol keys are collected. Bus subscriptions
 * made in the constructor wire the labels: overworld start finds and repurposes them, mission
 * hover shows the prompt, leaving an earth object hides it, and a planet change cancels an import
 * in progress. Start, each value change, confirm and cancel are emitted on the bus for other UI to
 * follow.
 */
using System.Collections.Generic;
using System.Linq;
using PMod.Debug;
using PMod.Score;
using PMod.Stats;
using UnityEngine;
using UnityEngine.UI;

namespace PMod.Overworld
{
    class ImportPbManager : SingletonMonoBehaviour<ImportPbManager>
    {
        private EventBus eventBus = SingletonMonoBehaviour<EventBus>.Instance;
        private PModOverworld overworld = SingletonMonoBehaviour<PModOverworld>.Instance;
        private ILStatsManager ilStatsManager = SingletonMonoBehaviour<ILStatsManager>.Instance;

        private const string START_IMPORT_STRINGID = "PMOD_043";
        private const string CANCEL_IMPORT_STRINGID = "PMOD_046";
        private const MyGame.InputStatus.KeyMap START_IMPORT_KEY = MyGame.InputStatus.KeyMap.Back;
        private const MyGame.InputStatus.KeyMap CANCEL_IMPORT_KEY = MyGame.InputStatus.KeyMap.Back;
        private const MyGame.InputStatus.KeyMap CONFIRM_IMPORT_KEY = MyGame.InputStatus.KeyMap.X;

        /// <summary>
        /// Maps each accepted keyboard key to the text it appends. Backspace maps to an empty
        /// string, so if it reaches the append branch it adds nothing.
        /// </summary>
        private static Dictionary<KeyCode, string> listenableKeyStrings = new Dictionary<KeyCode, string>
        {
            { KeyCode.Alpha0, "0" },
            { KeyCode.Alpha1, "1" },
            { KeyCode.Alpha2, "2" },
            { KeyCode.Alpha3, "3" },
            { KeyCode.Alpha4, "4" },
            { KeyCode.Alpha5, "5" },
            { KeyCode.Alpha6, "6" },
            { KeyCode.Alpha7, "7" },
            { KeyCode.Alpha8, "8" },
            { KeyCode.Alpha9, "9" },
            { KeyCode.C, "c" },
            { KeyCode.M, "m" },
            { KeyCode.Semicolon, ":" },
            { KeyCode.Period, "." },
            { KeyCode.Backspace, "" },
        };
        /// <summary>
        /// Fixed list of the dictionary keys, scanned every input frame by HandlePbImportInput.
        /// </summary>
        private static List<KeyCode> listenableKeyCodes = listenableKeyStrings.Keys.ToList();

        /// <summary>
        /// Public so PModOverworld.IsImportingPb can read it; set by StartPbImport and cleared by
        /// ConfirmPbImport and CancelPbImport.
        /// </summary>
        public bool importingPb = false;
        private GameObject importUiText;
        private GameObject importUiButton;
        private GameObject dialogImportUiText;
        private GameObject dialogImportUiButton;
        /// <summary>
        /// The raw typed text, reset to empty at each start and edited one key at a time.
        /// </summary>
        public string importedValue;

        public ImportPbManager()
        {
            var listenerId = GetType().ToString();
            eventBus.On(STARTS_MOVER_EVENT.OVERWORLD_START, listenerId, 0, OnOverworldStart);
            eventBus.On(PLANET_CHANGE_EVENT.OVERWORLD_PLANET_CHANGE, listenerId, 0, OnPlanetChange);
            eventBus.On(RUN_ID_EVENT.OVERWORLD_MISSION_HOVER, listenerId, 0, OnMissionHover);
            eventBus.On(EARCH_OBJECT_EVENT.OVERWORLD_EARCH_OBJ_EXIT, listenerId, 0, OnEarchObjectExit);
        }

        public bool UpdatePbImport(MyGame.InputController input)
        {
            var runId = overworld.ActiveRunID();
            var pad = input.Pad(0);
            if (pad.IsDown(START_IMPORT_KEY) && CanStartPbImport()) // start pb import
            {
                StartPbImport(runId);
            } else if (importingPb)
            {
                if (pad.IsDown(CANCEL_IMPORT_KEY)) // cancel pb import
                {
                    PModAudio.PlaySFX(SOUND.COMMON_ACK_NEGATIVE);
                    CancelPbImport(runId);
                }
                else if (pad.IsDown(CONFIRM_IMPORT_KEY)) // confirm pb import
                {
                    var score = AbstractScore.ParseImport(runId.GetScoreTag(), importedValue);
                    // Empty text never confirms, even if ParseImport accepted it. An invalid value
                    // plays the brake sound and leaves the mode open for more typing.
                    bool valid = importedValue.Length > 0 && score != null;
                    if (valid)
                    {
                        PModAudio.PlaySFX(SOUND.COMMON_ACK_NEUTRAL);
                        ConfirmPbImport(runId, score);
                    }
                    else
                    {
                        PModAudio.PlaySFX(SOUND.GAME_BRAKE);
                    }
                } else
                {
                    HandlePbImportInput(runId);
                }
                return true;
            }

            return importingPb;
        }

        private bool CanStartPbImport()
        {
            // The moon-mode label is active only between a mission hover (ShowUi) and leaving the
            // earth object (HideUi), so an import can begin only while a mission is hovered.
            return importUiText.activeSelf && !importingPb;
        }

        private void StartPbImport(RunID runId)
        {
            importingPb = true;
            importedValue = "";
            PModAudio.PlaySFX(SOUND.COMMON_ACK_NEUTRAL);
            SetImportUiTextValue(PModStrings.GetLocalString(CANCEL_IMPORT_STRINGID));
            eventBus.Emit(RUN_ID_EVENT.OVERWORLD_PB_IMPORT_START, runId);
        }

        private void HandlePbImportInput(RunID runId)
        {
            var valueChanged = false;
            // Reads the raw keyboard through Input.GetKeyDown rather than the pad, so several keys
            // pressed in the same frame are all applied. For example, typing 1, :, 2 gives "1:2",
            // and a following Backspace gives "1:".
            listenableKeyCodes.ForEach(keyCode => {
                if (Input.GetKeyDown(keyCode))
                {
                    // Backspace on empty text falls to the else branch and appends "". The value
                    // stays empty, but valueChanged is still set and an event is still emitted.
                    if (keyCode == KeyCode.Backspace && importedValue.Length >= 1)
                    {
                        importedValue = importedValue.Substring(0, importedValue.Length - 1);
                    }
                    else
                    {
                        importedValue += listenableKeyStrings[keyCode];
                    }
                    valueChanged = true;
                }
            });
            if (valueChanged) {
                // Listeners get the current text plus whether it parses for this run's score tag,
                // so they can flag it live before confirm.
                var eventData = new StringEventData
                {
                    value = importedValue,
                    valid = AbstractScore.ParseImport(runId.GetScoreTag(), importedValue) != null,
                };
                eventBus.Emit(STRING_EVENT.OVERWORLD_PB_IMPORT_VALUE_CHANGE, eventData);
            }
        }

        /// <summary>
        /// Leaves import mode and restores the start prompt before recording the score and
        /// announcing the confirm.
        /// </summary>
        private void ConfirmPbImport(RunID runId, AbstractScore score)
        {
            importingPb = false;
            SetImportUiTextValue(PModStrings.GetLocalString(START_IMPORT_STRINGID));
            ilStatsManager.RecordImportedRun(runId, score);
            eventBus.Emit(RUN_ID_EVENT.OVERWORLD_PB_IMPORT_CONFIRM, runId);
        }

        private void CancelPbImport(RunID runId)
        {
            importingPb = false;
            SetImportUiTextValue(PModStrings.GetLocalString(START_IMPORT_STRINGID));
            eventBus.Emit(RUN_ID_EVENT.OVERWORLD_PB_IMPORT_CANCEL, runId);
        }

        /// <summary>
        /// A planet change ends an open import as a cancel, using whatever run is active at that
        /// moment.
        /// </summary>
        private void OnPlanetChange(PlanetChangeEventData data)
        {
            if (importingPb)
            {
                CancelPbImport(overworld.ActiveRunID());
            }
        }

        private void OnMissionHover(RunID runId)
        {
            ShowUi();
        }

        private void OnEarchObjectExit(EarchObject earchObject)
        {
            HideUi();
        }

        /// <summary>
        /// Labels are found by hierarchy path under the title text's parent. They must be assigned
        /// before SetImportUiTextValue, which writes to both. Only the moon-mode pair is later
        /// toggled by ShowUi/HideUi.
        /// </summary>
        private void OnOverworldStart(StartsMover startsMover)
        {
            var parent = startsMover._uiCommon._text_title.transform.parent;
            importUiText = parent.Find("go_earchUI/GO_moonMode/Text_sentaku").gameObject;
            importUiButton = parent.Find("go_earchUI/GO_moonMode/Text_sentaku/Image_leftStick").gameObject;
            HijackLeftStickUi(importUiText, importUiButton);
            dialogImportUiText = parent.Find("go_earchUI/GO_dialogMode/Text_sentaku").gameObject;
            dialogImportUiButton = parent.Find("go_earchUI/GO_dialogMode/Text_sentaku/Image_leftStick").gameObject;
            HijackLeftStickUi(dialogImportUiText, dialogImportUiButton);
            SetImportUiTextValue(PModStrings.GetLocalString(START_IMPORT_STRINGID));
            DisableWasdImages(parent);
            HideUi();
        }

        private void ShowUi()
        {
            importUiText.SetActive(true);
            importUiButton.SetActive(true);
        }

        private void HideUi()
        {
            importUiText.SetActive(false);
            importUiButton.SetActive(false);
        }

        /// <summary>
        /// Turns off the label's localizer so it does not replace the prompt text, and makes the
        /// key icon show the start key in every visibility mode.
        /// </summary>
        private void HijackLeftStickUi(GameObject text, GameObject image)
        {
            text.GetComponent<UITextLocalizer>().SetEnabled(false);
            text.GetComponent<Text>().lineSpacing = 0.5f;
            var keyImage = image.GetComponent<KeyImageCheck>();
            keyImage.iconKeyType = START_IMPORT_KEY;
            keyImage.visibleType = KeyImageCheck.eVisibleType.All;
        }

        /// <summary>
        /// Both labels always carry the same prompt, switching between the start string and the
        /// cancel string.
        /// </summary>
        private void SetImportUiTextValue(string value)
        {
            DebugUtil.ExceptionLog(() => {
                importUiText.GetComponent<Text>().text = value;
                dialogImportUiText.GetComponent<Text>().text = value;
            });
        }

        /// <summary>
        /// Hides the four direction icons, named Image_icon_up/down/left/right, in both moon and
        /// dialog modes.
        /// </summary>
        private void DisableWasdImages(Transform canvas)
        {
            var dirs = new List<string> { "up", "down", "left", "right" };
            dirs.ForEach(dir => {
                canvas.Find($"go_earchUI/GO_moonMode/Text_sentaku/Image_icon_{dir}").gameObject.SetActive(false);
                canvas.Find($"go_earchUI/GO_dialogMode/Text_sentaku/Image_icon_{dir}").gameObject.SetActive(false);
            });
        }
    }
}
