namespace DefineEnum
{
	/// <summary>
	/// Same numbers as GI_GAMETYPE_ORIG, with some entries given descriptive names.
	/// </summary>
	public enum GI_GAMETYPE
	{
		CLEAR_SIZE = 0,
		CLEAR_OBJECTS = 1,
		THEME_OBJECTS = 2,
		GI_GAMETYPE_C = 3,
		GI_GAMETYPE_D = 4,
		NORTH_STAR = 5,
		GI_GAMETYPE_F = 6,
		GI_GAMETYPE_S = 7,
		ETERNAL = 8
	}
}
