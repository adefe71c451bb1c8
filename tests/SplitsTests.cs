using System.Collections.Generic;
using System.IO;
using System.Linq;
using PMod.Gameplay;
using PMod.Overworld;
using PMod.Save;
using PMod.Splits;
using Xunit;

namespace PMod.Tests {
  public class SplitsTests {
    /// <summary>
    /// The splits of the run being or last played, each as "id@igt/control".
    /// </summary>
    private static List<string> Splits() {
      return SingletonMonoBehaviour<PModOverworld>.Instance.LastPlayedSplits().splits
        .Select(s => $"{s.id}@{s.time.igtFrames}/{s.time.controlFrames}").ToList();
    }

    /// <summary>
    /// The player writes customSplits.txt and picks the CUSTOM collection in the options.
    /// </summary>
    private static void UseCustomSplits(TestGame t, string file) {
      File.WriteAllText(Path.Combine(t.saveFolder, SplitConditionsDB.CUSTOM_SPLITS_FILE), file);
      var saveFile = SingletonMonoBehaviour<XmlSaveFile>.Instance;
      saveFile.saveData.modOptions.splitsCollection = SPLITS_COLL_TAG.CUSTOM;
      saveFile.UpdateModOptions();
    }

    private static GlobalWork GWork() {
      return SingletonMonoBehaviour<GlobalWork>.Instance;
    }

    /// <summary>
    /// The cells of the overworld splits table (id, time, delta a row); null when it is not shown.
    /// </summary>
    private static string[] Table(TestGame t) {
      var screen = t.Screen();
      int header = screen.IndexOf("Splits");
      return header < 0 ? null : screen.Skip(header + 1).ToArray();
    }

    [Fact]
    public void EachSplitIsTakenInOrderOnTheFirstTickItsConditionHolds() {
      using (var t = new TestGame()) {
        UseCustomSplits(t, "GAMEINFO_MIS_01\nbig\tSIZE\t12\nbutton\tOBJECT_TYPE\t7\nsecond\tOBJECT_INDEX\t2\nfar\tPOSITION\t20,0,0,0.5\n");
        t.Run("overworld", "hover MAS1", "confirm", "level MAS1 CLEAR_SIZE 50 240",
          "play 10 size 20", "play 10 move 20 0 0");
        // The ball is at the point, but the position split waits for the two before it.
        Assert.Equal(new List<string> { "big@2/2" }, Splits());
        t.Run("collect 7", "play 5");
        Assert.Equal(new List<string> { "big@2/2", "button@21/21" }, Splits());
        t.Run("collect 5", "play 1", "play 3");
        Assert.Equal(new List<string> { "big@2/2", "button@21/21", "second@26/26", "far@26/26" }, Splits());
      }
    }

    [Fact]
    public void SwirlSizesGiveOneSplitPerAreaLoadSizeAndCustomSplitsComeFromTheFile() {
      using (var t = new TestGame()) {
        t.Run("overworld", "hover MAS8", "confirm", "level MAS8 CLEAR_SIZE 3000 600", "play 20 size 2010");
        Assert.Equal(new List<string> { "5m@5/5", "10m@10/10", "20m@20/20" }, Splits());
        // The player picks CUSTOM in the save file, with no splits file yet.
        var save = Path.Combine(t.saveFolder, "PModSave.xml");
        File.WriteAllText(save, File.ReadAllText(save).Replace("<splitsCollection>SWIRL_SIZES<", "<splitsCollection>CUSTOM<"));
        t.Start();
        t.Run("overworld", "hover MAS8", "confirm", "level MAS8 CLEAR_SIZE 3000 600", "play 20 size 2010");
        Assert.Empty(Splits());
        File.WriteAllText(Path.Combine(t.saveFolder, "customSplits.txt"), "GAMEINFO_MIS_08\nhalf\tSIZE\t1000\n");
        t.Start();
        t.Run("overworld", "hover MAS8", "confirm", "level MAS8 CLEAR_SIZE 3000 600", "play 20 size 2010");
        Assert.Equal(new List<string> { "half@10/10" }, Splits());
      }
    }

