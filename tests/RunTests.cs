/*
 * Tests a run from the category a level is started in through to what gets saved. Each test drives
 * a TestGame with script commands, which play frames, set the size and collect objects. It then
 * checks the run state, scores and statistics that the gameplay and stats singletons expose.
 * Level() and Clear() are shared helpers that pick a category and play a level, so each test only
 * spells out the frames that matter. The Clear() results show the exit leading to UI_GameBreak
 * after a new PB and to UI_MainMenu otherwise.
 */
using System.Collections.Generic;
using System.Linq;
using PMod.Category;
using PMod.Gameplay;
using PMod.Save;
using PMod.Score;
using PMod.Stats;
using Xunit;
using MIS = DefineEnum.GAMEINFO_MIS;

namespace PMod.Tests {
  public class RunTests {
    /// <summary>
    /// These getters are evaluated on every use rather than cached, so after t.Start() they never
    /// return an instance from before the restart.
    /// </summary>
    private static PModGameplay Gameplay => SingletonMonoBehaviour<PModGameplay>.Instance;
    private static RunState State => Gameplay.CurrentRunState();
    private static ILStatsManager Stats => SingletonMonoBehaviour<ILStatsManager>.Instance;
    /// <summary>
    /// Run key for Make a Star 1 in the ANY category, used for its stats, PB, history and splits.
    /// </summary>
    private static readonly RunID MAS1_ANY = new RunID(MIS.MAS1, CATEGORY_TAG.ANY);

    // Group ALL: points at the level's mission, presses Y up to the category, confirms, starts the level.
    private static void Level(TestGame t, CATEGORY_TAG category, string level) {
      // Category group 0 is selected first so that Y cycles through every category. Only the first
      // word of `level` (the mission) is passed to hover, because the rest is level arguments.
      t.Run("option CATEGORY_GROUP 0", "overworld", "hover " + level.Split(' ')[0]);
      // The loop is capped at 40 presses, and the assert after it turns a category that can't be
      // reached into a failure instead of an endless loop.
      for (int i = 0; i < 40 && Gameplay.ActiveCategoryTag() != category; i++) t.Run("y");
      Assert.Equal(category, Gameplay.ActiveCategoryTag());
      t.Run("confirm", "level " + level);
    }

    // Make a Star 1: 15cm, then the goal on the tick before `frames`, so the time is `frames`.
    private static string Clear(TestGame t, CATEGORY_TAG category, int frames) {
      // Time trace for frames = 100: 98 frames end at 15cm, which is the split later read as
      // GetTime(1) = 98. One frame at 50cm reaches the goal at frame 99. One more frame makes the
      // time 100.
      Level(t, category, "MAS1 CLEAR_SIZE 50");
      return t.Run("play " + (frames - 2) + " size 15", "play 1 size 50", "play 1", "exit");
    }

    /// <summary>
    /// The cast throws if the score is not a TimeScore, so a wrong score type fails the test.
    /// </summary>
    private static int Frames(AbstractScore score) => ((TimeScore)score).igtFrames;

    [Fact]
    public void ClearSizeThemeObjectAndClearObjectGoalsCompleteTheRunOnlyOnceReached() {
      using (var t = new TestGame()) {
        // The ANY category completes on the mission's own clear size of 50.
        Level(t, CATEGORY_TAG.ANY, "MAS1 CLEAR_SIZE 50");
        // 49cm is one short of the goal, so the run stays incomplete after 10 frames.
        t.Run("play 10 size 49");
        Assert.False(State.completed);
        t.Run("play 1 size 50");
        Assert.True(State.completed);
        // THEME_OBJECTS_GOAL needs 20 theme objects and THEME_OBJECTS_ALL needs 60. Each one is
        // checked at one object short of its goal and then at the goal.
        foreach (var (category, goal) in new[] { (CATEGORY_TAG.THEME_OBJECTS_GOAL, 20), (CATEGORY_TAG.THEME_OBJECTS_ALL, 60) }) {
          Level(t, category, "CANCER THEME_OBJECTS");
          t.Run("collect 5 " + (goal - 1) + " theme", "play 1");
          Assert.False(State.completed);
          t.Run("collect 5 1 theme", "play 1");
          Assert.True(State.completed);
        }
        // MAX_SIZE on a clear-object mission completes on the clear object and not on size, even
        // at 900cm.
        Level(t, CATEGORY_TAG.MAX_SIZE, "URSA CLEAR_OBJECTS");
        t.Run("play 1 size 900");
        Assert.False(State.completed);
        t.Run("play 1 clearobj");
        Assert.True(State.completed);
        // One cousin's category: only that cousin (472) clears, not the mission's clear object.
        Level(t, CATEGORY_TAG.ANY_URSA_KINTARO, "URSA CLEAR_OBJECTS");
        // Collecting a different object (471) and the mission's clear object both leave this
        // category incomplete.
        t.Run("collect 471", "play 1 clearobj");
        Assert.False(State.completed);
        t.Run("collect 472", "play 1");
        Assert.True(State.completed);
        // North Star: (1000 - rating) * 10 <= size in mm, here from 500cm.
        Level(t, CATEGORY_TAG.MAX_SIZE, "NORTH_STAR NORTH_STAR");
        // 499cm is 4990mm, just under the threshold, so the run stays incomplete.
        t.Run("play 1 size 499");
        Assert.False(State.completed);
        t.Run("play 1 size 500");
        Assert.True(State.completed);
      }
    }

