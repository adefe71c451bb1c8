/*
 * Seven languages numbered 0 to 6; MAX is 7, which equals the language count.
 */
namespace DefineEnum
{
	public enum LANGUAGE
	{
		JAPANESE = 0,
		ENGLISH = 1,
		FRENCH = 2,
		GERMAN = 3,
		ITALIAN = 4,
		SPANISH = 5,
		TAIWAN = 6,
		MAX = 7
	}
}
