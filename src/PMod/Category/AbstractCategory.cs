/*
 * Defines the shared contract for run categories. Each subclass supplies its tag, score type,
 * display name, current score and the missions it covers, and may override completion, validity,
 * Earth textures and menu lists. Shared singletons are held in static fields, so every category
 * reads the same gameplay, overworld, stats, score-history and save state. By default, completion
 * follows the active mission's own game type, and the Earth list is built from recorded score
 * history.
 */
using PMod.Gameplay;
using PMod.Overworld;
using PMod.Overworld.UI;
using PMod.Save;
using PMod.Score;
using PMod.Stats;
using UnityEngine;
namespace PMod.Category
{
    public abstract class AbstractCategory
    {
        /// <summary>
        /// These fields are set once, when the class is first initialized, to whatever each
        /// singleton's Instance returns at that moment, and all subclasses share them.
        /// </summary>
        protected static GlobalWork gWork = SingletonMonoBehaviour<GlobalWork>.Instance;
        protected static PModGameplay gameplay = SingletonMonoBehaviour<PModGameplay>.Instance;
        protected static PModOverworld overworld = SingletonMonoBehaviour<PModOverworld>.Instance;
        protected static ILStatsManager ilStatsManager = SingletonMonoBehaviour<ILStatsManager>.Instance;
        protected static ScoreHistorySave scoreHistorySave = SingletonMonoBehaviour<ScoreHistorySave>.Instance;
        protected static XmlSaveFile saveFile = SingletonMonoBehaviour<XmlSaveFile>.Instance;

        public abstract CATEGORY_TAG GetCategoryTag();
        public abstract SCORE_TAG GetScoreTag();
        public abstract string GetName(RunID runId);
        public abstract AbstractScore GetScore();
        public abstract DefineEnum.GAMEINFO_MIS[] GetRelevantMissions();

        /// <summary>
        /// The stats manager is keyed by this mission paired with the subclass's category tag, so
        /// two categories on the same mission keep separate personal bests.
        /// </summary>
        protected AbstractScore PbScore(DefineEnum.GAMEINFO_MIS mission)
        {
            return ilStatsManager.PbScore(new RunID(mission, GetCategoryTag()));
        }

        /// <summary>
        /// Uses the same key as PbScore but asks for the best as it stood before the most recent
        /// mission, which lets callers compare the last run against the previous record.
        /// </summary>
        protected AbstractScore PbScoreBeforeLastMission(DefineEnum.GAMEINFO_MIS mission)
        {
            return ilStatsManager.PbScoreBeforeLastMission(new RunID(mission, GetCategoryTag()));
        }

        public virtual string GetBaseName()
        {
            return null;
        }

        /// <summary>
        /// Valid by default; subclasses return false to reject a run that broke a category rule.
        /// </summary>
        public virtual bool CheckValidity()
        {
            return true;
        }

        /// <summary>
        /// Completion depends on the active mission's game type. A size goal is met when the
        /// current diameter reaches the clear diameter, a theme goal by count, and a clear-object
        /// goal by attaching the object. Any other game type counts as complete.
        /// </summary>
        public virtual bool CheckCompleted()
        {
            switch (gameplay.ActiveMissionGameType())
            {
                case DefineEnum.GI_GAMETYPE.CLEAR_SIZE:
                {
                    return gameplay.CurrentDiameterCm() >= gameplay.CurrentClearDiameterCm();
                }
                case DefineEnum.GI_GAMETYPE.THEME_OBJECTS:
                {
                    return gameplay.AttachedThemeObjectCount() >= gameplay.ThemeObjectGoal();
                }
                case DefineEnum.GI_GAMETYPE.CLEAR_OBJECTS:
                {
                    return gameplay.AttachedClearObject();
                }
                case DefineEnum.GI_GAMETYPE.NORTH_STAR:
                {
                    // This is integer arithmetic on the first element of each array. For example,
                    // a ratingDiameter[0] of 400 gives (1000 - 400) * 10 = 6000, so the check
                    // passes once katamariDiameterInt[0] is 6000 or more.
                    return (1000 - (int)gWork.ratingDiameter[0]) * 10 <= gWork.katamariDiameterInt[0];
                }
                default:
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Returns false by default; FixedObjectTypes and MinObjectTypes override it to return
        /// true.
        /// </summary>
        public virtual bool ReEnforceCompletion()
        {
            return false;
        }

        // returns non-null only if the run has a specific image that should
        // be used for it on Earth, e.g. the Cousin
        public virtual Texture GetRImageMonoTexture(DefineEnum.GAMEINFO_MIS mission)
        {
            return null;
        }

        // whether the Earth menu should show sum of ILs
        public virtual bool ShowSumOfIls()
        {
            return false;
        }

        // bucket histogram
        public virtual ScrollableListData GetEarthScrollableListData(DefineEnum.GAMEINFO_MIS mission, int listIndex)
        {
            // Each early exit returns null, so callers must handle a missing list. This happens
            // when the history does not record this score type, when no default bucket exists,
            // when there are no rows, or when listIndex is neither 0 nor 1.
            SCORE_TAG tag = GetScoreTag();
            if (!scoreHistorySave.ShouldRecordScore(tag))
            {
                return null;
            }
            RunID runId = new RunID()
            {
                mission = mission,
                category = GetCategoryTag()
            };
            // Index 0 shows score history grouped into the default bucket for this score type,
            // left-aligned. Index 1 shows the most recent runs.
            if (listIndex == 0)
            {
                SCORE_BUCKET_TAG? bucketTag = ScoreHistogram.DefaultBucketTag(tag);
                if (!bucketTag.HasValue)
                {
                    return null;
                }
                string title = PModStrings.GetLocalString("PMOD_054");
                string[] rows = scoreHistorySave.GetScoreHistoryTableRows(runId, bucketTag.Value);
                if (rows != null)
                {
                    return new ScrollableListData()
                    {
                        title = title,
                        rows = rows,
                        textAlignment = TextAnchor.MiddleLeft
                    };
                }
            }
            else if (listIndex == 1)
            {
                string title = PModStrings.GetLocalString("PMOD_057");
                // The number of recent rows comes straight from the saved mod options.
                int nRunsToShow = saveFile.saveData.modOptions.recentScoresShown;
                string[] rows = scoreHistorySave.GetRecentScoreTableRows(runId, nRunsToShow);
                if (rows != null)
                {
                    return new ScrollableListData()
                    {
                        title = title,
                        rows = rows
                    };
                }
            }
            return null;
        }

        public virtual ScrollableListData GetPauseMenuListData(DefineEnum.GAMEINFO_MIS mission)
        {
            return null;
        }

        /// <summary>
        /// These null defaults mean the category supplies no value of its own; MinObjectTypes
        /// overrides both the game type and the HUD counter.
        /// </summary>
        public virtual DefineEnum.GI_GAMETYPE? GetGameType()
        {
            return default(DefineEnum.GI_GAMETYPE?);
        }

        public virtual int? GetHudCounterValue()
        {
            return default(int?);
        }

        public virtual bool? OverrideCousinSpawn()
        {
            return default(bool?);
        }
    }
}
