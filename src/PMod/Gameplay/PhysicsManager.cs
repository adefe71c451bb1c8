/*
 * Estimates katamari velocity from the change in position between consecutive physics ticks.
 */
using UnityEngine;

namespace PMod.Gameplay {
    class PhysicsManager {
        GlobalManager gMan = SingletonMonoBehaviour<GlobalManager>.Instance;
        GlobalWork gWork = SingletonMonoBehaviour<GlobalWork>.Instance;

        public Vector3 lastPosition = Vector3.zero;
        public Vector3 lastVelocity = Vector3.zero;

        public void OnPhysicsStart() {
            lastPosition = gWork.katamariPosition;
        }

        public void AfterPhysicsTick() {
            Vector3 nextPosition = gWork.katamariPosition;
            // The position change is scaled by 100, so a move of 0.02 units between two ticks
            // gives a velocity of 2.
            Vector3 nextVelocity = (nextPosition - lastPosition) * 100f;

            lastPosition = nextPosition;
            lastVelocity = nextVelocity;
        }
    }
}
