/*
 * Four run ids; RUN_1 is 0 and RUN_2 is 1, so each name's number is one above its value.
 */
namespace PMod.Routes
{
	public enum RUN
	{
		RUN_1 = 0,
		RUN_2 = 1,
		RUN_KINTARO = 2,
		RUN_HOLY = 3
	}
}
