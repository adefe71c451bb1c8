/*
 * Provides one savestate slot in endless categories by copying a large block of simulation memory.
 * Savestates are allowed only from physics start to physics stop, and only in categories where
 * IsCategoryEndless is true. Update polls pad 0 every frame: R2 saves and L2 loads. Physics is
 * frozen through PModGameplay while the block is read or written. A saved state stores the
 * mission, game time and play area along with the bytes. The "State saved" label is created when
 * the HUD starts and is hidden two seconds after each save.
 */
using System;
using MyGame;
using InputStatus = MyGame.InputStatus;
using UnityEngine;
using UnityEngine.UI;

using PMod.Category;
using PMod.Gameplay;
using PMod.UI;

namespace PMod.Simulation {

    class SaveStateManager : SingletonMonoBehaviour<SaveStateManager> {

        const InputStatus.KeyMap LOAD_STATE_HOTKEY = InputStatus.KeyMap.L2;
        const InputStatus.KeyMap SAVE_STATE_HOTKEY = InputStatus.KeyMap.R2;

        SimulationMemory simulationMemory = SingletonMonoBehaviour<SimulationMemory>.Instance;
        InputController input = SingletonMonoBehaviour<InputController>.Instance;
        EventBus eventBus = SingletonMonoBehaviour<EventBus>.Instance;
        PModGameplay gameplay = SingletonMonoBehaviour<PModGameplay>.Instance;
        GlobalWork gWork = SingletonMonoBehaviour<GlobalWork>.Instance;
        UIHelper uiHelper = SingletonMonoBehaviour<UIHelper>.Instance;

        readonly CATEGORY_TAG[] categoriesAllowingSavestates = new CATEGORY_TAG[] {
            CATEGORY_TAG.ENDLESS,
            CATEGORY_TAG.ENDLESS_OTHER,
        };

        readonly TimeSpan SAVE_TEXT_ACTIVE_DURATION = TimeSpan.FromSeconds(2.0);

        // This saves the entire data segment, which is much easier than having to dereference the entire game tree,
        //   but possibly introduces bugs / undefined behavior that we haven't experienced and can't easily confirm or repro.
        readonly SimulationValue DATA_SEGMENT = new SimulationValue {
            offset = 0x0007A000,
            bytes = 0x00CDAE2F,
            label = "data segment"
        };

        /// <summary>
        /// This flag is set on physics start and cleared on physics stop.
        /// </summary>
        bool isSavestateAllowed = false;

        SaveState currentState = null;

        Text saveText;
        DateTime saveTextFirstActive;

        public SaveStateManager() {
            string className = this.GetType().ToString();

            eventBus.On(VOID_EVENT.GAME_PHYSICS_START, className, 0, OnPhysicsStart);
            eventBus.On(VOID_EVENT.GAME_PHYSICS_STOP, className, 0, OnPhysicsStop);
            eventBus.On(VOID_EVENT.GAME_HUD_START, className, 0, OnHudStart);
        }

        /// <summary>
        /// Nothing happens unless savestates are allowed and the player is not switching menus;
        /// when both buttons are down in the same frame, the save runs and the load is skipped.
        /// </summary>
        public void Update() {
            if (!CanMakeSaveState()) { return; }
            // The label is hidden once more than two seconds have passed since the last save; the
            // null check covers frames before the HUD has started.
            bool saveTextExpired = this.saveText != null && DateTime.Now - this.saveTextFirstActive > SAVE_TEXT_ACTIVE_DURATION;
            if (saveTextExpired) {
                this.saveText.gameObject.SetActive(false);
            }

            bool savePressed = input.Pad(0).IsDown(SAVE_STATE_HOTKEY);
            if (savePressed) {
                SaveCurrentState();
            } else {
                bool loadPressed = input.Pad(0).IsDown(LOAD_STATE_HOTKEY);
                if (loadPressed) {
                    LoadState();
                }
            }
        }

        /// <summary>
        /// Menu input is treated as free only when the player's u8SwChange equals Define.OFF.
        /// </summary>
        bool CanMakeSaveState() {
            bool canMakeMenuInput = gWork.player[0].u8SwChange == Define.OFF;
            return this.isSavestateAllowed && canMakeMenuInput;
        }

        void OnPhysicsStart() {
            var category = gameplay.ActiveCategoryTag();
            this.isSavestateAllowed = CategoryHelper.IsCategoryEndless(category);
        }

        void OnHudStart() {
            this.saveText = uiHelper.CreateHUDText();
            this.saveText.transform.position = uiHelper.GetHUDPosition(0.52f, 1);
            this.saveText.text = "State saved";
            this.saveText.alignment = TextAnchor.MiddleCenter;
            this.saveText.fontSize = 32;
            this.saveText.gameObject.SetActive(false);
        }

        void OnPhysicsStop() {
            this.isSavestateAllowed = false;
            // No need to disable saveText since it is destroyed between physics runs
            this.saveText = null;
        }

        /// <summary>
        /// Each save replaces the previous state, so only one slot exists.
        /// </summary>
        void SaveCurrentState() {
            gameplay.SetPhysicsFreeze(true);
            this.currentState = new SaveState {
                mission = gameplay.ActiveMission(),
                dataSegment = ReadDataSegment(),
                igtFrames = gameplay.CurrentGameTime().igtFrames,
                area = gWork.playArea
            };
            gameplay.SetPhysicsFreeze(false);

            this.saveText.gameObject.SetActive(true);
            this.saveTextFirstActive = DateTime.Now;
        }

        /// <summary>
        /// Nothing is loaded until a state has been saved, and nothing is loaded when that state
        /// belongs to a different mission.
        /// </summary>
        void LoadState() {
            if (this.currentState == null) { return; }

            // Currently hardcoding savestates to only load while playing their own mission for sanity
            bool isSameMission = gameplay.ActiveMission() == this.currentState.mission;
            if (!isSameMission) { return; }
            
            // Freezing physics while potentially changing the data segment prevents bad behavior
            gameplay.SetPhysicsFreeze(true);
            // Game time is restored first, then the memory block, then the play area, all while
            // physics is frozen.
            gameplay.SetGameTime(this.currentState.igtFrames);
            WriteDataSegment(this.currentState.dataSegment);
            gWork.playArea = this.currentState.area;
            gameplay.SetPhysicsFreeze(false);
        }

        byte[] ReadDataSegment() {
            return simulationMemory.Read(DATA_SEGMENT);
        }

        /// <summary>
        /// A null buffer is skipped, so no write is attempted.
        /// </summary>
        void WriteDataSegment(byte[] data) {
            if (data != null) {
                simulationMemory.Write(DATA_SEGMENT, data);
            }
        }
    }

}
