/*
 * Replaces the overworld's monochrome preview image with a category-specific texture for the URSA
 * and TAURUS missions. It reacts to category changes and mission hovers on the bus.
 */
using PMod.Category;
using UnityEngine;

namespace PMod.Overworld
{
    class MonoTextureManager
    {
        private PModOverworld overworld = SingletonMonoBehaviour<PModOverworld>.Instance;
        private EventBus eventBus = SingletonMonoBehaviour<EventBus>.Instance;

        public MonoTextureManager()
        {
            var listenerId = GetType().ToString();
            eventBus.On(RUN_ID_EVENT.OVERWORLD_CATEGORY_CHANGE, listenerId, 0, SetActiveMonoTexture);
            eventBus.On(RUN_ID_EVENT.OVERWORLD_MISSION_HOVER, listenerId, 0, SetActiveMonoTexture);
        }

        private void SetActiveMonoTexture(RunID runId)
        {
            SetMonoTexture(runId.category, runId.mission);
        }

        private void SetMonoTexture(CATEGORY_TAG categoryTag, DefineEnum.GAMEINFO_MIS mission)
        {
            // Does nothing while no mission is hovered.
            var hoveredMission = overworld.HoveredMission();
            if (hoveredMission == null)
            {
                return;
            }
            if (mission == DefineEnum.GAMEINFO_MIS.URSA || mission == DefineEnum.GAMEINFO_MIS.TAURUS)
            {
                var uiCommon = overworld.startsMover._uiCommon;
                var category = CategoryHelper.GetCategoryInstance(categoryTag);
                var monoTexture = category.GetRImageMonoTexture(mission);
                var textureExists = monoTexture != null;
                // If the category has no texture, the previous texture is left in place and the
                // dialog object is hidden. Other missions are left untouched.
                if (textureExists)
                {
                    uiCommon._rImage_mono.texture = monoTexture;
                }
                uiCommon._go_dialog.SetActive(textureExists);
            }
        }
    }
}