    [Fact]
    public void MaxSizeStaysCompleteWhileMinObjectTypesLosesCompletionWhenTheGoalFails() {
      using (var t = new TestGame()) {
        Level(t, CATEGORY_TAG.MAX_SIZE, "MAS1 CLEAR_SIZE 50");
        // The size drops back to 40 after the goal, and MAX_SIZE stays complete.
        t.Run("play 5 size 50", "play 1 size 40");
        Assert.True(State.completed);
        // MIN_OBJECT_TYPES follows the goal on every tick. Completion is lost below 50cm and comes
        // back on reaching 50 again.
        Level(t, CATEGORY_TAG.MIN_OBJECT_TYPES, "MAS1 CLEAR_SIZE 50");
        t.Run("play 5 size 50");
        Assert.True(State.completed);
        t.Run("play 1 size 40");
        Assert.False(State.completed);
        t.Run("play 1 size 50");
        Assert.True(State.completed);
      }
    }

    [Fact]
    public void EndlessRunsUseTheEndlessTimerAndCompleteAtTheMissionsGoalOrAtOnceOnAnEternalMission() {
      using (var t = new TestGame()) {
        Level(t, CATEGORY_TAG.ENDLESS, "MAS1 CLEAR_SIZE 50");
        // The endless timer is in use as soon as the ENDLESS level starts, before any frame is
        // played.
        Assert.True(Gameplay.UseEndlessTimer());
        t.Run("play 5 size 49");
        Assert.False(State.completed);
        t.Run("play 1 size 50");
        Assert.True(State.completed);
        // On an eternal mission ENDLESS_OTHER completes on its first frame.
        Level(t, CATEGORY_TAG.ENDLESS_OTHER, "ETERNAL1 ETERNAL");
        Assert.True(Gameplay.UseEndlessTimer());
        t.Run("play 1");
        Assert.True(State.completed);
      }
    }

    [Fact]
    public void TheEternalRingRunCompletesOnARingAndNotOnTheMissionsOwnClear() {
      using (var t = new TestGame()) {
        Level(t, CATEGORY_TAG.ETERNAL2_RING, "ETERNAL2 ETERNAL");
        // Object 54 and a size of 3000 both leave the ring category incomplete. Only object 53
        // completes it.
        t.Run("collect 54", "play 5 size 3000");
        Assert.False(State.completed);
        t.Run("collect 53", "play 1");
        Assert.True(State.completed);
      }
    }

    [Fact]
    public void ANoBoostRunThatBoostsIsDisqualifiedForGoodFromThatTickButNotAfterItsClearNorInAnyPct() {
      using (var t = new TestGame()) {
        Level(t, CATEGORY_TAG.NO_BOOST, "MAS1 CLEAR_SIZE 50");
        t.Run("play 10");
        Assert.False(State.dq);
        // Frames 1 to 10 have no boost, so the first boost lands on frame 11, and that frame
        // becomes dqTime. The later boost at frames 26 to 28 doesn't move it.
        t.Run("play 5 boost", "play 10", "play 3 boost");
        Assert.True(State.dq);
        Assert.Equal(11, State.dqTime.igtFrames);
        t.Run("play 5 size 50");
        Assert.True(State.completed);
        // The run completes after the DQ but does not count as a valid completion.
        Assert.False(State.IsValidCompletion());

        Level(t, CATEGORY_TAG.NO_BOOST, "MAS1 CLEAR_SIZE 50");
        // A boost after the clear doesn't disqualify the run.
        t.Run("play 5 size 50", "play 5 boost");
        Assert.True(State.IsValidCompletion());
        Level(t, CATEGORY_TAG.ANY, "MAS1 CLEAR_SIZE 50");
        // Categories other than NO_BOOST ignore boosting.
        t.Run("play 5 boost");
        Assert.False(State.dq);
      }
    }

