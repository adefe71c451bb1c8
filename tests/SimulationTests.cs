/*
 * Drives a TestGame with typed commands to check in-level behaviour: the pause menu's list of
 * collected props, savestates in the Endless category, and the RNG value and call count taken at
 * each physics start. Each test owns a TestGame in a using block, so its save folder is deleted at
 * the end. Some tests set GlobalWork fields or the module's memory directly between commands, to
 * reach states the commands don't give, then assert on screen texts or singleton fields.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using PMod.Category;
using PMod.Gameplay;
using PMod.Simulation;
using Xunit;

namespace PMod.Tests {
  public class SimulationTests {
    private static GlobalWork GWork { get { return SingletonMonoBehaviour<GlobalWork>.Instance; } }
    private static PModGameplay Gameplay { get { return SingletonMonoBehaviour<PModGameplay>.Instance; } }

    /// <summary>
    /// Starts an Endless level of Make a Star 1 (the third category of the default group) with its HUD.
    /// </summary>
    private static void StartEndlessLevel(TestGame t) {
      // Two "y" presses step from the first category of the default group to the third; the assert
      // stops the test at once if that order no longer gives Endless.
      t.Run("overworld", "hover MAS1", "y", "y", "confirm", "level MAS1", "hud");
      Assert.Equal(CATEGORY_TAG.ENDLESS, Gameplay.ActiveCategoryTag());
    }

    [Fact]
    public void PausingListsTheCollectedPropsInOrderWithRunsMergedAndANewLevelStartsAFreshList() {
      using (var t = new TestGame()) {
        // "collect 5 3" takes prop 5 three times in a row, merged into one "(x3)" entry; the later
        // single 5, set apart by a 7, stays its own entry. The heading comes last in the screen
        // texts.
        t.Run("overworld", "hover MAS1", "confirm", "level MAS1", "hud", "collect 5 3", "collect 7", "collect 5", "pause");
        Assert.Equal(new[] { "Caramel<color=red> (x3)</color>", "Button", "Caramel", "Props:" }, t.Screen());
        t.Run("unpause", "exit", "level MAS1", "hud", "pause");
        Assert.Equal(new[] { "Props:" }, t.Screen());
        t.Run("unpause", "collect 7", "pause");
        Assert.Equal(new[] { "Button", "Props:" }, t.Screen());
      }
    }

    [Fact]
    public void ThePauseListShowsTheNewestPropsAndScrollsUpToTheOldest() {
      using (var t = new TestGame()) {
        t.Run("overworld", "hover MAS1", "confirm", "level MAS1", "hud", "collect 0");
        // With prop 0 first and then 29 collects alternating 5 and 7, no two neighbours match, so
        // 30 entries stay unmerged, more than the 25 shown texts can hold, and the oldest,
        // Thumbtack, is out of view.
        t.Run(Enumerable.Range(0, 29).Select(i => i % 2 == 0 ? "collect 5" : "collect 7").ToArray());
        t.Run("pause");
        Assert.Equal(25, t.Screen().Count);
        // The newest entry, from i = 28 (even, so prop 5, Caramel), is the last one before the
        // heading.
        Assert.Equal("Caramel", t.Screen()[23]);
        Assert.DoesNotContain("Thumbtack", t.Screen());
        // Seven steps up reach the oldest entry; one step back down puts the next-oldest, the
        // Caramel from i = 0, at the top.
        t.Run(Enumerable.Repeat("pausescroll up", 7).ToArray());
        Assert.Equal("Thumbtack", t.Screen()[0]);
        t.Run("pausescroll down");
        Assert.Equal("Caramel", t.Screen()[0]);
      }
    }

    [Fact]
    public void MinObjectTypesAndFixedObjectTypesShowTheirOwnPauseLists() {
      using (var t = new TestGame()) {
        t.Run("option CATEGORY_GROUP 4", "overworld", "hover MAS1", "y", "y", "confirm");
        Assert.Equal(CATEGORY_TAG.MIN_OBJECT_TYPES, Gameplay.ActiveCategoryTag());
        t.Run("level MAS1", "hud", "collect 5 2", "collect 7", "collect 5", "pause");
        // Each prop type appears once however often it was taken, and the heading carries the
        // count of types, here 2.
        Assert.Equal(new[] { "Caramel", "Button", "Props<color=red> (2)</color>:" }, t.Screen());
        t.Run("unpause", "exit", "option CATEGORY_GROUP 2", "overworld", "hover MAS1", "confirm");
        Assert.Equal(CATEGORY_TAG._1438_FIRST_RUN, Gameplay.ActiveCategoryTag());
        t.Run("level MAS1", "hud", "collect 2", "collect 5", "pause");
        Assert.Equal(new[] { "<color=red>Eraser</color>", "<color=green>Die</color>", "Props:" }, t.Screen());
      }
    }

    [Fact]
    public void SavestatesInEndlessSaveAndRestoreTheModuleMemoryGameTimeAndArea() {
      using (var t = new TestGame()) {
        StartEndlessLevel(t);
        Assert.DoesNotContain("State saved", t.Screen());
        t.Run("collect 5", "play 30");
        GWork.playArea = 2;
        t.Run("pad R2");
        Assert.False(Gameplay.arePhysicsFrozen);
        Assert.Contains("State saved", t.Screen());
        t.Run("collect 7", "play 30");
        GWork.playArea = 3;
        t.Run("pad L2");
        Assert.False(Gameplay.arePhysicsFrozen);
        // The load rewinds time to 30 and the area to 2; the Button taken after the save leaves
        // the pause list.
        Assert.Equal(30, GWork.u32GameTime);
        Assert.Equal(2, GWork.playArea);
        t.Run("pause");
        Assert.Equal(new[] { "Caramel", "Props:" }, t.Screen().Where(s => s != "State saved"));
        t.Run("unpause");
        // The notice clears by real time: after a 2.1 s sleep, one frame is enough to remove it.
        Thread.Sleep(2100);
        t.Run("frame");
        Assert.DoesNotContain("State saved", t.Screen());
      }
    }

    [Fact]
    public void NoSavestatesOutsideEndlessOrDuringMenuInputAndLoadingOnlyInTheSavedMission() {
      using (var t = new TestGame()) {
        t.Run("overworld", "hover MAS1", "confirm", "level MAS1", "hud", "play 10", "pad L2", "pad R2");
        Assert.DoesNotContain("State saved", t.Screen());
        t.Run("exit");
        StartEndlessLevel(t);
        // A nonzero u8SwChange blocks saving; it goes back to Define.OFF before the next save.
        GWork.player[0].u8SwChange = 1;
        t.Run("pad R2");
        Assert.DoesNotContain("State saved", t.Screen());
        GWork.player[0].u8SwChange = Define.OFF;
        // The state saved in MAS1 at 10 frames isn't loaded in MAS2, where time stays 5; back in
        // MAS1 it loads and time returns to 10.
        t.Run("play 10", "pad R2", "play 10", "exit", "level MAS2", "hud", "play 5", "pad L2");
        Assert.Equal(5, GWork.u32GameTime);
        t.Run("exit", "level MAS1", "hud", "pad L2");
        Assert.Equal(10, GWork.u32GameTime);
      }
    }

    [Fact]
    public void EachPhysicsStartCapturesTheModulesRngValueAndCallCount() {
      using (var t = new TestGame()) {
        var memory = SingletonMonoBehaviour<SimulationMemory>.Instance;
        var replays = SingletonMonoBehaviour<ReplayManager>.Instance;
        var recording = typeof(ReplayManager).GetField("recordingReplay", BindingFlags.NonPublic | BindingFlags.Instance);
        // SimulationMemory finds the module's base at the first physics start.
        t.Run("overworld", "hover MAS1", "confirm", "level MAS1", "exit");
        memory.Write(SimulationValues.RNG_VALUE, BitConverter.GetBytes(12345));
        memory.Write(SimulationValues.RNG_CALLS, BitConverter.GetBytes(67));
        t.Run("level MAS1");
        // Raising the call count after the start shows the live value move to 68 while the
        // recorded initRng keeps 67; the next start captures 68.
        memory.Write(SimulationValues.RNG_CALLS, BitConverter.GetBytes(68));
        Assert.Equal("$12345/68", replays.GetSimulationRng().ToString());
        Assert.Equal("$12345/67", ((ReplayData)recording.GetValue(replays)).initRng.ToString());
        t.Run("exit", "level MAS1");
        Assert.Equal("$12345/68", ((ReplayData)recording.GetValue(replays)).initRng.ToString());
      }
    }
  }
}
