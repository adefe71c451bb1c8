/*
 * Tracks gameplay time for a mission. AfterPhysicsTick counts the frames in which the game is
 * running and not frozen, and emits GAME_TIMER_END once when the remaining time reaches zero.
 * CurrentGameTime pairs that count with the in-game frame counter from the global work area, and
 * OnPhysicsStart resets both.
 */
using PMod.Score;

namespace PMod.Gameplay {
    class GameTimeManager {
        private EventBus eventBus = SingletonMonoBehaviour<EventBus>.Instance;
        private GlobalWork gWork = SingletonMonoBehaviour<GlobalWork>.Instance;

        private int katamariControlFrames = 0;

        private bool gameTimerEnded = false;

        public void Reset() {
            katamariControlFrames = 0;
            gameTimerEnded = false;
        }

        public void OnPhysicsStart() {
            Reset();
        }

        public void AfterPhysicsTick() {
            if (gWork.u8SwMainTaskClr == 0 &&
                gWork.u8SwMainTaskStop == 0 &&
                CurrentIgtFrames() > 0 &&
                gWork.u8SwFreeze == 0) {
                // A frame counts only when the in-game counter is already positive, so frames
                // before the in-game timer starts are not counted.
                katamariControlFrames++;
            }
            // The flag stops GAME_TIMER_END from being emitted again on later ticks while
            // remaining time stays at or below zero.
            if (!gameTimerEnded && gWork.s32RemainTime <= 0) {
                eventBus.Emit(VOID_EVENT.GAME_TIMER_END);
                gameTimerEnded = true;
            }
        }

        private int CurrentIgtFrames() {
            return gWork.u32GameTime;
        }

        public GameTime CurrentGameTime() {
            return new GameTime(CurrentIgtFrames(), katamariControlFrames);
        }

        public void SetGameTime(int igtFrames) {
            gWork.u32GameTime = igtFrames;
        }
    }
}
