/*
 * Checks the mod's text output: imported times and sizes shown back as typed, mission, category
 * and prop names, timer and size formatting with their round trips through the import parsers,
 * signed coloured deltas, the random bonk sound and exception logging. The tests needing screens
 * start a TestGame; the others call PModStrings, TimeScore, SizeScore and DebugUtil directly.
 */
using System;
using System.IO;
using System.Linq;
using PMod.Debug;
using PMod.Score;
using Xunit;

namespace PMod.Tests {
  public class StringsTests {
    /// <summary>
    /// Returns the text just after "Best"; if "Best" is missing, IndexOf gives -1 and the first
    /// text comes back.
    /// </summary>
    private static string PbShown(TestGame t) {
      var screen = t.Screen();
      return screen[screen.IndexOf("Best") + 1];
    }

    [Fact]
    public void ATimeAndASizeImportedByThePlayerComeBackInTheMissionPanelAsTyped() {
      using (var t = new TestGame()) {
        t.Run("overworld", "hover MAS1", "pad Back", "type 1:05.37", "pad X", "leave", "hover MAS1");
        Assert.Equal("1:05.37", PbShown(t));
        t.Run("option CATEGORY_GROUP 4", "overworld", "hover MAS2");
        Assert.Contains("Make a Star 2 - Max Size", t.Screen());
        t.Run("pad Back", "type 1m23cm4mm", "pad X", "leave", "hover MAS2");
        Assert.Equal("1m23cm4mm", PbShown(t));
        // A restart reads the imports back from the save folder, and each category group keeps its
        // own.
        t.Start();
        t.Run("overworld", "hover MAS2");
        Assert.Equal("1m23cm4mm", PbShown(t));
        t.Run("option CATEGORY_GROUP 1", "hover MAS1");
        Assert.Equal("1:05.37", PbShown(t));
      }
    }

    [Fact]
    public void TheOverworldAndPauseMenuShowMissionCategoryAndPropNamesAsAPlayerReadsThem() {
      using (var t = new TestGame()) {
        t.Run("overworld", "hover MAS3");
        Assert.Contains("Make a Star 3 - Any%", t.Screen());
        t.Run("y");
        Assert.Contains("Make a Star 3 - Any% No Boost", t.Screen());
        t.Run("hover URSA");
        Assert.Contains("Ursa Major - Kintaro Bear", t.Screen());
        // Every theme-object mission names its goal and its maximum, the goal never above it.
        foreach (var mission in PModConstants.themeObjectMissions) {
          // For each mission the titles of three categories are gathered; in a title ending, say,
          // "120 Objects", splitting on spaces and reversing gives "Objects" then "120".
          var titles = new[] { $"hover {mission}", "y", "y" }.SelectMany(line => { t.Run(line); return t.Screen(); }).ToList();
          var goal = titles.First(text => text.EndsWith(" Objects") && text.Contains(" - ") && !text.Contains(" - All "));
          var all = titles.First(text => text.Contains(" - All "));
          Assert.True(int.Parse(goal.Split(' ').Reverse().ElementAt(1)) <= int.Parse(all.Split(' ').Reverse().ElementAt(1)), goal + " / " + all);
        }
        t.Run("level MAS1", "hud", "play 30", "collect 5 3", "collect 7", "play 30", "pause");
        var pause = t.Screen();
        Assert.Equal(new[] { "Caramel<color=red> (x3)</color>", "Button", "Props:" }, pause);
        // No raw string keys or placeholders may reach the screen.
        Assert.DoesNotContain(t.Screen(), text => text.Contains("PMOD_") || text.Contains("MONO_NAME") || text.Contains("???"));
      }
    }

    [Fact]
    public void TwoPropsOfTheSameNameAreToldApartInTheRouteListAndOthersKeepTheirName() {
      using (var t = new TestGame()) {
        t.Run("option CATEGORY_GROUP 2", "overworld", "hover MAS8");
        var screen = t.Screen();
        Assert.Contains("Make a Star 8 - First Run (1438)", screen);
        // Two props with the same name get their number appended, while prop 5 keeps its plain
        // name.
        Assert.Contains("Ring #50", screen);
        Assert.Contains("Ring #51", screen);
        Assert.Equal("Caramel", PModStrings.GetLocalPropUniqueName(5));
      }
    }

