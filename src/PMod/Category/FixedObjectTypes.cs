/*
 * Base class for timed categories that require a fixed set of object types per mission. Subclasses
 * provide the per-mission index lists, and these drive completion, the Earth image and the object
 * checklists shown on Earth and in the pause menu. The lists are fetched through
 * GetMonoNameIdxLists on every call rather than cached here.
 */
using PMod.Gameplay;
using PMod.Overworld;
using PMod.Overworld.UI;
using PMod.Score;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PMod.Category
{
    public abstract class FixedObjectTypes : AbstractCategory
    {
        public override SCORE_TAG GetScoreTag()
        {
            return SCORE_TAG.TIME;
        }

        public override AbstractScore GetScore()
        {
            return gameplay.CurrentTimeScore();
        }

        public override bool CheckCompleted()
        {
            // Both conditions must hold: the base game-type rule, and, when the active mission has
            // a list, every listed type attached. A mission with no entry passes on the base rule
            // alone.
            return base.CheckCompleted() && GetMonoNameIdxLists() is var lists && gameplay.ActiveMission() is var mission && (lists.ContainsKey(mission) ? lists[mission].All(gameplay.HasObjectTypeAttached) : true);
        }

        public abstract Dictionary<DefineEnum.GAMEINFO_MIS, int[]> GetMonoNameIdxLists();

        public override Texture GetRImageMonoTexture(DefineEnum.GAMEINFO_MIS mission)
        {
            StartsMover startsObj = overworld.startsMover;
            if (startsObj == null)
            {
                return null;
            }
            var monoNameIdxLists = GetMonoNameIdxLists();
            // Missions with no fixed list get no image.
            if (!monoNameIdxLists.ContainsKey(mission))
            {
                return null;
            }
            var objectTypes = monoNameIdxLists[mission];
            if (mission == DefineEnum.GAMEINFO_MIS.URSA)
            {
                // A texture is chosen only when exactly one of the mission's required types
                // belongs to that mission's image table; zero or several matches give null.
                var cousins = PModConstants.ursaMonoNameIndices.Intersect(objectTypes).ToList();
                if (cousins.Count != 1)
                {
                    return null;
                }
                int i = PModUtil.GetTexOogumaIndex(cousins[0]);
                return i >= 0 ? startsObj._uiCommon.GetTexOoguma()[i] : null;
            }
            else if (mission == DefineEnum.GAMEINFO_MIS.TAURUS)
            {
                var cousins = PModConstants.taurusMonoNameIndices.Intersect(objectTypes).ToList();
                if (cousins.Count != 1)
                {
                    return null;
                }
                int i = PModUtil.GetTexOusiIndex(cousins[0]);
                return i >= 0 ? startsObj._uiCommon.GetTexOusi()[i] : null;
            }
            return null;
        }

        public override bool ReEnforceCompletion()
        {
            return true;
        }

        /// <summary>
        /// The listIndex is ignored, so both Earth list slots show the same checklist.
        /// </summary>
        public override ScrollableListData GetEarthScrollableListData(DefineEnum.GAMEINFO_MIS mission, int listIndex)
        {
            ScrollableListData data = new ScrollableListData();
            var monoNameIdxLists = GetMonoNameIdxLists();
            if (!monoNameIdxLists.ContainsKey(mission))
            {
                return null;
            }
            data.title = GetMonoNameIdxLists().ContainsKey(mission) ? PModStrings.GetLocalString("PMOD_038") + ":" : null;
            RunID savedRun = new RunID(mission, GetCategoryTag());
            // The progress colouring only makes sense for the run just played, so other runs get a
            // plain list of names.
            if (savedRun.Equals(overworld.LastPlayedRun()))
            {
                // Sort keys are 0 for missing types and 1 for attached ones, so missing types come
                // first. OrderBy is stable, so the list order is kept within each group. Rows are
                // coloured red for missing and green for attached.
                data.rows = monoNameIdxLists[mission].OrderBy((int idx) => gameplay.HasObjectTypeAttached(idx) ? 1 : 0).Select(FormatListObjectName).ToArray();
            }
            else
            {
                data.rows = monoNameIdxLists[mission].Select(PModStrings.GetLocalPropUniqueName).ToArray();
            }
            return data;
        }

        public override ScrollableListData GetPauseMenuListData(DefineEnum.GAMEINFO_MIS mission)
        {
            // The pause menu reuses the Earth checklist.
            return GetEarthScrollableListData(mission, 0);
        }

        private string FormatListObjectName(int u16MonoNameIdx)
        {
            return PModStrings.AddColor(
                gameplay.HasObjectTypeAttached(u16MonoNameIdx) ? Colors.GREEN : Colors.RED,
                PModStrings.GetLocalPropUniqueName(u16MonoNameIdx)
            );
        }
    }
}
