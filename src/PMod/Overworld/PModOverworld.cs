/*
 * Acts as the central overworld hub. Game hooks call StartOverworld, ChangePlanet, HoverMission,
 * ConfirmMission and EnterEarchObject/ExitEarchObject. Each one first updates its own state or the
 * ActiveCategoryManager, then emits the matching bus event, so listeners such as ImportPbManager
 * and MonoTextureManager see the new state. Query methods expose the active run, category and
 * mission through the category manager, plus the last confirmed run. Mod options from the XML save
 * are resolved into concrete values, with RANDOM options rerolled on every call.
 */
using System.Collections.Generic;
using System.Linq;
using PMod.Category;
using PMod.Save;
using PMod.Splits;
using PMod.Stats;

namespace PMod.Overworld
{
    public class PModOverworld : SingletonMonoBehaviour<PModOverworld>
    {
        private GlobalWork gWork = SingletonMonoBehaviour<GlobalWork>.Instance;
        private XmlSaveFile saveFile = SingletonMonoBehaviour<XmlSaveFile>.Instance;
        private EventBus eventBus = SingletonMonoBehaviour<EventBus>.Instance;
        private SplitTimer splitTimer = SingletonMonoBehaviour<SplitTimer>.Instance;
        private ImportPbManager importPbManager = SingletonMonoBehaviour<ImportPbManager>.Instance;
        /// <summary>
        /// Constructing it is what registers its bus listeners.
        /// </summary>
        private MonoTextureManager monoTextureManager = new MonoTextureManager();
        /// <summary>
        /// Null until StartOverworld runs. SetEarthMovementSpeed and ChangePlanet dereference it.
        /// </summary>
        public StartsMover startsMover = null;
        public StartsMover.STAR_KIND startingPlanet = StartsMover.STAR_KIND.EARCH;
        private ActiveCategoryManager activeCategoryManager = new ActiveCategoryManager();

        private EarchObject hoveredEarchObject = null;

        /// <summary>
        /// Stays null until the first ConfirmMission.
        /// </summary>
        private RunID lastPlayedRun = null;

        public DefineEnum.GAMEINFO_MIS ActiveMission()
        {
            return activeCategoryManager.SafeActiveMission();
        }
        public DefineEnum.GAMEINFO_MIS? HoveredMission()
        {
            return activeCategoryManager.HoveredMission();
        }
        public SplitTimes LastPlayedSplits()
        {
            return splitTimer.active;
        }
        public RunID LastPlayedRun()
        {
            return lastPlayedRun;
        }
        public DefineEnum.GAMEINFO_MIS LastPlayedMission()
        {
            // Before any mission is confirmed, this falls back to the game's own playMission.
            return lastPlayedRun?.mission ?? gWork.playMission; // if null default to GWork
        }
        public CATEGORY_TAG ActiveCategoryTag()
        {
            return activeCategoryManager.ActiveCategoryTag();
        }
        public AbstractCategory ActiveCategory()
        {
            return CategoryHelper.GetCategoryInstance(ActiveCategoryTag());
        }
        public CATEGORY_GROUP_TAG ActiveCategoryGroupTag()
        {
            return activeCategoryManager.ActiveCategoryGroupTag();
        }
        public void AdvanceActiveCategory()
        {
            activeCategoryManager.AdvanceActiveCategory();
        }
        public SPLITS_COLL_TAG ActiveSplitsCollectionTag()
        {
            return saveFile.saveData.modOptions.splitsCollection;
        }
        public RunID ActiveRunID()
        {
            return activeCategoryManager.ActiveRunID();
        }
        public bool IsImportingPb()
        {
            return importPbManager.importingPb;
        }
        public int ActiveCousin()
        {
            var cousinTag = saveFile.saveData.modOptions.cousin;
            // RANDOM yields a fresh cousin on each call. Any other tag is returned as its integer
            // value.
            return (int)(cousinTag == COUSIN_TAG.RANDOM ? PModUtil.RandomCousin() : cousinTag);
        }
        public void SetEarthMovementSpeed(float speed)
        {
            startsMover._earchRotator._speed = speed;
        }
        public int? ActiveKatamariModel()
        {
            var modelTag = saveFile.saveData.modOptions.katamariModel;
            // DEFAULT yields null, RANDOM a fresh pick per call, and any other tag its integer
            // value.
            switch (modelTag)
            {
                case KATAMARI_MODEL_TAG.DEFAULT: return null;
                case KATAMARI_MODEL_TAG.RANDOM: return (int)PModUtil.RandomKatamariModel();
                default: return (int)modelTag;
            }
        }
        public HashSet<int> ActivePresents()
        {
            var presentConfigTags = new List<int> { (int)saveFile.saveData.modOptions.presentA, (int)saveFile.saveData.modOptions.presentB };
            // NONE marks an empty present slot; the set also collapses the case where both slots
            // hold the same present.
            return new HashSet<int>(presentConfigTags.Where(i => i != (int)PRESENT_TAG.NONE));
        }

        public void StartOverworld(StartsMover startsMover)
        {
            // Stored before emitting, so listeners that read overworld.startsMover
            // (MonoTextureManager does) already see it.
            this.startsMover = startsMover;
            eventBus.Emit(STARTS_MOVER_EVENT.OVERWORLD_START, startsMover);
        }

        public void ChangePlanet(PlanetChangeEventData data)
        {
            // Earth objects are rebuilt before the event. ImportPbManager cancels an open import
            // on this event.
            startsMover._earchRotator.SetupEarchObjects();
            eventBus.Emit(PLANET_CHANGE_EVENT.OVERWORLD_PLANET_CHANGE, data);
        }

        public void HoverMission(DefineEnum.GAMEINFO_MIS mission)
        {
            // The category manager is updated first, so the run ID emitted below reflects the
            // newly hovered mission.
            activeCategoryManager.OnMissionHover(mission);
            eventBus.Emit(RUN_ID_EVENT.OVERWORLD_MISSION_HOVER, ActiveRunID());
        }

        public void ConfirmMission(DefineEnum.GAMEINFO_MIS mission)
        {
            activeCategoryManager.OnMissionConfirm(mission);
            // Captured after the category manager records the confirm, so it names the confirmed
            // run.
            lastPlayedRun = ActiveRunID();
            eventBus.Emit(RUN_ID_EVENT.OVERWORLD_MISSION_CONFIRM, lastPlayedRun);
        }

        public void EnterEarchObject(EarchObject eObject)
        {
            hoveredEarchObject = eObject;
            eventBus.Emit(EARCH_OBJECT_EVENT.OVERWORLD_EARCH_OBJ_ENTER, eObject);
        }

        public void ExitEarchObject(EarchObject eObject)
        {
            // Cleared and the category manager told before the exit event fires. ImportPbManager
            // hides its prompt on that event.
            hoveredEarchObject = null;
            activeCategoryManager.OnEarchObjectExit();
            eventBus.Emit(EARCH_OBJECT_EVENT.OVERWORLD_EARCH_OBJ_EXIT, eObject);
        }
    }
}