    [Fact]
    public void ScoresStartOnTheTickAfterTheGoalKeepTheBestCountEachWayAndStartAfreshEachLevel() {
      using (var t = new TestGame()) {
        Level(t, CATEGORY_TAG.MAX_OBJECTS, "MAS1 CLEAR_SIZE 50");
        // The goal is reached on frame 10. The time score and the run's score are still null on
        // that tick.
        t.Run("collect 5 2", "play 9", "play 1 size 50");
        Assert.Null(Gameplay.CurrentTimeScore());
        Assert.Null(State.score);
        // The time score starts on frame 11. Collecting 3 more objects then 1 more takes the count
        // from 2 to 6, reached on frame 13.
        t.Run("play 1", "collect 7 3", "play 1", "collect 9", "play 1");
        Assert.Equal(11, Gameplay.CurrentTimeScore().igtFrames);
        var most = (CountScore)State.score;
        Assert.Equal((SCORE_TAG.COUNT_MAX, 6, 13), (most.tag, most.count, most.frames.Value));
        // The minimum count stays at the 2 objects held when the goal was met.
        Assert.Equal(2, Gameplay.CurrentMinObjectsScore().count);
        Level(t, CATEGORY_TAG.MAX_OBJECTS, "MAS1 CLEAR_SIZE 50");
        t.Run("play 1");
        // A new level starts with no max objects score, even though the last run had one.
        Assert.Null(Gameplay.CurrentMaxObjectsScore());
      }
    }

    [Fact]
    public void TheTimerFollowsTheTimerFormatOptionAndTurnsRedOnceDisqualified() {
      using (var t = new TestGame()) {
        Level(t, CATEGORY_TAG.NO_BOOST, "MAS1 CLEAR_SIZE 50");
        // 45 frames read 01.50, which shows 30 frames per second in this format.
        Assert.Contains("timer: 01.50", t.Run("play 45"));
        t.Run("option TIMER_FORMAT 2");
        // After 60 frames in all, format 2 shows 02.0, with one fewer decimal place.
        Assert.Contains("timer: 02.0", t.Run("play 15"));
        t.Run("option TIMER_FORMAT 1");
        // Format 1 shows 1860 frames (62 seconds) as 1:02. The carriage return is removed so the
        // newline check also passes on Windows line endings.
        Assert.Contains("timer: 1:02\n", t.Run("play 1800").Replace("\r", ""));
        // The boost disqualifies the NO_BOOST run, and the timer text is wrapped in red from that
        // tick.
        Assert.Contains("timer: <color=red>1:02</color>", t.Run("play 1 boost"));
      }
    }

    [Fact]
    public void TheExitCountsEveryAttemptWithItsPlaytimeButOnlyAValidClearAsAClearAndAScore() {
      using (var t = new TestGame()) {
        Level(t, CATEGORY_TAG.ANY, "MAS1 CLEAR_SIZE 50");
        // An attempt that is not cleared still goes back to the main menu when it exits.
        Assert.Contains("scene loaded: UI_MainMenu", t.Run("play 60", "exit"));
        Level(t, CATEGORY_TAG.NO_BOOST, "MAS1 CLEAR_SIZE 50");
        // A NO_BOOST attempt that boosts and then clears leads to the main menu as well, because
        // its clear is not valid.
        Assert.Contains("scene loaded: UI_MainMenu", t.Run("play 5 boost", "play 10 size 50", "play 1", "exit"));
        Assert.Contains("scene loaded: UI_GameBreak", Clear(t, CATEGORY_TAG.ANY, 30));

        var saves = SingletonMonoBehaviour<ILStatsSave>.Instance;
        var any = saves.FindILStat(MAS1_ANY);
        // Playtime for ANY adds up both attempts: 60 frames from the abandoned run plus 30 from
        // the clear makes 90. Only the clear counts as a completion and sets the PB.
        Assert.Equal((2, 1, 90, 30), (any.attempts, any.completions, any.playtimeFrames, Frames(any.pbScore)));
        var noBoost = saves.FindILStat(new RunID(MIS.MAS1, CATEGORY_TAG.NO_BOOST));
        // The NO_BOOST attempt lasted 5 + 10 + 1 = 16 frames and is counted with no clear and no
        // PB.
        Assert.Equal((1, 0, 16), (noBoost.attempts, noBoost.completions, noBoost.playtimeFrames));
        Assert.Null(noBoost.pbScore);
        // Only the valid ANY clear goes into the score history, and it is stored with attempt
        // number 2.
        var history = SingletonMonoBehaviour<XmlSaveFile>.Instance.saveData.scoreHistory.runHistories.Single();
        Assert.Equal(MAS1_ANY, history.runId);
        Assert.Equal(new[] { (30, 2) }, history.entries.Select(e => (Frames(e.score), e.attempt)));
      }
    }

