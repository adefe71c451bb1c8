/*
 * Two negative values, RANDOM at -2 and DEFAULT at -1; default(BGM_TAG) is 0, which matches
 * neither name.
 */
namespace PMod.Save
{
	public enum BGM_TAG
	{
		RANDOM = -2,
		DEFAULT = -1
	}
}