    [Fact]
    public void TheOverworldTableShowsTheRunAgainstItsComparison() {
      using (var t = new TestGame()) {
        t.Run("overworld", "hover MAS2", "y", "confirm", "level MAS2 CLEAR_SIZE 50 240",
          "play 10 size 20", "play 20 size 40", "play 10 size 50", "play 1", "exit", "overworld");
        // A first valid completion, with nothing to compare against, shows itself in grey.
        var grey = new[] { "20cm", "<color=grey>00.33</color>", "<color=grey>--</color>",
          "40cm", "<color=grey>01.00</color>", "<color=grey>--</color>" };
        Assert.Equal(grey, Table(t));
        // Ten frames lost to the first split, five gained back by the second after a boost.
        t.Run("hover MAS2", "confirm", "level MAS2 CLEAR_SIZE 50 240",
          "play 20 size 20", "play 5 size 40 boost", "play 10 size 50", "play 1", "exit", "overworld");
        Assert.Equal(new[] { "20cm", "00.67", "<color=red>+00.33</color>",
          "40cm", "<color=red>00.83 (DQ)</color>", "<color=green>-00.17</color>" }, Table(t));
        // Another session: the saved comparison alone, in grey; a run with none has no table.
        t.Start();
        t.Run("overworld", "hover MAS2", "y");
        Assert.Equal(grey, Table(t));
        t.Run("hover MAS1");
        Assert.Null(Table(t));
      }
    }

    [Fact]
    public void EachSplitComparesInTheFramesItsComparisonNamesAndANewPbStillShowsItsDeltasAgainstTheOldOne() {
      using (var t = new TestGame()) {
        UseCustomSplits(t, "GAMEINFO_MIS_02\nsmall\tSIZE\t20\nmiddle\tSIZE\t40\tCONTROL\nend\tSIZE\t45\tIGT\n");
        // The first run spends ten frames frozen, out of the player's control.
        t.Run("overworld", "hover MAS2", "confirm", "level MAS2 CLEAR_SIZE 50 240");
        GWork().u8SwFreeze = 1;
        t.Run("play 10");
        GWork().u8SwFreeze = 0;
        t.Run("play 10 size 20", "play 20 size 40", "play 10 size 50", "play 1", "exit");
        Assert.Equal(new List<string> { "small@20/10", "middle@40/30", "end@45/35" }, Splits());
        Assert.Contains("scene loaded: UI_GameBreak", t.Run("overworld", "hover MAS2", "confirm", "level MAS2 CLEAR_SIZE 50 240",
          "play 15 size 20", "play 20 size 40", "play 5 size 50", "play 1", "exit"));
        t.Run("overworld");
        // middle is 5 frames ahead in game time but 5 behind in control frames.
        Assert.Equal(new[] { "small", "00.50", "<color=green>-00.17</color>", "middle", "01.17", "<color=red>+00.17</color>",
          "end", "01.27", "<color=green>-00.23</color>" }, Table(t));
      }
    }

    [Fact]
    public void EachSplitsCollectionKeepsItsOwnComparison() {
      using (var t = new TestGame()) {
        var play = new[] { "overworld", "hover MAS7", "confirm", "level MAS7 CLEAR_SIZE 1200 600", "play 30 size 1300 clear", "play 1", "exit", "overworld", "hover MAS7" };
        t.Run(play);
        var sizes = new[] { "3m", "<color=grey>00.23</color>", "<color=grey>--</color>", "6m", "<color=grey>00.47</color>",
          "<color=grey>--</color>", "10m", "<color=grey>00.80</color>", "<color=grey>--</color>" };
        Assert.Equal(sizes, Table(t));
        // The player switches to CUSTOM in the save file: the run has no comparison there yet.
        File.WriteAllText(Path.Combine(t.saveFolder, "customSplits.txt"), "GAMEINFO_MIS_07\nmid\tSIZE\t650\n");
        var save = Path.Combine(t.saveFolder, "PModSave.xml");
        File.WriteAllText(save, File.ReadAllText(save).Replace("<splitsCollection>SWIRL_SIZES<", "<splitsCollection>CUSTOM<"));
        t.Start();
        play[4] = "play 20 size 1300 clear"; // a new PB
        t.Run(play);
        var mid = new[] { "mid", "<color=grey>00.33</color>", "<color=grey>--</color>" };
        Assert.Equal(mid, Table(t));
        t.Start();
        t.Run("overworld", "hover MAS7");
        Assert.Equal(mid, Table(t));
        File.WriteAllText(save, File.ReadAllText(save).Replace("<splitsCollection>CUSTOM<", "<splitsCollection>SWIRL_SIZES<"));
        t.Start();
        t.Run("overworld", "hover MAS7");
        Assert.Equal(sizes, Table(t));
      }
    }