    [Fact]
    public void FramesFormatInEachTimerFormatAndReadBackToTheSameFrames() {
      // 1961 frames = 1:05 and 11 frames; 161 frames = 5 s and 11 frames.
      Assert.Equal("1:05.37", PModStrings.ConvertFramesToString(1961));
      Assert.Equal("1:05.37", PModStrings.ConvertFramesToString(1961, TIMER_FORMAT_TAG.HUNDREDTHS));
      // Hundredths show .37 for 11 frames (0.367 s), but tenths show .3 and seconds drop the
      // fraction, so shorter formats don't round up.
      Assert.Equal("1:05.3", PModStrings.ConvertFramesToString(1961, TIMER_FORMAT_TAG.TENTHS));
      Assert.Equal("1:05", PModStrings.ConvertFramesToString(1961, TIMER_FORMAT_TAG.SECONDS));
      Assert.Equal("05.37", PModStrings.ConvertFramesToString(161));
      Assert.Equal("05.3", PModStrings.ConvertFramesToString(161, TIMER_FORMAT_TAG.TENTHS));
      Assert.Equal("05", PModStrings.ConvertFramesToString(161, TIMER_FORMAT_TAG.SECONDS));
      // Under a minute there is no minutes field; 1800 frames is exactly one minute, and 21601 is
      // twelve minutes and one frame.
      Assert.Equal("59.97", PModStrings.ConvertFramesToString(1799));
      Assert.Equal("1:00.00", PModStrings.ConvertFramesToString(1800));
      Assert.Equal("12:00.03", PModStrings.ConvertFramesToString(21601));
      // TimeScore's primary string always shows minutes and no fraction.
      Assert.Equal("0:05", new TimeScore(161).ToPrimaryString());
      // Every frame count up to 40000, over 22 minutes, must parse back to itself.
      for (int f = 0; f < 40000; f++) {
        Assert.Equal(f, TimeScore.ParseImport(PModStrings.ConvertFramesToString(f)).igtFrames);
      }
    }

    [Fact]
    public void DeltasAreSignedAndColouredBySavedTime() {
      // The sign follows the value, but the colour comes from the second argument alone: green for
      // true, red for false.
      Assert.Equal("<color=green>-01.00</color>", PModStrings.ConvertFramesToDelta(-30, true));
      Assert.Equal("<color=red>+1:05.37</color>", PModStrings.ConvertFramesToDelta(1961, false));
      Assert.Equal("<color=green>+00.03</color>", PModStrings.ConvertFramesToDelta(1, true));
      Assert.Equal("<color=red>-00.07</color>", PModStrings.ConvertFramesToDelta(-2, false));
    }

    [Fact]
    public void SizesPrintInMetresCentimetresAndMillimetresAndReadBack() {
      // Units worth zero are left out, except that zero itself prints as 0mm.
      Assert.Equal("1m23cm4mm", PModStrings.MmToString(1234));
      Assert.Equal("1m", PModStrings.MmToString(1000));
      Assert.Equal("1m4mm", PModStrings.MmToString(1004));
      Assert.Equal("5cm", PModStrings.MmToString(50));
      Assert.Equal("7mm", PModStrings.MmToString(7));
      Assert.Equal("0mm", PModStrings.MmToString(0));
      Assert.Equal("12m5cm", PModStrings.MmToString(12050));
      for (int mm = 0; mm < 100000; mm += 7) {
        Assert.Equal(PModStrings.MmToString(mm), SizeScore.ParseImport(PModStrings.MmToString(mm)).ToPrimaryString());
      }
    }

    [Fact]
    public void ARandomBonkPlaysOneOfTheFiveBonks() {
      using (var t = new TestGame()) {
        var played = SingletonMonoBehaviour<SoundController>.Instance.playedSE;
        played.Clear();
        // Each of the 200 plays must record one of the five bonks, and the sorted distinct set
        // must equal all five, so each is heard at least once.
        for (int i = 0; i < 200; i++) PModAudio.PlaySFX(SOUND.GAME_BONK_RANDOM);
        var bonks = new[] { "game_bonk_a", "game_bonk_b", "game_bonk_c", "game_bonk_d", "game_bonk_e" };
        Assert.Equal(200, played.Count);
        Assert.All(played, cue => Assert.Contains(cue, bonks));
        Assert.Equal(bonks, played.Distinct().OrderBy(cue => cue));
      }
    }

    [Fact]
    public void AnExceptionInAnActionIsLoggedNotThrown() {
      var error = new StringWriter();
      var stderr = Console.Error;
      Console.SetError(error);
      bool ran = false;
      try {
        // The throwing action is logged to stderr; the second call still running shows that
        // nothing escaped the first.
        DebugUtil.ExceptionLog(() => throw new InvalidOperationException("boom"));
        DebugUtil.ExceptionLog(() => ran = true);
      } finally {
        Console.SetError(stderr);
      }
      Assert.True(ran);
      Assert.Contains("InvalidOperationException: boom", error.ToString());
    }
  }
}
