/*
 * Builds a fixed table of clear-object categories as public static fields. Each is an
 * AnyPctSingleClearObject made from three things: a category tag, an integer passed to its
 * constructor unchanged, and the mission the entry belongs to. Nothing here computes or chooses;
 * the fields are plain shared instances. Entries are grouped by mission, ten with URSA and eleven
 * with TAURUS, and within a group only the tag and the integer differ.
 */
namespace PMod.Category {
/// <summary>
/// Static field initializers run once, in textual order, when the class is first used, so every
/// reader of a field gets the same instance.
/// </summary>
public static class ClearObjectCategories {
	// ursa
	public static ClearObjectCategory anyUrsaKintaro = new AnyPctSingleClearObject(CATEGORY_TAG.ANY_URSA_KINTARO, 472, DefineEnum.GAMEINFO_MIS.URSA);
	public static ClearObjectCategory anyUrsaBig = new AnyPctSingleClearObject(CATEGORY_TAG.ANY_URSA_BIG, 471, DefineEnum.GAMEINFO_MIS.URSA);
	public static ClearObjectCategory anyUrsaPolar = new AnyPctSingleClearObject(CATEGORY_TAG.ANY_URSA_POLAR, 470, DefineEnum.GAMEINFO_MIS.URSA);
	public static ClearObjectCategory anyUrsaMan = new AnyPctSingleClearObject(CATEGORY_TAG.ANY_URSA_MAN, 730, DefineEnum.GAMEINFO_MIS.URSA);
	public static ClearObjectCategory anyUrsaCubStatue = new AnyPctSingleClearObject(CATEGORY_TAG.ANY_URSA_CUB_STATUE, 1002, DefineEnum.GAMEINFO_MIS.URSA);
	public static ClearObjectCategory anyUrsaBeware = new AnyPctSingleClearObject(CATEGORY_TAG.ANY_URSA_BEWARE, 1115, DefineEnum.GAMEINFO_MIS.URSA);
	public static ClearObjectCategory anyUrsaCub = new AnyPctSingleClearObject(CATEGORY_TAG.ANY_URSA_CUB, 469, DefineEnum.GAMEINFO_MIS.URSA);
	public static ClearObjectCategory anyUrsaCarving = new AnyPctSingleClearObject(CATEGORY_TAG.ANY_URSA_CARVING, 877, DefineEnum.GAMEINFO_MIS.URSA);
	public static ClearObjectCategory anyUrsaTeddy = new AnyPctSingleClearObject(CATEGORY_TAG.ANY_URSA_TEDDY, 468, DefineEnum.GAMEINFO_MIS.URSA);
	public static ClearObjectCategory anyUrsaCubby = new AnyPctSingleClearObject(CATEGORY_TAG.ANY_URSA_CUBBY, 1242, DefineEnum.GAMEINFO_MIS.URSA);

	// taurus
	public static ClearObjectCategory anyTaurusHoly = new AnyPctSingleClearObject(CATEGORY_TAG.ANY_TAURUS_HOLY, 490, DefineEnum.GAMEINFO_MIS.TAURUS);
	public static ClearObjectCategory anyTaurusCute = new AnyPctSingleClearObject(CATEGORY_TAG.ANY_TAURUS_CUTE, 488, DefineEnum.GAMEINFO_MIS.TAURUS);
	public static ClearObjectCategory anyTaurusLargeMilk = new AnyPctSingleClearObject(CATEGORY_TAG.ANY_TAURUS_LARGE_MILK, 856, DefineEnum.GAMEINFO_MIS.TAURUS);
	public static ClearObjectCategory anyTaurusCalf = new AnyPctSingleClearObject(CATEGORY_TAG.ANY_TAURUS_CALF, 486, DefineEnum.GAMEINFO_MIS.TAURUS);
	public static ClearObjectCategory anyTaurusDairy = new AnyPctSingleClearObject(CATEGORY_TAG.ANY_TAURUS_DAIRY, 487, DefineEnum.GAMEINFO_MIS.TAURUS);
	public static ClearObjectCategory anyTaurusOx = new AnyPctSingleClearObject(CATEGORY_TAG.ANY_TAURUS_OX, 489, DefineEnum.GAMEINFO_MIS.TAURUS);
	public static ClearObjectCategory anyTaurusNoStealing = new AnyPctSingleClearObject(CATEGORY_TAG.ANY_TAURUS_NO_STEALING, 1358, DefineEnum.GAMEINFO_MIS.TAURUS);
	public static ClearObjectCategory anyTaurusPylon = new AnyPctSingleClearObject(CATEGORY_TAG.ANY_TAURUS_PYLON, 958, DefineEnum.GAMEINFO_MIS.TAURUS);
	public static ClearObjectCategory anyTaurusVending = new AnyPctSingleClearObject(CATEGORY_TAG.ANY_TAURUS_VENDING, 646, DefineEnum.GAMEINFO_MIS.TAURUS);
	public static ClearObjectCategory anyTaurusMan = new AnyPctSingleClearObject(CATEGORY_TAG.ANY_TAURUS_MAN, 731, DefineEnum.GAMEINFO_MIS.TAURUS);
	public static ClearObjectCategory anyTaurusUmbrella = new AnyPctSingleClearObject(CATEGORY_TAG.ANY_TAURUS_UMBRELLA, 882, DefineEnum.GAMEINFO_MIS.TAURUS);
}
}
