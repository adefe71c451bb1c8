/*
 * Two smoke tests of a started TestGame: one checks that a live MonoBehaviour exists for each
 * listed mod type and that PModSave.xml was written, the other runs the sample session and checks
 * that stderr holds no exception text.
 */
using System;
using System.IO;
using System.Linq;
using PMod.Debug;
using PMod.Gameplay;
using PMod.Overworld;
using PMod.Overworld.UI;
using PMod.Routes;
using PMod.Save;
using PMod.Simulation;
using PMod.Stats;
using PMod.UI;
using Xunit;

namespace PMod.Tests {
  public class StartupTests {
    [Fact]
    public void StartingTheModCreatesEveryComponentAndWritesTheSave() {
      using (var t = new TestGame()) {
        var types = new[] {
          typeof(XmlSaveFile), typeof(EventBus), typeof(SumOfIlsDisplay), typeof(PModStrings), typeof(ILStatsManager),
          typeof(PModGlobalHotkeys), typeof(PModGameplay), typeof(UIHelper), typeof(CategoryDisplay), typeof(DebugValues),
          typeof(DebugOverlay), typeof(ModOptionsSave), typeof(OverworldUIManager), typeof(PauseMenuObjectList),
          typeof(ImportPbManager), typeof(RouteLoader), typeof(GameOptionsSave), typeof(SaveStateManager), typeof(ReplayManager),
        };
        // Assert.Contains compares exact types, so only an instance of each listed type itself
        // satisfies it.
        var live = UnityEngine.Object.FindObjectsOfType<UnityEngine.MonoBehaviour>().Select(o => o.GetType()).ToList();
        Assert.All(types, type => Assert.Contains(type, live));
        Assert.True(File.Exists(Path.Combine(t.saveFolder, "PModSave.xml")));
      }
    }

    [Fact]
    public void TheSampleSessionRunsToItsEndWithoutErrors() {
      using (var t = new TestGame()) {
        var session = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "session.txt"));
        var error = new StringWriter();
        var stderr = Console.Error;
        // Standard error is captured for the check below and restored in finally, so later tests
        // write to the real stream even if Run throws.
        Console.SetError(error);
        string printed;
        try {
          printed = t.Run(session);
        } finally {
          Console.SetError(stderr);
        }
        // "xception" matches both "Exception" and "exception".
        Assert.DoesNotContain("xception", error.ToString());
        Assert.Contains("scene loaded: UI_GameBreak", printed);
      }
    }
  }
}
