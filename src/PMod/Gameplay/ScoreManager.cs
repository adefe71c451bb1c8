/*
 * Keeps per-run scores for object counts, object types, size and time. All six scores are cleared
 * on StartPhysics and stay null until the run's completed flag is set. The first tick after that
 * creates them, and every later tick updates them through each score's Update. Time is fixed when
 * the scores are created and is never updated afterwards.
 */
using System.Collections.Generic;

namespace PMod.Gameplay {
    class ScoreManager {
        PModGameplay gameplay = SingletonMonoBehaviour<PModGameplay>.Instance;

        public Score.CountScore maxObjCount = null;
        public Score.CountScore minObjCount = null;
        public Score.CountScore maxObjTypes = null;
        public Score.CountScore minObjTypes = null;
        public Score.SizeScore size = null;
        public Score.TimeScore time = null;

        public void OnPhysicsStart() {
            maxObjCount = null;
            minObjCount = null;
            maxObjTypes = null;
            minObjTypes = null;
            size = null;
            time = null;
        }

        public void AfterPhysicsTick() {
            // Reads the RunState as it stood before this tick's update, because PModGameplay ticks
            // this manager first.
            bool isComplete = gameplay.CurrentRunState().completed;
            if (isComplete) {
                UpdateScores();
            }
        }

        void UpdateScores() {
            int igtFrames = gameplay.CurrentGameTime().igtFrames;
            int attachedObjectCount = gameplay.AttachedObjectCount();
            int attachedObjectTypeCount = gameplay.AttachedObjectTypeCount();
            List<int> attachedObjectTypes = gameplay.AttachedObjectTypes();
            float diameterCm = gameplay.CurrentDiameterCm();

            // Only size is checked to decide whether the scores exist, because all six are always
            // set together on the first update.
            bool firstUpdate = !ScoresInitialized();
            if (firstUpdate) {
                this.maxObjCount = new Score.CountScore(attachedObjectCount, igtFrames, true);
                this.minObjCount = new Score.CountScore(attachedObjectCount, igtFrames, false);
                this.maxObjTypes = new Score.CountScore(attachedObjectTypeCount, igtFrames, true);
                // Only the minimum-types score is also given the list of attached type indices,
                // both on creation and on each update.
                this.minObjTypes = new Score.CountScore(attachedObjectTypeCount, igtFrames, false, attachedObjectTypes);
                this.size = new Score.SizeScore(diameterCm, igtFrames, igtFrames);
                this.time = new Score.TimeScore(igtFrames);
            } else {
                this.maxObjCount.Update(attachedObjectCount, igtFrames);
                this.minObjCount.Update(attachedObjectCount, igtFrames);
                this.maxObjTypes.Update(attachedObjectTypeCount, igtFrames);
                this.minObjTypes.Update(attachedObjectTypeCount, igtFrames, attachedObjectTypes);
                this.size.Update(diameterCm, igtFrames);
            }
        }

        bool ScoresInitialized() {
            return this.size != null;
        }
    }
}
