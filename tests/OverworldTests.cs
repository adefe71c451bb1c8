/*
 * Drives the overworld through TestGame commands and checks what the mod shows there: category
 * names on the confirm prompts, the run panels, the right-hand histogram or recent-scores list,
 * prop lists, the sum of ILs, PB import and the stats table. Most tests first play levels and then
 * return with "overworld", so the asserts read what those runs left behind. Texts are matched as
 * exact strings, rich-text colour tags included.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using PMod.Category;
using PMod.Overworld;
using PMod.Save;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace PMod.Tests {
  public class OverworldTests {
    /// <summary>
    /// A cleared run of the confirmed mission (Make a Star 1) whose score is the given frames (3 or more):
    /// the clear is read on the tick after the ball reaches the goal.
    /// </summary>
    private static string[] Clear(int frames) {
      // The plays add up to the given number of ticks, (frames − 2) + 1 + 1. Judging by the scores
      // asserted below, Clear(3) scores 00.10 and Clear(30) scores 01.00.
      return new[] { "level MAS1 CLEAR_SIZE 50 240", "play " + (frames - 2), "play 1 size 55 clear", "play 1", "exit" };
    }

    private static string[] Import(string mission, string value) {
      // Back opens an import on the hovered mission, the value is typed, then X records it.
      return new[] { "hover " + mission, "pad Back", "type " + value, "pad X" };
    }

    private static int Count(TestGame t, string text) {
      // Only exact matches count; a category name counts 2 when both confirm prompts show it.
      return t.Screen().Count(s => s == text);
    }

    private static string Screen(TestGame t) {
      // The texts are joined with '|' so that one Contains can check several texts in screen
      // order.
      return string.Join("|", t.Screen());
    }

    [Fact]
    public void YCyclesTheCategoriesOfTheGroupThatCoverTheMissionOnTheConfirmPrompts() {
      using (var t = new TestGame()) {
        var changes = new List<RunID>();
        SingletonMonoBehaviour<EventBus>.Instance.On(RUN_ID_EVENT.OVERWORLD_CATEGORY_CHANGE, "test", 0, changes.Add);
        t.Run("overworld", "hover MAS1");
        Assert.Equal(2, Count(t, "Any%"));
        foreach (var name in new[] { "Any% No Boost", "Endless", "Any%" }) {
          t.Run("y");
          Assert.Equal(2, Count(t, name));
        }
        // Three presses go to No Boost, then Endless, then back to Any%. Hovering published no
        // change, since changes holds only these three.
        Assert.Equal(new[] { CATEGORY_TAG.NO_BOOST, CATEGORY_TAG.ENDLESS, CATEGORY_TAG.ANY }, changes.Select(r => r.category));
        Assert.All(changes, r => Assert.Equal(DefineEnum.GAMEINFO_MIS.MAS1, r.mission));
      }
    }

    [Fact]
    public void ACategoryThatDoesNotCoverTheNextMissionOrGroupGivesWayToTheGroupsFirstThatDoes() {
      using (var t = new TestGame()) {
        // Ursa's group starts at Kintaro Bear, and one y gives Bear Cub, which the next assert
        // shows does not carry over to MAS1.
        t.Run("overworld", "hover URSA", "y");
        Assert.Equal(2, Count(t, "Bear Cub"));
        t.Run("hover MAS1");
        Assert.Equal(2, Count(t, "Any%"));
        // On MAS1, two y presses go from Any% to No Boost to Endless. Endless also covers URSA, so
        // it stays, and the next y wraps round to Kintaro Bear.
        t.Run("y", "y", "hover URSA");
        Assert.Equal(2, Count(t, "Endless"));
        t.Run("y");
        Assert.Equal(2, Count(t, "Kintaro Bear"));
        // Other category groups start MAS1 at their own first category.
        t.Run("option CATEGORY_GROUP 2", "hover MAS1");
        Assert.Equal(2, Count(t, "First Run (1438)"));
        t.Run("option CATEGORY_GROUP 4", "hover MAS1");
        Assert.Equal(2, Count(t, "Max Size"));
      }
    }

    [Fact]
    public void ThePanelsShowThePointedRunHideOnLeaveConfirmAndPlanetChangeAndReturnForTheLastPlayedRun() {
      using (var t = new TestGame()) {
        t.Run("overworld");
        Assert.DoesNotContain("Best", t.Screen());
        t.Run("hover MAS1", "confirm");
        Assert.DoesNotContain("Best", t.Screen());
        // After a 20-tick clear, returning shows the panels for MAS1, the run last played, without
        // any hover.
        t.Run(Clear(20));
        t.Run("overworld");
        var shown = t.Screen();
        Assert.Contains("Make a Star 1 - Any%", shown);
        Assert.Contains("Best", shown);
        Assert.Contains("Splits", shown);
        Assert.Contains("Score Histogram", shown);
        Assert.Contains("Make a Star 1", shown); // the last played mission
        t.Run("planet MOON");
        Assert.DoesNotContain("Make a Star 1 - Any%", t.Screen());
        Assert.DoesNotContain("Best", t.Screen());
        Assert.DoesNotContain("Splits", t.Screen());
        Assert.DoesNotContain("Score Histogram", t.Screen());
        // MAS2 has no runs, so its Best shows but Splits and the histogram stay hidden.
        t.Run("planet EARCH", "hover MAS2");
        Assert.Contains("Make a Star 2 - Any%", t.Screen());
        Assert.Contains("Best", t.Screen());
        Assert.DoesNotContain("Splits", t.Screen());
        Assert.DoesNotContain("Score Histogram", t.Screen());
        t.Run("leave");
        Assert.DoesNotContain("Make a Star 2 - Any%", t.Screen());
        Assert.DoesNotContain("Best", t.Screen());
      }
    }

    [Fact]
    public void TheRightHandListShowsTheHistogramOrTheRecentScoresAndScrollsThem() {
      using (var t = new TestGame()) {
        t.Run("overworld", "hover MAS1", "confirm");
        // These are 28 clears of 3 to 30 ticks (00.10 to 01.00), then one more of 3 ticks. So
        // 00.10 ranks first with (x2), and 28 distinct scores fill the histogram.
        for (int frames = 3; frames <= 30; frames++) t.Run(Clear(frames));
        t.Run(Clear(3));
        t.Run("overworld");
        Assert.Contains("Score Histogram", t.Screen());
        // One-digit ranks get a padding 0 coloured #00000000, which has zero alpha; rank 28 gets
        // no padding.
        Assert.Contains("#1.  <color=#00000000>0</color>00.10 (x2)", t.Screen());
        Assert.DoesNotContain("#28.  01.00", t.Screen());
        t.Run("scroll down", "scroll down");
        Assert.DoesNotContain("#1.  <color=#00000000>0</color>00.10 (x2)", t.Screen());
        Assert.Contains("#2.  <color=#00000000>0</color>00.13", t.Screen());
        Assert.Contains("#28.  01.00", t.Screen());
        t.Run("scroll up");
        Assert.Contains("#1.  <color=#00000000>0</color>00.10 (x2)", t.Screen());

        t.Run("list");
        // These are the last five runs, oldest first: 27, 28, 29, 30 and 3 ticks, 117 ticks in
        // all, hence Total 03.90.
        Assert.Contains("Recent Scores|00.90|00.93|00.97|01.00|00.10|Clears: 5|Attempts: 5|Average: 00.77|Total: 03.90", Screen(t));
        Thread.Sleep(150);
        // In this list, scrolling changes how many scores are shown: one scroll up gives 4, and
        // the count is stored in the save's modOptions.
        t.Run("scroll up");
        Assert.Contains("Recent Scores|00.93|00.97|01.00|00.10|Clears: 4|Attempts: 4", Screen(t));
        Assert.DoesNotContain(t.Screen(), s => s.StartsWith("#"));
        var options = SingletonMonoBehaviour<XmlSaveFile>.Instance.saveData.modOptions;
        Assert.Equal(4, options.recentScoresShown);
        options.recentScoresShown = 20;
        Thread.Sleep(150);
        t.Run("scroll down");
        Assert.Contains("Clears: 20", t.Screen());
        Assert.Equal(20, options.recentScoresShown);

        t.Run("hover MAS1", "leave", "list", "hover MAS1"); // the switch is ignored while hidden
        Assert.Contains("Clears: 20", t.Screen());
        t.Run("list");
        Assert.Contains("Score Histogram", t.Screen());
      }
    }

    [Fact]
    public void CategoriesWithTheirOwnListsShowThemAndEndlessOnesNone() {
      using (var t = new TestGame()) {
        t.Run("option CATEGORY_GROUP 4", "overworld", "hover MAS1", "y", "y", "confirm");
        // Props 5 and 7 are Caramel and Button in the stub's name table, and this run becomes the
        // best.
        t.Run("level MAS1 CLEAR_SIZE 50 240", "collect 5", "collect 7", "play 10 size 55 clear", "exit", "overworld");
        Assert.Contains("Props (2):|Caramel|Button", Screen(t));
        // A new start, before any level: only the best's types.
        t.Start();
        t.Run("overworld", "hover MAS1", "y", "y");
        Assert.Contains("Props (2):|Caramel|Button", Screen(t));
        t.Run("hover MAS1", "confirm");
        t.Run("level MAS1 CLEAR_SIZE 50 240", "collect 5", "collect 8", "collect 9", "play 10 size 55 clear", "exit", "overworld");
        // This compares the run with the best: the new run's count is in green and the best's in
        // red. Props only the new run has are green, shared ones white, and ones only the best has
        // red.
        Assert.Contains("Props (<color=green>3</color>/<color=red>2</color>):|<color=green>Sweet Potato</color>|"
          + "<color=green>Matchstick</color>|<color=white>Caramel</color>|<color=red>Button</color>", Screen(t));
        t.Run("option CATEGORY_GROUP 2", "hover MAS1");
        // Group 2's MAS1 category shows its own props, indices 1 and 2, with no count.
        Assert.Contains("Props:|Eraser|Die", Screen(t));
        t.Run("y");
        Assert.Equal(2, Count(t, "Endless"));
        Assert.DoesNotContain("Props:", t.Screen());
        Assert.DoesNotContain("Eraser", t.Screen());
      }
    }

    [Fact]
    public void TheSumOfIlsShowsOnEarthAndMarksTheChangeAfterARun() {
      using (var t = new TestGame()) {
        t.Run("overworld");
        Assert.Contains("Sum of ILs = <color=grey>--</color>", t.Screen());
        // Importing 1:00 on each RTA mission gives 10:00, so there are ten of them. The bracketed
        // value is the sum shown before, --.
        foreach (var mission in PModConstants.rtaMissions) t.Run(Import(mission.ToString(), "1:00"));
        Assert.Contains("Sum of ILs = <color=green>10:00</color> <color=grey>(<color=grey>--</color>)</color>", t.Screen());
        t.Run("hover MAS1", "confirm");
        t.Run(Clear(20));
        t.Run("overworld");
        // MAS1's best becomes the 20-tick run, so nine 1:00s plus that run show as 9:00, and the
        // old 10:00 moves into the brackets.
        Assert.Contains("Sum of ILs = <color=green>9:00</color> <color=grey>(10:00)</color>", t.Screen());
        t.Run("planet MOON");
        Assert.DoesNotContain(t.Screen(), s => s.StartsWith("Sum of ILs ="));
        t.Run("planet EARCH");
        Assert.Contains("Sum of ILs = <color=green>9:00</color> <color=grey>(10:00)</color>", t.Screen());
        // Two y presses leave Any% for Endless, and the sum is hidden.
        t.Run("hover MAS1", "y", "y");
        Assert.DoesNotContain(t.Screen(), s => s.StartsWith("Sum of ILs ="));
      }
    }

    [Fact]
    public void APbTypedAfterBackIsPreviewedAndRecordedOnXOrDroppedOnBack() {
      using (var t = new TestGame()) {
        var sounds = SingletonMonoBehaviour<SoundController>.Instance.playedSE;
        t.Run("overworld", "hover MAS2", "pad Back");
        // Both prompts read Cancel Import, and the category name gives way to the import.
        Assert.Equal(2, Count(t, "Cancel Import"));
        Assert.Contains("Confirm Import", t.Screen());
        Assert.DoesNotContain("Any%", t.Screen());
        // The typed value stays red while it is not a valid time, with _ as its cursor.
        Assert.Contains("Best|<color=red>_</color>", Screen(t));
        t.Run("type 1:c");
        Assert.Contains("Best|<color=red>1:c_</color>", Screen(t));
        t.Run("pad X");
        // X on an invalid value plays game_brake and keeps the text as typed.
        Assert.Equal("game_brake", sounds.Last());
        Assert.Contains("Best|<color=red>1:c_</color>", Screen(t));
        // '<' removes the last character, so 1:c becomes 1:05.5, which is valid and turns green.
        t.Run("type <05.5");
        Assert.Contains("Best|<color=green>1:05.5_</color>", Screen(t));
        t.Run("pad X");
        // Recording the import counts one attempt and one clear and shows the time as 1:05.50; the
        // prompts go back to Import PB and Any%.
        Assert.Contains("Best|1:05.50|Attempts|1|Clears|1", Screen(t));
        Assert.Equal(2, Count(t, "Import PB"));
        Assert.Equal(2, Count(t, "Any%"));

        // Back during an import drops it, so MAS3 keeps no best and no attempts.
        t.Run("hover MAS3", "pad Back", "type 50", "pad Back");
        Assert.Contains("Best|<color=grey>--</color>|Attempts|0", Screen(t));
        Assert.Equal(2, Count(t, "Import PB"));
      }
    }

    [Fact]
    public void AnImportStartsOnlyAtAMissionAndAPlanetChangeCancelsIt() {
      using (var t = new TestGame()) {
        // Back starts nothing with no mission hovered, nor after the mission is left.
        t.Run("overworld", "pad Back");
        Assert.DoesNotContain("Cancel Import", t.Screen());
        t.Run("hover MAS2", "leave", "pad Back");
        Assert.DoesNotContain("Cancel Import", t.Screen());
        // A planet change during an import ends it without recording the typed 1.
        t.Run("hover MAS2", "pad Back", "type 1", "planet MOON");
        Assert.False(SingletonMonoBehaviour<ImportPbManager>.Instance.importingPb);
        t.Run("planet EARCH", "hover MAS2");
        Assert.Contains("Best|<color=grey>--</color>|Attempts|0", Screen(t));
        Assert.Equal(2, Count(t, "Any%"));
      }
    }

    [Fact]
    public void AnUrsaOrTaurusCategoryTiedToOneCousinShowsItsImageAndOneWithNoneHidesTheDialog() {
      using (var t = new TestGame()) {
        t.Run("overworld", "hover URSA");
        // The stub names its cousin textures ooguma0 to ooguma9 and ousi0 to ousi10, so the name
        // gives the image's index.
        var ui = SingletonMonoBehaviour<PModOverworld>.Instance.startsMover._uiCommon;
        Assert.True(ui._go_dialog.activeSelf);
        Assert.Equal("ooguma4", ui._rImage_mono.texture.name); // Kintaro Bear
        t.Run("y");
        Assert.Equal("ooguma1", ui._rImage_mono.texture.name); // Bear Cub
        t.Run("y");
        // Endless has no cousin, so the whole dialog is hidden, as it also is for Taurus's first
        // category.
        Assert.False(ui._go_dialog.activeSelf); // Endless
        t.Run("hover TAURUS");
        Assert.False(ui._go_dialog.activeSelf);
        t.Run("y");
        Assert.True(ui._go_dialog.activeSelf);
        Assert.Equal("ousi4", ui._rImage_mono.texture.name); // Holy Cow
        t.Run("option CATEGORY_GROUP 2", "hover URSA");
        Assert.Equal("ooguma0", ui._rImage_mono.texture.name); // the first 1438 run's cousin
      }
    }

    [Fact]
    public void TheStatsTableListsEachMissionInARowWithTotalsAndYCyclesAnyAndNoBoost() {
      using (var t = new TestGame()) {
        t.Run("overworld", "hover MAS1", "confirm");
        // A 40-tick run shows below as a 0:01 best and 0:00:01 of playtime.
        t.Run(Clear(40));
        t.Run("overworld", "stats");
        var screen = Screen(t);
        Assert.Contains("|Best|Playtime|Clears|Attempts|Make a Star 1|0:01|0:00:01|1|1|Make a Star 2|--|--|0|0|", screen);
        // The total best is a grey -- here even though MAS1 has a best, while playtime, clears and
        // attempts add up to MAS1's.
        Assert.Contains("|Make the Moon|--|--|0|0|Total|<color=grey>--</color>|0:00:01|1|1|Any%", screen);
        // FindObjectsOfType returns every live Text, hidden ones too, so inactive cells are
        // filtered out first.
        var cells = Object.FindObjectsOfType<Text>().Where(x => x.gameObject.activeInHierarchy).ToList();
        var mas1 = cells.Last(x => x.text == "Make a Star 1").transform.position;
        var playtime = cells.Last(x => x.text == "0:00:01" && x.transform.position.y == mas1.y).transform.position;
        var mas2 = cells.Last(x => x.text == "Make a Star 2").transform.position;
        Assert.True(playtime.x > mas1.x);
        Assert.True(mas2.y < mas1.y && mas2.x == mas1.x);
        // stats y switches the table to Any% No Boost, where MAS1 shows no run; a second press
        // returns to Any%.
        t.Run("stats y");
        Assert.Contains("|Make a Star 1|--|--|0|0|", Screen(t));
        Assert.EndsWith("|Any% No Boost", Screen(t));
        t.Run("stats y");
        Assert.Contains("|Make a Star 1|0:01|0:00:01|1|1|", Screen(t));
      }
    }
  }
}
