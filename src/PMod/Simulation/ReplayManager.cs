/*
 * When physics starts, it starts a new replay recording and stores the simulation's RNG state in
 * it, then clears the list meant to hold analog input. Its reads depend on the module base address
 * that SimulationMemory sets on the same start event.
 */
using System.Collections.Generic;
using UnityEngine;

using PMod.Debug;

namespace PMod.Simulation {
    class ReplayManager : SingletonMonoBehaviour<ReplayManager> {
        EventBus eventBus = SingletonMonoBehaviour<EventBus>.Instance;
        SimulationMemory simulationMemory = SingletonMonoBehaviour<SimulationMemory>.Instance;

        ReplayData recordingReplay;
        List<AnalogInput> recordingInput;

        public ReplayManager() {
            string className = this.GetType().ToString();
            eventBus.On(VOID_EVENT.GAME_PHYSICS_START, className, 0, OnPhysicsStart);
        }

        public void OnPhysicsStart() {
            recordingReplay = new ReplayData { initRng = GetSimulationRng() };
            recordingInput = new List<AnalogInput>();
        }

        /// <summary>
        /// Both fields are read as 4-byte integers from their fixed offsets on every call.
        /// </summary>
        public SimulationRng GetSimulationRng() {
            return new SimulationRng {
                value = System.BitConverter.ToInt32(simulationMemory.Read(SimulationValues.RNG_VALUE), 0),
                calls = System.BitConverter.ToInt32(simulationMemory.Read(SimulationValues.RNG_CALLS), 0)
            };
        }
    }

}
