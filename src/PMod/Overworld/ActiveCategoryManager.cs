using PMod.Category;
using PMod.Save;

namespace PMod.Overworld
{
    /// <summary>
    /// Holds the mission pointed at and the active category, which always covers that mission and
    /// belongs to the category group chosen in the mod options.
    /// </summary>
    class ActiveCategoryManager
    {
        private GlobalWork gWork = SingletonMonoBehaviour<GlobalWork>.Instance;
        private XmlSaveFile saveFile = SingletonMonoBehaviour<XmlSaveFile>.Instance;
        private EventBus eventBus = SingletonMonoBehaviour<EventBus>.Instance;

        private DefineEnum.GAMEINFO_MIS? hoveredMission = null;
        private CATEGORY_TAG activeCategory = CATEGORY_TAG.ANY;

        public DefineEnum.GAMEINFO_MIS? HoveredMission()
        {
            return hoveredMission;
        }

        /// <summary>
        /// With no mission pointed at, the game's current play mission.
        /// </summary>
        public DefineEnum.GAMEINFO_MIS SafeActiveMission()
        {
            return hoveredMission ?? gWork.playMission;
        }

        public CATEGORY_TAG ActiveCategoryTag()
        {
            return activeCategory;
        }

        public CATEGORY_GROUP_TAG ActiveCategoryGroupTag()
        {
            return saveFile.saveData.modOptions.categoryGroup;
        }

        public RunID ActiveRunID()
        {
            return new RunID(SafeActiveMission(), activeCategory);
        }

        /// <summary>
        /// Keeps the active category if it is in the group and covers the mission, else takes the
        /// group's first category that covers it.
        /// </summary>
        public void OnMissionHover(DefineEnum.GAMEINFO_MIS mission)
        {
            hoveredMission = mission;
            var group = ActiveCategoryGroupTag();
            if (!CategoryHelper.IsCategoryInGroup(group, activeCategory) || !CategoryHelper.IsMissionInCategory(activeCategory, mission))
            {
                activeCategory = CategoryHelper.GetInitialCategoryTag(group, mission);
            }
        }

        /// <summary>
        /// The confirmed mission is the one pointed at.
        /// </summary>
        public void OnMissionConfirm(DefineEnum.GAMEINFO_MIS mission)
        {
            OnMissionHover(mission);
        }

        public void OnEarchObjectExit()
        {
            hoveredMission = null;
        }

        public void AdvanceActiveCategory()
        {
            activeCategory = CategoryHelper.GetNextCategoryTag(ActiveCategoryGroupTag(), SafeActiveMission(), activeCategory);
            eventBus.Emit(RUN_ID_EVENT.OVERWORLD_CATEGORY_CHANGE, ActiveRunID());
        }
    }
}