    [Fact]
    public void ANewPbReplacesTheOldOneWhichStaysAtHandAsTheOverwrittenPbAndTheLastRunsPbBefore() {
      using (var t = new TestGame()) {
        // The first clear has no earlier PB, so there is no overwritten score and no PB from
        // before the last mission.
        Assert.Contains("scene loaded: UI_GameBreak", Clear(t, CATEGORY_TAG.ANY, 100));
        Assert.Null(Stats.GetOverwrittenPbScore());
        Assert.Null(Stats.PbScoreBeforeLastMission(MAS1_ANY));
        // A slower 120-frame clear leaves the 100-frame PB in place.
        Assert.Contains("scene loaded: UI_MainMenu", Clear(t, CATEGORY_TAG.ANY, 120));
        Assert.Equal(100, Frames(Stats.PbScore(MAS1_ANY)));
        Assert.Contains("scene loaded: UI_GameBreak", Clear(t, CATEGORY_TAG.ANY, 80));
        Assert.Equal(80, Frames(Stats.PbScore(MAS1_ANY)));
        // The 80-frame PB keeps the replaced 100-frame score as both the overwritten PB and the PB
        // from before the last mission.
        Assert.Equal(100, Frames(Gameplay.OverwrittenPBScore()));
        Assert.Equal(100, Frames(Stats.PbScoreBeforeLastMission(MAS1_ANY)));
        // A run in another category leaves the ANY PB from before its last mission at the current
        // 80 frames.
        Clear(t, CATEGORY_TAG.NO_BOOST, 90);
        Assert.Equal(80, Frames(Stats.PbScoreBeforeLastMission(MAS1_ANY)));
      }
    }

    [Fact]
    public void AnAllThemeObjectsRunIsRecordedAndShownUnderItsOwnCategoryNotTheGoals() {
      using (var t = new TestGame()) {
        Level(t, CATEGORY_TAG.THEME_OBJECTS_ALL, "CANCER THEME_OBJECTS");
        // The 60 theme objects are collected and two more frames are played. The mission is then
        // hovered so that its stats panel is on screen.
        t.Run("collect 5 60 theme", "play 2", "exit", "overworld", "hover CANCER");
        Assert.Contains("Cancer - All 60 Objects|Best|00.07|Attempts|1|Clears|1", string.Join("|", t.Screen()));
        // Nothing is recorded under the goal category for the same mission.
        Assert.Null(Stats.PbScore(new RunID(MIS.CANCER, CATEGORY_TAG.THEME_OBJECTS_GOAL)));
      }
    }

    [Fact]
    public void TheFewestObjectTypesMakeTheMinTypesPbAndItsTypeListOutlivesARestart() {
      using (var t = new TestGame()) {
        var runId = new RunID(MIS.MAS1, CATEGORY_TAG.MIN_OBJECT_TYPES);
        // Each tuple lists the object types collected and the scene expected after exit. Two types
        // set the first PB, three is worse, and one type is a new PB.
        foreach (var (collected, scene) in new[] { ("5 7", "UI_GameBreak"), ("5 7 9", "UI_MainMenu"), ("9", "UI_GameBreak") }) {
          Level(t, CATEGORY_TAG.MIN_OBJECT_TYPES, "MAS1 CLEAR_SIZE 50");
          foreach (var type in collected.Split(' ')) t.Run("collect " + type);
          Assert.Contains("scene loaded: " + scene, t.Run("play 1 size 50", "play 1", "exit"));
        }
        // Before the restart, the PB from before the last mission still lists types 5 and 7.
        Assert.Equal(new List<int> { 5, 7 }, ((CountScore)Stats.PbScoreBeforeLastMission(runId)).metadata);
        // After the restart, the PB's count and its type list come back from the save.
        t.Start();
        var pb = (CountScore)Stats.PbScore(runId);
        Assert.Equal((SCORE_TAG.COUNT_MIN, 1), (pb.tag, pb.count));
        Assert.Equal(new List<int> { 9 }, pb.metadata);
      }
    }

