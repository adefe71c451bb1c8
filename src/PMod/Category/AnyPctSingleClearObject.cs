/*
 * A timed clear-object category built around one object type and one mission. The constructor
 * wraps both in single-element arrays for ClearObjectCategory and derives the name string ID from
 * the object index. It supplies an Earth image only for its own mission, and only when that
 * mission is URSA or TAURUS.
 */
using PMod.Gameplay;
using PMod.Overworld;
using PMod.Overworld.UI;
using PMod.Score;
using System;
using UnityEngine;
namespace PMod.Category
{
    public class AnyPctSingleClearObject : ClearObjectCategory
    {
        /// <summary>
        /// The name string ID comes from the prop index, so the displayed name always matches the
        /// object being chased.
        /// </summary>
        public AnyPctSingleClearObject(CATEGORY_TAG categoryTag, int clearMonoNameIdx, DefineEnum.GAMEINFO_MIS relevantMission) : base(
            categoryTag, PModStrings.GetPropNameStringID(clearMonoNameIdx),
            new int[] { clearMonoNameIdx }, new DefineEnum.GAMEINFO_MIS[] { relevantMission })
        {
        }

        public override SCORE_TAG GetScoreTag()
        {
            return SCORE_TAG.TIME;
        }

        public override AbstractScore GetScore()
        {
            return gameplay.CurrentTimeScore();
        }

        public override Texture GetRImageMonoTexture(DefineEnum.GAMEINFO_MIS mission)
        {
            // Every other mission gets no image, because only relevantMissions[0] belongs to this
            // category.
            if (mission != relevantMissions[0])
            {
                return null;
            }
            // The StartsMover is looked up in the scene on each call, unlike FixedObjectTypes,
            // which reads it from the overworld.
            StartsMover startsObj = UnityEngine.Object.FindObjectOfType<StartsMover>();
            if (mission == DefineEnum.GAMEINFO_MIS.URSA)
            {
                int i = PModUtil.GetTexOogumaIndex(clearMonoNameIdx[0]);
                // A negative index from the lookup means the object has no image in the table, so
                // null is returned.
                return i >= 0 ? startsObj._uiCommon.GetTexOoguma()[i] : null;
            }
            else if (mission == DefineEnum.GAMEINFO_MIS.TAURUS)
            {
                int i = PModUtil.GetTexOusiIndex(clearMonoNameIdx[0]);
                return i >= 0 ? startsObj._uiCommon.GetTexOusi()[i] : null;
            }
            return null;
        }
    }
}
