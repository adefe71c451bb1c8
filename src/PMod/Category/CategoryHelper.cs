/*
 * Keeps one shared category object per category tag and a fixed, ordered list of category tags per
 * category group, and answers lookups across the two. Most queries start from a group's tag list
 * and then consult each listed category's relevant missions, so mission filters keep the group's
 * order. GetNextCategoryTag builds on that filtered list to cycle a mission through its
 * categories, and the ALL group is built from the registry's keys. Every tag listed in a group is
 * registered in the registry, and the unchecked indexer lookups rely on that.
 */
using System.Collections.Generic;
using PMod.Score;
using PMod.Overworld;
using PMod.Routes;
using System.Linq;


using PMod.Debug;
using PMod.Category;

namespace PMod.Category {
    static class CategoryHelper {
        /// <summary>
        /// Each entry holds a single instance, so every caller gets the same category object for a
        /// tag. Several entries come from static fields of other category classes rather than being
        /// built here. A category must be registered here before it can appear in any group.
        /// </summary>
        private static readonly Dictionary<CATEGORY_TAG, AbstractCategory> CATEGORY_INSTANCES = new Dictionary<CATEGORY_TAG, AbstractCategory>() {
            { CATEGORY_TAG.ANY, new AnyPct() },
            { CATEGORY_TAG.NO_BOOST, new AnyPctNoBoost() },
            { CATEGORY_TAG.ANY_URSA_KINTARO, ClearObjectCategories.anyUrsaKintaro },
            { CATEGORY_TAG.ANY_URSA_BIG, ClearObjectCategories.anyUrsaBig },
            { CATEGORY_TAG.ANY_URSA_POLAR, ClearObjectCategories.anyUrsaPolar },
            { CATEGORY_TAG.ANY_URSA_MAN, ClearObjectCategories.anyUrsaMan },
            { CATEGORY_TAG.ANY_URSA_CUB_STATUE, ClearObjectCategories.anyUrsaCubStatue },
            { CATEGORY_TAG.ANY_URSA_BEWARE, ClearObjectCategories.anyUrsaBeware },
            { CATEGORY_TAG.ANY_URSA_CUB, ClearObjectCategories.anyUrsaCub },
            { CATEGORY_TAG.ANY_URSA_CARVING, ClearObjectCategories.anyUrsaCarving },
            { CATEGORY_TAG.ANY_URSA_TEDDY, ClearObjectCategories.anyUrsaTeddy },
            { CATEGORY_TAG.ANY_URSA_CUBBY, ClearObjectCategories.anyUrsaCubby },
            { CATEGORY_TAG.ANY_TAURUS_HOLY, ClearObjectCategories.anyTaurusHoly },
            { CATEGORY_TAG.ANY_TAURUS_CUTE, ClearObjectCategories.anyTaurusCute },
            { CATEGORY_TAG.ANY_TAURUS_LARGE_MILK, ClearObjectCategories.anyTaurusLargeMilk },
            { CATEGORY_TAG.ANY_TAURUS_CALF, ClearObjectCategories.anyTaurusCalf },
            { CATEGORY_TAG.ANY_TAURUS_DAIRY, ClearObjectCategories.anyTaurusDairy },
            { CATEGORY_TAG.ANY_TAURUS_OX, ClearObjectCategories.anyTaurusOx },
            { CATEGORY_TAG.ANY_TAURUS_NO_STEALING, ClearObjectCategories.anyTaurusNoStealing },
            { CATEGORY_TAG.ANY_TAURUS_PYLON, ClearObjectCategories.anyTaurusPylon },
            { CATEGORY_TAG.ANY_TAURUS_VENDING, ClearObjectCategories.anyTaurusVending },
            { CATEGORY_TAG.ANY_TAURUS_MAN, ClearObjectCategories.anyTaurusMan },
            { CATEGORY_TAG.ANY_TAURUS_UMBRELLA, ClearObjectCategories.anyTaurusUmbrella },
            { CATEGORY_TAG.MAX_SIZE, new MaxSize() },
            { CATEGORY_TAG.MAX_OBJECTS, new MaxObjects() },
            { CATEGORY_TAG.MIN_OBJECT_TYPES, new MinObjectTypes() },
            { CATEGORY_TAG.THEME_OBJECTS_GOAL, new ThemeObjectsGoal() },
            { CATEGORY_TAG.THEME_OBJECTS_ALL, new ThemeObjectsAll() },
            { CATEGORY_TAG._1438_FIRST_RUN, _1438Categories.firstRun },
            { CATEGORY_TAG._1438_SECOND_RUN, _1438Categories.secondRun },
            { CATEGORY_TAG._1438_URSA_KINTARO, _1438Categories.ursaKintaro },
            { CATEGORY_TAG._1438_TAURUS_HOLY, _1438Categories.taurusHoly },
            { CATEGORY_TAG.ETERNAL2_RING, _1438Categories.eternal2Ring },
            { CATEGORY_TAG.ENDLESS, new EndlessAnyPct() },
            { CATEGORY_TAG.ENDLESS_OTHER, new EndlessOther() },
        };
        /// <summary>
        /// Array order is the display and cycling order within a group, and one tag may appear in
        /// several groups. This field must stay declared after CATEGORY_INSTANCES. Static
        /// initializers run in textual order, and the ALL entry reads that dictionary's keys while
        /// this one is being built.
        /// </summary>
        private static readonly Dictionary<CATEGORY_GROUP_TAG, CATEGORY_TAG[]> GROUP_ORDERS = new Dictionary<CATEGORY_GROUP_TAG, CATEGORY_TAG[]>() {
            { CATEGORY_GROUP_TAG.SPEED_ANYPCT,
                new CATEGORY_TAG[] { CATEGORY_TAG.ANY, CATEGORY_TAG.NO_BOOST, CATEGORY_TAG.ANY_URSA_KINTARO,
                    CATEGORY_TAG.ANY_URSA_CUB, CATEGORY_TAG.ANY_TAURUS_HOLY, CATEGORY_TAG.THEME_OBJECTS_GOAL,
                    CATEGORY_TAG.THEME_OBJECTS_ALL, CATEGORY_TAG.ENDLESS } },
            { CATEGORY_GROUP_TAG.SPEED_1438,
                new CATEGORY_TAG[] { CATEGORY_TAG._1438_FIRST_RUN, CATEGORY_TAG._1438_SECOND_RUN, CATEGORY_TAG._1438_URSA_KINTARO,
                    CATEGORY_TAG._1438_TAURUS_HOLY, CATEGORY_TAG.ETERNAL2_RING,
                    CATEGORY_TAG.ANY_TAURUS_PYLON, CATEGORY_TAG.ANY_TAURUS_VENDING, CATEGORY_TAG.ANY_TAURUS_UMBRELLA,
                    CATEGORY_TAG.ENDLESS, CATEGORY_TAG.ENDLESS_OTHER } },
            { CATEGORY_GROUP_TAG.SPEED_RBA,
                new CATEGORY_TAG[] { CATEGORY_TAG.ETERNAL2_RING, CATEGORY_TAG.ENDLESS, CATEGORY_TAG.ENDLESS_OTHER } },
            { CATEGORY_GROUP_TAG.MISC,
                new CATEGORY_TAG[] { CATEGORY_TAG.MAX_SIZE, CATEGORY_TAG.MAX_OBJECTS, CATEGORY_TAG.MIN_OBJECT_TYPES,
                    CATEGORY_TAG.THEME_OBJECTS_ALL, CATEGORY_TAG.ANY_URSA_KINTARO, CATEGORY_TAG.ANY_URSA_BIG,
                    CATEGORY_TAG.ANY_URSA_POLAR, CATEGORY_TAG.ANY_URSA_MAN, CATEGORY_TAG.ANY_URSA_CUB_STATUE,
                    CATEGORY_TAG.ANY_URSA_BEWARE, CATEGORY_TAG.ANY_URSA_CUB, CATEGORY_TAG.ANY_URSA_CARVING,
                    CATEGORY_TAG.ANY_URSA_TEDDY, CATEGORY_TAG.ANY_URSA_CUBBY, CATEGORY_TAG.ANY_TAURUS_HOLY,
                    CATEGORY_TAG.ANY_TAURUS_CUTE, CATEGORY_TAG.ANY_TAURUS_LARGE_MILK, CATEGORY_TAG.ANY_TAURUS_CALF,
                    CATEGORY_TAG.ANY_TAURUS_DAIRY, CATEGORY_TAG.ANY_TAURUS_OX, CATEGORY_TAG.ANY_TAURUS_NO_STEALING,
                    CATEGORY_TAG.ANY_TAURUS_PYLON, CATEGORY_TAG.ANY_TAURUS_VENDING, CATEGORY_TAG.ANY_TAURUS_MAN,
                    CATEGORY_TAG.ANY_TAURUS_UMBRELLA,
                    CATEGORY_TAG.ENDLESS, CATEGORY_TAG.ENDLESS_OTHER } },
            { CATEGORY_GROUP_TAG.ALL,
                CATEGORY_INSTANCES.Keys.ToArray() },
        };