    [Fact]
    public void CustomSplitsAreReadPerRunAndCategoryAndRereadWhenTheOptionsChange() {
      using (var t = new TestGame()) {
        UseCustomSplits(t, "GAMEINFO_MIS_01\nany\tSIZE\t14\n");
        t.Run("overworld", "hover MAS1", "confirm", "level MAS1 CLEAR_SIZE 50 240", "play 10 size 20", "exit");
        Assert.Equal(new List<string> { "any@4/4" }, Splits());
        // The player rewrites the file: two runs, Any% of Make a Star 1 no longer among them.
        UseCustomSplits(t, "GAMEINFO_MIS_02\nx\tSIZE\t30\n\nGAMEINFO_MIS_01\tNO_BOOST\nnb\tSIZE\t12\n");
        t.Run("overworld", "hover MAS1", "confirm", "level MAS1 CLEAR_SIZE 50 240", "play 10 size 55", "play 1", "exit", "overworld");
        Assert.Empty(Splits());
        Assert.Null(Table(t));
        t.Run("hover MAS1", "y", "confirm", "level MAS1 CLEAR_SIZE 50 240", "play 10 size 20", "exit");
        Assert.Equal(new List<string> { "nb@2/2" }, Splits());
      }
    }

    [Fact]
    public void The1438CategoriesRequireTheirRoutesPropsAndSetTheCousins() {
      using (var t = new TestGame()) {
        t.Run("option CATEGORY_GROUP 2", "option SPAWN_COUSINS 1", "overworld", "hover MAS1");
        Assert.Contains("Make a Star 1 - First Run (1438)", t.Screen());
        Assert.Contains("cousins: False", t.Run("confirm", "level MAS1 CLEAR_SIZE 50 240"));
        var runState = SingletonMonoBehaviour<PModGameplay>.Instance.CurrentRunState();
        t.Run("collect 1", "play 10 size 55");
        Assert.False(runState.completed);
        Assert.Equal(new[] { "<color=red>Die</color>", "<color=green>Eraser</color>" }, t.Run("pause").Split('\n')
          .Where(l => l.Contains("<color=")).Select(l => l.Trim().Substring(2)));
        t.Run("unpause", "collect 2", "play 1");
        Assert.True(runState.completed);
        // The eraser falls off the ball: the category is no longer complete.
        GWork().dicCollectedProps[0][1] = 0;
        t.Run("play 1");
        Assert.False(runState.completed);
        Assert.Contains("scene loaded: UI_MainMenu", t.Run("exit"));
        t.Run("overworld", "hover MAS1");
        Assert.Contains("<color=red>Eraser</color>", t.Screen());
        Assert.Contains("<color=green>Die</color>", t.Screen());
        // The other routes spawn the cousins even with the option off; Kintaro's holds only Ursa's 472.
        t.Run("option SPAWN_COUSINS 0", "hover URSA");
        var names = new List<string>();
        for (int i = 0; i < 8; i++) names.AddRange(t.Run("y").Split('\n').Where(l => l.Contains("| Ursa Major - ")).Select(l => l.Trim()));
        Assert.Contains("| Ursa Major - Kintaro Bear (1438)", names);
        Assert.DoesNotContain("| Ursa Major - Holy Cow (1438)", names);
        while (!t.Screen().Contains("Ursa Major - Kintaro Bear (1438)")) t.Run("y");
        Assert.Contains("Kintaro Bear", t.Screen());
        Assert.Contains("cousins: True", t.Run("confirm", "level URSA CLEAR_SIZE 50 240"));
        t.Run("exit", "overworld", "hover TAURUS");
        while (!t.Screen().Contains("Taurus - Holy Cow (1438)")) t.Run("y");
        Assert.Contains("Holy Cow", t.Screen());
        Assert.Contains("cousins: True", t.Run("confirm", "level TAURUS CLEAR_SIZE 50 240"));
        t.Run("exit", "overworld", "hover MAS2");
        Assert.Contains("Make a Star 2 - Second Run (1438)", t.Screen());
        Assert.Contains("cousins: True", t.Run("confirm", "level MAS2 CLEAR_SIZE 50 240"));
      }
    }
  }
}
