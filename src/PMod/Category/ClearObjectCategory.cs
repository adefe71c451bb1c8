/*
 * Base class for categories that finish as soon as a chosen object type is attached. The
 * constructor stores the tag, name string ID, object indices and missions. These back the tag,
 * name and mission getters, and the index list drives completion.
 */
using PMod.Gameplay;
using PMod.Overworld;
using PMod.Overworld.UI;
using PMod.Score;
using System.Linq;
using UnityEngine;
namespace PMod.Category
{
    public abstract class ClearObjectCategory : AbstractCategory
    {
        protected CATEGORY_TAG categoryTag;
        protected string nameStringID;
        protected int[] clearMonoNameIdx;
        protected DefineEnum.GAMEINFO_MIS[] relevantMissions;

        public ClearObjectCategory(CATEGORY_TAG categoryTag, string nameStringID, int[] clearMonoNameIdx, DefineEnum.GAMEINFO_MIS[] relevantMissions)
        {
            this.categoryTag = categoryTag;
            this.nameStringID = nameStringID;
            this.clearMonoNameIdx = clearMonoNameIdx;
            this.relevantMissions = relevantMissions;
        }

        public override bool CheckCompleted()
        {
            // True as soon as any one listed type is attached. The base game-type rule is not
            // consulted, and an empty index list never completes.
            return clearMonoNameIdx.Any(gameplay.HasObjectTypeAttached);
        }

        public override CATEGORY_TAG GetCategoryTag()
        {
            return categoryTag;
        }

        public override string GetName(RunID runId)
        {
            // The name is resolved from the stored string ID on each call, and runId is ignored.
            return PModStrings.GetLocalString(nameStringID);
        }

        public override DefineEnum.GAMEINFO_MIS[] GetRelevantMissions()
        {
            return relevantMissions;
        }
    }
}
