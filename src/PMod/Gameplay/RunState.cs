/*
 * Tracks disqualification, completion and best score for a single run against its category's
 * rules. PModGameplay creates it in StartPhysics and calls AfterPhysicsTick on every tick.
 */
using PMod.Category;
using PMod.Score;

namespace PMod.Gameplay {
    public class RunState {
        PModGameplay gameplay = SingletonMonoBehaviour<PModGameplay>.Instance;

        // Tags
        public AbstractCategory category;

        // Flags
        public bool dq = false;
        public bool completed = false;

        // Save data
        public GameTime dqTime = null;
        public AbstractScore score = null;

        public RunState(CATEGORY_TAG categoryTag) {
            category = CategoryHelper.GetCategoryInstance(categoryTag);
        }

        public void AfterPhysicsTick() {
            bool nextValidity = category.CheckValidity();
            bool nextCompleted = category.CheckCompleted();

            UpdateValidity(nextValidity);
            UpdateCompleted(nextCompleted);

            if (this.completed) {
                UpdateScore(category.GetScore());
            }
        }

        public bool IsValidCompletion() {
            return this.completed && !this.dq;
        }

        void UpdateValidity(bool nextValidity) {
            // Disqualification is one-way and is recorded only while the run is not completed, so
            // failing the category's check after completion has no effect; dqTime keeps the game
            // time of the first failure.
            bool nextInvalid = !this.dq && !nextValidity && !this.completed;
            if (nextInvalid) {
                this.dq = true;
                this.dqTime = gameplay.CurrentGameTime();
            }
        }

        void UpdateCompleted(bool nextCompleted) {
            bool newlyCompleted = nextCompleted && !this.completed;
            if (newlyCompleted) {
                this.completed = true;
            }

            // Only categories that re-enforce completion can take the completed flag away again,
            // and they do so on the first tick their check fails.
            bool removeCompleteState = category.ReEnforceCompletion() && this.completed && !nextCompleted;
            if (removeCompleteState) {
                this.completed = false;
            }
        }

        void UpdateScore(AbstractScore nextScore) {
            if (nextScore == null) {
                return;
            } else if (this.score == null || this.score.CompareTo(nextScore) < 0) {
                this.score = nextScore;
            }
        }
    }
}
