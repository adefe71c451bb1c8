using DefineEnum;

namespace PMod.Simulation
{
	/// <summary>
	/// The data segment is a byte array, so copying the struct shares the array.
	/// </summary>
	internal struct SaveState
	{
		public GAMEINFO_MIS mission;

		public byte[] dataSegment;

		public int igtFrames;

		public int area;
	}
}
