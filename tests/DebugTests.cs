/*
 * Drives a TestGame with scripted commands and checks the debug overlay and the F10 switch for the
 * game's FPS display. Each test opens its own TestGame in a using block, so it is disposed even
 * when an assert fails. Overlay picks the overlay out of the screen's texts, so the tests can see
 * it appear, change with each tick and disappear.
 */
using System.Linq;
using Xunit;

namespace PMod.Tests {
  public class DebugTests {
    /// <summary>
    /// Both overlay sets contain "POSITION: ", the first partway along and the second at its start,
    /// so this matches either one. It gives null while the overlay is hidden.
    /// </summary>
    private static string Overlay(TestGame t) {
      return t.Screen().FirstOrDefault(text => text.Contains("POSITION: "));
    }

    [Fact]
    public void F6CyclesTheOverlayThroughItsSetsRefreshedEachTickAndWrapsToNothing() {
      using (var t = new TestGame()) {
        t.Run("level MAS1", "hud");
        Assert.Null(Overlay(t));
        t.Run("key F6");
        Assert.StartsWith("GAME_TIME: 00.00 (0 control frames) / DIAM_CM: 10.00 / VOLUME: ", Overlay(t));
        t.Run("play 30");
        Assert.StartsWith("GAME_TIME: 01.00 (30 control frames) / ", Overlay(t));
        t.Run("key F6");
        Assert.StartsWith("POSITION: (0.00, 0.00, 0.00) / INTERNAL_VELOCITY: ", Overlay(t));
        Assert.Contains("AVG_SPEED_TOWARDS_TARGET: ", Overlay(t));
        t.Run("key F6", "play 1");
        Assert.Null(Overlay(t));
      }
    }

    [Fact]
    public void TheOverlayShowsEachValueComputedFromTheGameStateAndTheLastInput() {
      using (var t = new TestGame()) {
        t.Run("level MAS1", "hud", "key F6");
        // This is written straight into player 0's state before the tick, and PLAYER_SW_CHANGE
        // below shows that the overlay reads it.
        SingletonMonoBehaviour<GlobalWork>.Instance.player[0].u8SwChange = 3;
        t.Run("play 10 size 20 move 1 0 0 stick 0.5 -0.25");
        // Worked numbers: 10 frames at 30 a second give 00.33, and a diameter of 20 gives
        // (4/3)·π·10³ ≈ 4188.79 cm^3.
        Assert.Equal("GAME_TIME: 00.33 (10 control frames) / DIAM_CM: 20.00 / VOLUME: 4188.79 cm^3"
          + " / POSITION: (1.00, 0.00, 0.00) / VELOCITY: 10.00 / ANALOG_INPUT: L(0.50, -0.25) R(0.00, 0.00)"
          + " / PLAYER_SW_CHANGE: 3", Overlay(t));
        // The last input the game sent replaces the one before.
        t.Run("play 1");
        Assert.EndsWith("ANALOG_INPUT: L(0.00, 0.00) R(0.00, 0.00) / PLAYER_SW_CHANGE: 3", Overlay(t));
        // Towards the target (the origin): -10 a tick moving away, 0 still, +5 coming back: (-100 + 0 + 50) / 21.
        t.Run("key F6", "play 10 move -0.5 0 0");
        Assert.Equal("POSITION: (0.50, 0.00, 0.00) / INTERNAL_VELOCITY: (-5.00, 0.00, 0.00)"
          + " / TARGET_POSITION: (0.00, 0.00, 0.00) / SPEED_TOWARDS_TARGET: 5.00 / AVG_SPEED_TOWARDS_TARGET: -2.38",
          Overlay(t));
        // A new level starts the average afresh.
        t.Run("exit", "level MAS1", "hud");
        Assert.EndsWith("SPEED_TOWARDS_TARGET: 0.00 / AVG_SPEED_TOWARDS_TARGET: 0.00", Overlay(t));
      }
    }

    [Fact]
    public void F10TogglesTheGamesFpsDisplayOncePerPress() {
      using (var t = new TestGame()) {
        // GameDebug.canDisplayFPS is static and Engine.Reset leaves it as it is, so it may carry
        // over from an earlier test; both asserts are made relative to before.
        bool before = GameDebug.canDisplayFPS;
        Assert.Contains("FPS display: " + !before, t.Run("key F10"));
        Assert.Contains("FPS display: " + before, t.Run("frame", "key F10"));
      }
    }
  }
}