    [Fact]
    public void AnImportedPbReplacesEvenABetterOneAndLeadsTheFiveRowsOfTheStatsPanel() {
      using (var t = new TestGame()) {
        Clear(t, CATEGORY_TAG.ANY, 100);
        // Back opens the PB import on the hovered mission. Text that can't be read as a time is
        // shown in red.
        t.Run("overworld", "hover MAS1", "pad Back", "type 1m");
        Assert.Contains("<color=red>1m_</color>", t.Screen());
        t.Run("type <0.5");
        Assert.Contains("<color=green>10.5_</color>", t.Screen());
        // X confirms the import. 10.5 seconds at 30 frames per second is 315 frames, and this
        // replaces the better 100-frame PB.
        t.Run("pad X");
        Assert.Equal(315, Frames(Stats.PbScore(MAS1_ANY)));
        // The import counts as a second attempt and clear. The playtime of 0:00:03 comes only from
        // the 100 frames actually played.
        var rows = new[] { "Best", "10.50", "Attempts", "2", "Clears", "2", "Playtime", "0:00:03", "Sum of ILs", "<color=grey>--</color>" };
        Assert.Contains(string.Join("|", rows), string.Join("|", t.Screen()));
      }
    }

    [Fact]
    public void KingsFirstMessagesShowOncePerLevelAndOnlyWithTheOptionOn() {
      using (var t = new TestGame()) {
        Level(t, CATEGORY_TAG.ANY, "MAS1 CLEAR_SIZE 50");
        // The king's first messages stay hidden while the option is off.
        Assert.Contains("shown: False", t.Run("king GAMEMSG_1ST_MAKIKOMI"));
        t.Run("option KING_1ST_MSG 1");
        Assert.Contains("shown: True", t.Run("king GAMEMSG_1ST_MAKIKOMI"));
        // Each message shows only the first time in a level. Messages other than these two stay
        // hidden.
        Assert.Contains("shown: False", t.Run("king GAMEMSG_1ST_MAKIKOMI"));
        Assert.Contains("shown: True", t.Run("king GAMEMSG_1ST_KUZURE"));
        Assert.Contains("shown: False", t.Run("king GAMEMSG_1ST_REST"));
        // A new level resets which messages have been shown.
        Level(t, CATEGORY_TAG.ANY, "MAS2 CLEAR_SIZE 50");
        Assert.Contains("shown: True", t.Run("king GAMEMSG_1ST_MAKIKOMI"));
        Assert.Contains("shown: False", t.Run("king GAMEMSG_1ST_KUZURE"));
      }
    }

    [Fact]
    public void ANewPbsSplitsBecomeTheComparisonWhileTheRunJustPlayedKeepsTheOneItWasComparedAgainst() {
      using (var t = new TestGame()) {
        var splits = SingletonMonoBehaviour<SplitsSave>.Instance;
        Clear(t, CATEGORY_TAG.ANY, 100);
        // The first clear had no PB to compare against.
        Assert.Null(splits.GetLastComparisonSplits(MAS1_ANY));
        Clear(t, CATEGORY_TAG.ANY, 120);
        // The 120-frame run was compared against the 100-frame PB, whose 15cm split was at 98
        // frames.
        Assert.Equal(98, splits.GetLastComparisonSplits(MAS1_ANY).GetTime(1).igtFrames);
        Clear(t, CATEGORY_TAG.ANY, 80);
        // The new 80-frame PB still reports the 98-frame splits it was compared against.
        Assert.Equal(98, splits.GetLastComparisonSplits(MAS1_ANY).GetTime(1).igtFrames);
        t.Run("overworld", "hover MAS1");
        // The hover panel shows the new 78-frame split (02.60) and its difference from 98 frames,
        // which is -20 frames or -00.67.
        Assert.Contains("15cm|02.60|<color=green>-00.67</color>", string.Join("|", t.Screen()));
        t.Start();
        // After a restart the last comparison is the PB's own 78-frame split, read from a freshly
        // fetched singleton.
        Assert.Equal(78, SingletonMonoBehaviour<SplitsSave>.Instance.GetLastComparisonSplits(MAS1_ANY).GetTime(1).igtFrames);
      }
    }
  }
}
