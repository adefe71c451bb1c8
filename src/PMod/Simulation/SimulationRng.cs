/*
 * Holds the simulation's RNG value together with its call count.
 */
namespace PMod.Simulation {

    struct SimulationRng {
        public int value;
        public int calls;

        public override string ToString() { return $"${value}/{calls}"; }
    }
}
