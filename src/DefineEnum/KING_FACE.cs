/*
 * Four face states: NORMAL at 0, ANGRY at 1, then two smile variants.
 */
namespace DefineEnum
{
	public enum KING_FACE
	{
		KING_FACE_NORMAL = 0,
		KING_FACE_ANGRY = 1,
		KING_FACE_SMILE1 = 2,
		KING_FACE_SMILE2 = 3
	}
}
