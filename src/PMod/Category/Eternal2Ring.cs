/*
 * A timed category for the ETERNAL2 mission that finishes once any one of four fixed object types
 * is attached, ignoring the mission's own game-type goal.
 */
using PMod.Save;
using System.Linq;
using UnityEngine;

namespace PMod.Category
{
    public class Eternal2Ring : AbstractCategory
    {
        private static DefineEnum.GAMEINFO_MIS[] eternal2 = new DefineEnum.GAMEINFO_MIS[] { DefineEnum.GAMEINFO_MIS.ETERNAL2 };
        /// <summary>
        /// Object-type indices checked against gameplay.HasObjectTypeAttached.
        /// </summary>
        private static int[] ringMonoNameIndices = new int[] { 50, 51, 52, 53 };

        public override CATEGORY_TAG GetCategoryTag()
        {
            return CATEGORY_TAG.ETERNAL2_RING;
        }

        public override string GetName(RunID runId)
        {
            return PModStrings.GetLocalString("PMOD_041");
        }

        public override DefineEnum.GAMEINFO_MIS[] GetRelevantMissions()
        {
            return eternal2;
        }

        public override Score.AbstractScore GetScore()
        {
            return gameplay.CurrentTimeScore();
        }

        public override Score.SCORE_TAG GetScoreTag()
        {
            return Score.SCORE_TAG.TIME;
        }

        public override bool CheckCompleted()
        {
            // A single match among the four indices is enough; the base CheckCompleted is not
            // called.
            return ringMonoNameIndices.Any(gameplay.HasObjectTypeAttached);
        }
    }
}
