/*
 * Holds a starting SimulationRng together with an array of AnalogInput values.
 */
using PMod.Debug;

namespace PMod.Simulation
{
	internal struct ReplayData
	{
		public SimulationRng initRng;

		public AnalogInput[] input;
	}
}
