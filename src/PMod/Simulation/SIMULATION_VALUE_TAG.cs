/*
 * Four value tags from 0 to 3: INT, HEX, DECIMAL and SIMULATION_PTR.
 */
namespace PMod.Simulation
{
	public enum SIMULATION_VALUE_TAG
	{
		INT = 0,
		HEX = 1,
		DECIMAL = 2,
		SIMULATION_PTR = 3
	}
}
