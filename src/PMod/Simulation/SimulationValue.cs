/*
 * Describes a value by its long offset, its width in bytes, a label and a tag.
 */
namespace PMod.Simulation
{
	public struct SimulationValue
	{
		public long offset;

		public int bytes;

		public string label;

		public SIMULATION_VALUE_TAG tag;
	}
}
