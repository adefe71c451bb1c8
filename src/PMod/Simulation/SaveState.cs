using DefineEnum;

namespace PMod.Simulation
{
	/// <summary>
	/// The data segment is a byte array, shared by every reference to the state.
	/// </summary>
	internal class SaveState
	{
		public GAMEINFO_MIS mission;

		public byte[] dataSegment;

		public int igtFrames;

		public int area;
	}
}
