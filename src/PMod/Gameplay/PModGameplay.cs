/*
 * Acts as the single place the rest of the mod asks about the current run and mod options, and
 * routes the physics lifecycle to its helper managers. The host calls StartPhysics once per run,
 * TickPhysics after each physics step and StopPhysics at the end. Each of these calls the managers
 * in a fixed order and then emits the matching event on the event bus so other subscribers run
 * afterwards. Most query methods read straight from the game's GlobalWork singleton, the active
 * category or the save file's mod options. The RunState built in StartPhysics is shared with
 * ScoreManager and the timer text.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

using PMod.Category;
using PMod.Overworld;
using PMod.Simulation;
using PMod.Stats;
using PMod.Save;
using PMod.Score;
using PMod.UI;

namespace PMod.Gameplay {
    public class PModGameplay : SingletonMonoBehaviour<PModGameplay> {
        // "Enum" for the version of PMod being run
        public enum VERSION {
            v0_1,
            v0_2_0,
            v0_2_1,
            v0_3_0,
            v0_4_0,
        }

        public const VERSION version = VERSION.v0_4_0;

        /// <summary>
        /// These singleton references are read once, when this object is created, and are not
        /// refreshed afterwards.
        /// </summary>
        GlobalManager gMan = SingletonMonoBehaviour<GlobalManager>.Instance;
        GlobalWork gWork = SingletonMonoBehaviour<GlobalWork>.Instance;
        EventBus eventBus = SingletonMonoBehaviour<EventBus>.Instance;
        Save.XmlSaveFile saveFile = SingletonMonoBehaviour<PMod.Save.XmlSaveFile>.Instance;
        PModOverworld overworld = SingletonMonoBehaviour<PModOverworld>.Instance;
        ILStatsManager ilStatsManager = SingletonMonoBehaviour<ILStatsManager>.Instance;
        ObjectCountsSave objectCountsSave = SingletonMonoBehaviour<ObjectCountsSave>.Instance;

        /// <summary>
        /// These helpers are created here and advanced only through StartPhysics and TickPhysics;
        /// ScoreManager's scores are exposed through the CurrentXxxScore getters.
        /// </summary>
        PhysicsManager physicsManager = new PhysicsManager();
        GameTimeManager gameTimeManager = new GameTimeManager();
        ScoreManager scoreManager = new ScoreManager();
        King1stMsgManager king1stMsgManager = new King1stMsgManager();

        /// <summary>
        /// isPaused is changed only by PauseGame and UnpauseGame; arePhysicsFrozen is changed only
        /// by SetPhysicsFreeze, which SaveStateManager sets to true around its memory copies and
        /// back to false afterwards.
        /// </summary>
        public bool isPaused = false;
        public bool arePhysicsFrozen = false;

        /// <summary>
        /// Stays null until the first StartPhysics, so CurrentRunState, TimerText and
        /// ScoreManager's tick must not run before a run has started.
        /// </summary>
        RunState runState = null;

        /// <summary>
        /// The managers are reset before the new RunState is built and before the start event is
        /// emitted, so event handlers such as SimulationMemory's base-address lookup run against
        /// fresh per-run state.
        /// </summary>
        public void StartPhysics() {
            physicsManager.OnPhysicsStart();
            gameTimeManager.OnPhysicsStart();
            scoreManager.OnPhysicsStart();
            king1stMsgManager.OnPhysicsStart();
            runState = new RunState(overworld.ActiveCategoryTag());
            eventBus.Emit(VOID_EVENT.GAME_PHYSICS_START);
        }

        /// <summary>
        /// ScoreManager ticks before RunState, so it reads the completed flag from the previous
        /// tick: scores are first captured on the tick after the run is first seen as completed.
        /// </summary>
        public void TickPhysics() {
            physicsManager.AfterPhysicsTick();
            gameTimeManager.AfterPhysicsTick();
            scoreManager.AfterPhysicsTick();
            runState.AfterPhysicsTick();
            eventBus.Emit(VOID_EVENT.GAME_PHYSICS_TICK);
        }

        /// <summary>
        /// The collected-object counts are handed to ObjectCountsSave before the stop event is
        /// emitted.
        /// </summary>
        public void StopPhysics() {
            objectCountsSave.AddCounts(AttachedObjectsByType());
            eventBus.Emit(VOID_EVENT.GAME_PHYSICS_STOP);
        }

        /// <summary>
        /// The flag is set before the event is emitted, so handlers already see isPaused as true;
        /// the player object is told last.
        /// </summary>
        public void PauseGame(PauseMenu pauseMenu) {
            isPaused = true;
            eventBus.Emit(PAUSE_MENU_EVENT.GAME_PAUSED, pauseMenu);
            gWork.player[0].OnPause();
        }

        public void UnpauseGame() {
            isPaused = false;
            eventBus.Emit(VOID_EVENT.GAME_UNPAUSED);
            gWork.player[0].OnUnpause();
        }

        // Gets the current mission as a GameInfo mission enum
        public DefineEnum.GAMEINFO_MIS ActiveMission() { return gWork.playMission; }

        public DefineEnum.GI_GAMETYPE ActiveMissionGameType() { return gWork.u8GameType; }

        /// <summary>
        /// A game type returned by the category takes priority; when the category returns null, the
        /// mission's own game type is used.
        /// </summary>
        public DefineEnum.GI_GAMETYPE ActiveCategoryGameType() {
            DefineEnum.GI_GAMETYPE? categoryGameType = ActiveCategory().GetGameType();
            return categoryGameType ?? ActiveMissionGameType();
        }

        public CATEGORY_TAG ActiveCategoryTag() { return overworld.ActiveCategoryTag(); }
        public AbstractCategory ActiveCategory() { return CategoryHelper.GetCategoryInstance(ActiveCategoryTag()); }

        public RunID ActiveRunID() { return overworld.ActiveRunID(); }

        public float CurrentDiameterCm() { return gWork.katamariDiameter[0]; }
        public float CurrentClearDiameterCm() { return gWork.f32ClearDiameter; }

        public Vector3 CurrentObservedVelocity() { return physicsManager.lastVelocity; }

        public RunState CurrentRunState() { return runState; }
        public GameTime CurrentGameTime() { return gameTimeManager.CurrentGameTime(); }

        public TimeScore CurrentTimeScore() { return scoreManager.time; }
        public SizeScore CurrentSizeScore() { return scoreManager.size; }
        public CountScore CurrentMaxObjectsScore() { return scoreManager.maxObjCount; }
        public CountScore CurrentMinObjectsScore() { return scoreManager.minObjCount; }
        public CountScore CurrentMaxTypesScore() { return scoreManager.maxObjTypes; }
        public CountScore CurrentMinTypesScore() { return scoreManager.minObjTypes; }

        public void SetGameTime(int igtFrames) { gameTimeManager.SetGameTime(igtFrames); }

        public bool UseEndlessTimer() { return CategoryHelper.IsCategoryEndless(ActiveCategoryTag()); }

        public AbstractScore ActiveCategoryScore() { return ActiveCategory().GetScore(); }

        public AbstractScore OverwrittenPBScore() { return ilStatsManager.GetOverwrittenPbScore(); }

        /// <summary>
        /// Uses the entry for player 0 of the collected-props table, which maps object type index
        /// to attached count; gives null when the table itself is null.
        /// </summary>
        public Dictionary<int, int> AttachedObjectsByType() { return gWork.dicCollectedProps?[0]; }

        // Returns the node IDs for attached objects in the order in which the Katamari attached them
        public List<int> AttachedObjectOrder() { return ControlProps.CollectedControlIndexOrder(); }

        /// <summary>
        /// Sums the counts of every type except key 0; for example {0: 3, 12: 2, 40: 1} gives 3.
        /// </summary>
        public int AttachedObjectCount() {
            var attachedObjectsByType = AttachedObjectsByType();
            if (attachedObjectsByType == null) {
                return 0;
            } else {
                int count = 0;
                foreach(var objectTypeAndCount in attachedObjectsByType)
                {
                    // Entries under key 0 are left out of the total.
                    bool isThemeObject = objectTypeAndCount.Key != 0;
                    if (isThemeObject) {
                        count += objectTypeAndCount.Value;
                    }
                }
                return count;
            }
        }
        /// <summary>
        /// Counts keys whose count is positive, and unlike AttachedObjectCount this includes key 0:
        /// {0: 3, 12: 2, 40: 0} gives 2.
        /// </summary>
        public int AttachedObjectTypeCount() {
            var attachedObjectsByType = AttachedObjectsByType();
            if (attachedObjectsByType == null) {
                return 0;
            } else {
                int objectTypeCount = 0;
                foreach(var objectTypeAndCount in attachedObjectsByType)
                {
                    bool hasCount = objectTypeAndCount.Value > 0;
                    if (hasCount) {
                        objectTypeCount++;
                    }
                }
                return objectTypeCount;
            }
        }
        /// <summary>
        /// Gives null rather than an empty list when there is no table; keys with a positive count
        /// are returned in the dictionary's enumeration order.
        /// </summary>
        public List<int> AttachedObjectTypes() {
            var attachedObjectsByType = AttachedObjectsByType();
            if (attachedObjectsByType == null) {
                return null;
            } else {
                var objectTypes = new List<int>();
                foreach(var objectTypeAndCount in attachedObjectsByType)
                {
                    bool hasCount = objectTypeAndCount.Value > 0;
                    if (hasCount) {
                        objectTypes.Add(objectTypeAndCount.Key);
                    }
                }
                return objectTypes;
            }
        }
        /// <summary>
        /// Returns false when the table is missing, when the type is absent, or when its count is
        /// zero.
        /// </summary>
        public bool HasObjectTypeAttached(int u16MonoNameIdx) {
            var attachedObjectsByType = gWork.dicCollectedProps?[0];
            return attachedObjectsByType != null && attachedObjectsByType.ContainsKey(u16MonoNameIdx) && attachedObjectsByType[u16MonoNameIdx] > 0;
        }
        public int AttachedThemeObjectCount() { return gWork.u16CatchCountB; }
        /// <summary>
        /// Missions that have no entry in themeObjectGoals get a goal of 0.
        /// </summary>
        public int ThemeObjectGoal() {
            Dictionary<DefineEnum.GAMEINFO_MIS, int> themeGoals = PModConstants.themeObjectGoals;
            DefineEnum.GAMEINFO_MIS mission = ActiveMission();
            return themeGoals.ContainsKey(mission) ? themeGoals[mission] : 0;
        }
        public bool AttachedClearObject() { return gWork.isGetClearMono; }
        public bool StartedBoost() { return gWork.player[0].oujiState[5] > 0; }

        public int? HudCounterValue() { return ActiveCategory().GetHudCounterValue(); }

        public TIMER_FORMAT_TAG TimerFormat() { return saveFile.saveData.modOptions.timerFormat; }
        
        public bool ShouldShowInGameSplits() { return saveFile.saveData.modOptions.showInGameSplits; }
        
        /// <summary>
        /// The countdown is animated only when the timer uses the SECONDS format and in-game splits
        /// are turned off.
        /// </summary>
        public bool ShouldAnimate60SecondCountdown() {
            bool showSeconds = TimerFormat() == TIMER_FORMAT_TAG.SECONDS;
            bool includeInGameSplits = ShouldShowInGameSplits();
            return showSeconds && !includeInGameSplits;
        }
        
        public bool ShouldShowClock(DefineEnum.GAMEINFO_MIS mission) { return !PModConstants.missionsWithoutClock.Contains(mission); }

        /// <summary>
        /// The timer is hidden only when it uses the SECONDS format and the mission is listed in
        /// missionsWithoutClock; any other format always shows it.
        /// </summary>
        public bool ShouldShowTimer(DefineEnum.GAMEINFO_MIS mission) {
            bool useOtherFormat = TimerFormat() != TIMER_FORMAT_TAG.SECONDS;
            bool showClock = ShouldShowClock(mission);
            return useOtherFormat || showClock;
        }

        /// <summary>
        /// A non-null cousin-spawn override from the category wins over the player's saved option.
        /// </summary>
        public bool ShouldSpawnCousins() {
            bool? categorySpawnCousins = ActiveCategory().OverrideCousinSpawn();
            return categorySpawnCousins ?? saveFile.saveData.modOptions.spawnCousins;
        }
        
        public bool ShouldSpawnPresents() { return saveFile.saveData.modOptions.spawnPresents; }

        /// <summary>
        /// A non-negative option value is cast straight to a track index, the RANDOM tag picks a
        /// random gameplay track on every call, and any other value gives null; the RANDOM branch
        /// is reached only if that tag's value is negative.
        /// </summary>
        public DefineEnum.BGM_M? CurrentBgmIndex() {
            int bgm = saveFile.saveData.modOptions.bgm;
            if (bgm >= 0) {
                return (DefineEnum.BGM_M)bgm;
            } else if (bgm == (int)BGM_TAG.RANDOM) {
                return PModAudio.RandomGameplayBgm();
            } else {
                return null;
            }
        }

        // Current timer text under the current save file settings
        public string TimerText() {
            // The frame count is formatted with the chosen timer format and turned red once the
            // run has been disqualified.
            var timerFormat = TimerFormat();
            var timerText = PModStrings.ConvertFramesToString(CurrentGameTime().igtFrames, timerFormat);
            bool dq = CurrentRunState().dq;
            if (dq) {
                timerText = PModStrings.AddColor(Colors.RED, timerText);
            }
            return timerText;
        }
        public bool TryTriggerKing1stMessage(DefineEnum.GAMEMSG_1ST msg) { return king1stMsgManager.TryTriggerKing1stMessage(msg); }
        
        public bool ShouldSkipResultsScene() {
            return true;
        }

        /// <summary>
        /// Open messages are force-ended before the run is recorded; a new personal best loads the
        /// game-break scene with isStarDust cleared, and any other result returns to the main menu.
        /// </summary>
        public void FastGameplayExit() {
            gWork.manGame.sMsgSys.gYm_MessageForceEnd();
            
            bool isNewPb = RecordCurrentRun();
            string nextSceneName = "UI_MainMenu";
            if (isNewPb) {
                GameBreak.isStarDust = false;
                nextSceneName = "UI_GameBreak";
            }
            SceneManager.LoadScene(nextSceneName);
        }
        public bool RecordCurrentRun() {
            return ilStatsManager.RecordCurrentRun();
        }

        public void SetPhysicsFreeze(bool arePhysicsFrozen) {
            this.arePhysicsFrozen = arePhysicsFrozen;
        }
    }
}