        /// <summary>
        /// Returns null for a tag with no registered category instead of throwing.
        /// </summary>
        public static AbstractCategory GetCategoryInstance(CATEGORY_TAG categoryTag) {
            return CATEGORY_INSTANCES.ContainsKey(categoryTag) ? CATEGORY_INSTANCES[categoryTag] : null;
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unmapped group. The stored array itself is returned,
        /// so writing into it changes the order for all later callers.
        /// </summary>
        public static CATEGORY_TAG[] CategoriesInGroup(CATEGORY_GROUP_TAG group) {
            return GROUP_ORDERS[group];
        }

        public static bool IsCategoryInGroup(CATEGORY_GROUP_TAG group, CATEGORY_TAG category) {
            return GROUP_ORDERS[group].Contains(category);
        }

        /// <summary>
        /// Like GetCategoryInstance, an unregistered tag yields null rather than a mission array.
        /// </summary>
        public static DefineEnum.GAMEINFO_MIS[] GetCategoryMissions(CATEGORY_TAG categoryTag) {
            return CATEGORY_INSTANCES.ContainsKey(categoryTag) ? CATEGORY_INSTANCES[categoryTag].GetRelevantMissions() : null;
        }

        /// <summary>
        /// Unlike GetCategoryMissions, this indexes directly and throws for an unregistered tag.
        /// </summary>
        public static bool IsMissionInCategory(CATEGORY_TAG category, DefineEnum.GAMEINFO_MIS mission) {
            return CATEGORY_INSTANCES[category].GetRelevantMissions().Contains(mission);
        }

        /// <summary>
        /// Keeps group order. For SPEED_ANYPCT and a mission that only ANY and ENDLESS list, the
        /// result is [ANY, ENDLESS]. The array is empty when no category in the group lists the
        /// mission.
        /// </summary>
        public static CATEGORY_TAG[] GetCategoriesRelevantToMission(CATEGORY_GROUP_TAG group, DefineEnum.GAMEINFO_MIS mission) {
            return GROUP_ORDERS[group].Where((CATEGORY_TAG tag) => CATEGORY_INSTANCES[tag].GetRelevantMissions().Contains(mission)).ToArray();
        }

        /// <summary>
        /// The dictionary acts as a set: every value is true, and a mission listed by several
        /// categories is stored once. A mission that none of the group's categories lists is simply
        /// not a key.
        /// </summary>
        public static Dictionary<DefineEnum.GAMEINFO_MIS, bool> GetMissionsRelevantToGroup(CATEGORY_GROUP_TAG group) {
            Dictionary<DefineEnum.GAMEINFO_MIS, bool> aggregate = new Dictionary<DefineEnum.GAMEINFO_MIS, bool>();
            foreach (CATEGORY_TAG categoryTag in GROUP_ORDERS[group]) {
                foreach(DefineEnum.GAMEINFO_MIS mission in GetCategoryInstance(categoryTag).GetRelevantMissions()) {
                    aggregate[mission] = true;
                }
            }
            return aggregate;
        }

        /// <summary>
        /// Uses whichever group the overworld singleton reports as active, so the result can change
        /// between calls.
        /// </summary>
        public static Dictionary<DefineEnum.GAMEINFO_MIS, bool> GetMissionsRelevantToActiveGroup() {
            return GetMissionsRelevantToGroup(SingletonMonoBehaviour<PModOverworld>.Instance.ActiveCategoryGroupTag());
        }

        // find the tag of the first category that matched that mission set, in the given group
        public static CATEGORY_TAG GetInitialCategoryTag(CATEGORY_GROUP_TAG group, DefineEnum.GAMEINFO_MIS mission) {
            // Throws IndexOutOfRangeException when no category in the group is relevant to the
            // mission.
            return GetCategoriesRelevantToMission(group, mission)[0];
        }

        public static CATEGORY_TAG GetNextCategoryTag(CATEGORY_GROUP_TAG group, DefineEnum.GAMEINFO_MIS mission, CATEGORY_TAG currentTag) {
            CATEGORY_TAG[] tags = GetCategoriesRelevantToMission(group, mission);
            // FindIndex yields -1 when currentTag is not among the mission's categories in this
            // group.
            int idx = System.Array.FindIndex(tags, (CATEGORY_TAG tag) => tag == currentTag);
            // Wraps around. For tags [A, B, C], current C gives A, current B gives C, and a
            // current tag not in the list gives A. With an empty list, tags[0] throws.
            return (idx < 0 || idx == tags.Length - 1) ? tags[0] : tags[idx + 1];
        }

        public static SCORE_TAG GetCategoryScoreTag(CATEGORY_TAG category) {
            return CATEGORY_INSTANCES[category].GetScoreTag();
        }

        /// <summary>
        /// Only these two tags count as endless; every other category returns false.
        /// </summary>
        public static bool IsCategoryEndless(CATEGORY_TAG category) {
            return category == CATEGORY_TAG.ENDLESS || category == CATEGORY_TAG.ENDLESS_OTHER;
        }
    }
}
