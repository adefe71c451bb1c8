// The game's part: it starts the mod, holds the game state and calls the mod's hooks the way the
// game does, one typed command at a time, then prints what the mod shows on screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using PMod;
using PMod.Debug;
using PMod.Gameplay;
using PMod.Overworld;
using PMod.Overworld.UI;
using PMod.Save;
using PMod.Score;
using PMod.Simulation;
using KeyMap = MyGame.InputStatus.KeyMap;

namespace Example {
  /// <summary>
  /// Drives the mod through typed commands. The constructor loads the native module and starts the
  /// mod objects. Run parses one line, Command dispatches it, and PrintScreen then echoes every
  /// visible Text. The fields hold the state that commands share: the hovered mission, the
  /// overworld UI objects, the pause menu, whether a level is running, and the next control index
  /// for collected props.
  /// </summary>
  public class Game {
    /// <summary>
    /// Signatures for two exports of the native module, which the constructor resolves once.
    /// </summary>
    private delegate void CollectProp(ushort controlIndex);
    private delegate void ResetProps();
    private readonly CollectProp stub_collect_prop;
    private readonly ResetProps stub_reset_props;

    private readonly TextWriter output;
    private GlobalWork gWork;
    private PModOverworld overworld;
    private PModGameplay gameplay;
    private StatsTable statsTable;
    private UIOujiStar oujiStar;
    private PauseMenu pauseMenu;
    private EarchObject hovered;
    /// <summary>
    /// Null until a "hover" command; "confirm" reads its Value, so confirming before any hover
    /// throws InvalidOperationException.
    /// </summary>
    private DefineEnum.GAMEINFO_MIS? hoveredMission;
    private bool inLevel = false;
    /// <summary>
    /// Starts at 1 and is only ever incremented; StartLevel empties the native prop chain but does
    /// not reset this counter.
    /// </summary>
    private int nextControlIndex = 1;

    public Game(TextWriter output) {
      this.output = output;
      // The game loads the simulation module as its plug-in before the mod starts.
      var moduleName = (string)typeof(SimulationMemory)
        .GetField("SIMULATION_MODULE_NAME", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
      // The module file name comes by reflection from a private static field of SimulationMemory,
      // so the path loaded here matches the one the mod itself uses.
      var module = NativeLibrary.Load(Path.Combine(AppContext.BaseDirectory, moduleName));
      // The module's stand-in keeps the chain of collected props that the mod walks.
      stub_collect_prop = Marshal.GetDelegateForFunctionPointer<CollectProp>(NativeLibrary.GetExport(module, "stub_collect_prop"));
      stub_reset_props = Marshal.GetDelegateForFunctionPointer<ResetProps>(NativeLibrary.GetExport(module, "stub_reset_props"));
      // The mod's objects are set up first; the three fields below then keep the singletons that
      // the commands call into.
      SingletonMonoBehaviour<PModInit>.Instance.InitModObjects();
      gWork = SingletonMonoBehaviour<GlobalWork>.Instance;
      overworld = SingletonMonoBehaviour<PModOverworld>.Instance;
      gameplay = SingletonMonoBehaviour<PModGameplay>.Instance;
    }

    /// <summary>
    /// Runs one command line, then prints the screen. Returns false for "quit".
    /// </summary>
    public bool Run(string line) {
      // RemoveEmptyEntries drops the empty pieces that repeated spaces would give, and a blank
      // line yields zero words.
      var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
      // Blank lines and lines starting with # are skipped with no echo and no screen print;
      // returning true keeps Program reading.
      if (words.Length == 0 || words[0].StartsWith("#")) return true;
      if (words[0] == "quit") return false;
      output.WriteLine("> " + line);
      Command(words[0], words.Skip(1).ToArray());
      PrintScreen();
      return true;
    }

    /// <summary>
    /// Arguments are positional. A missing one throws IndexOutOfRangeException and a bad number or
    /// enum name throws from the parser; the exception leaves Run uncaught.
    /// </summary>
    private void Command(string name, string[] args) {
      switch (name) {
        // overworld
        case "overworld":
          // Clearing inLevel lets Frame hand the pad to the PB import again. UnloadOverworld
          // destroys any earlier StartsMover, so a repeated "overworld" starts with a fresh one.
          inLevel = false;
          UnloadOverworld();
          overworld.StartOverworld(new StartsMover());
          break;
        case "planet":
          overworld.ChangePlanet(new PlanetChangeEventData { starKind = Parse<StartsMover.STAR_KIND>(args[0]) });
          break;
        case "hover":
          // Each hover makes a new EarchObject, so "leave" exits the one from the last hover;
          // "leave" before any hover passes null.
          hovered = new EarchObject();
          hoveredMission = Parse<DefineEnum.GAMEINFO_MIS>(args[0]);
          overworld.EnterEarchObject(hovered);
          overworld.HoverMission(hoveredMission.Value);
          break;
        case "leave":
          overworld.ExitEarchObject(hovered);
          break;
        case "y":
          overworld.AdvanceActiveCategory();
          break;
        case "list":
          SingletonMonoBehaviour<OverworldUIManager>.Instance.AdvanceListIndex();
          break;
        case "scroll":
          Thread.Sleep(150); // the lists take one scroll per 0.15 s at most
          SingletonMonoBehaviour<OverworldUIManager>.Instance.RightStickScroll(args[0] == "up");
          break;
        case "confirm":
          // Confirms the last hovered mission; it takes no argument.
          overworld.ConfirmMission(hoveredMission.Value);
          break;
        case "stats":
          // With any argument, advances the existing table's category, which fails if no table was
          // built or if UnloadOverworld cleared it; with none, builds a new table over a new
          // UIOujiStar.
          if (args.Length > 0) statsTable.AdvanceCategory();
          else statsTable = new StatsTable(oujiStar = new UIOujiStar());
          break;
        // input
        case "pad":
          // The setter runs inside Frame, so the keys are down for that one engine frame.
          Frame(() => MyGame.InputController.SetKeysDown(args.Select(Parse<KeyMap>).ToArray()));
          break;
        case "key":
          Frame(() => Input.SetKeysDown(args.Select(Parse<KeyCode>).ToArray()));
          output.WriteLine("  FPS display: " + GameDebug.canDisplayFPS);
          break;
        case "type":
          foreach (var c in string.Join(" ", args)) {
            // Each character takes one frame. Digits map to Alpha0 plus the digit ('7' gives
            // Alpha7), ':' to Semicolon and '<' to Backspace. Any other character becomes the
            // KeyCode equal to its lower-case code, so 'A' becomes 97, KeyCode.A, and the joining
            // space becomes 32, KeyCode.Space.
            Frame(() => Input.SetKeysDown(char.IsDigit(c) ? KeyCode.Alpha0 + (c - '0') : c == ':' ? KeyCode.Semicolon : c == '<' ? KeyCode.Backspace : (KeyCode)char.ToLower(c)));
          }
          break;
        case "frame":
          Frame(() => { });
          break;
        // a level
        case "level":
          StartLevel(args);
          break;
        case "hud":
          SingletonMonoBehaviour<EventBus>.Instance.Emit(VOID_EVENT.GAME_HUD_START);
          break;
        case "collect":
          // "theme" may appear anywhere after the name index, but if it is the second word
          // int.Parse("theme") throws.
          Collect(int.Parse(args[0]), args.Length > 1 ? int.Parse(args[1]) : 1, args.Contains("theme"));
          break;
        case "play":
          Play(int.Parse(args[0]), args.Skip(1).ToList());
          break;
        case "king":
          output.WriteLine("  king's message shown: " + gameplay.TryTriggerKing1stMessage(Parse<DefineEnum.GAMEMSG_1ST>(args[0])));
          break;
        case "pause":
          // One pause menu is reused across pauses until "exit" destroys it.
          pauseMenu = pauseMenu ?? new PauseMenu();
          pauseMenu.gameObject.SetActive(true);
          gameplay.PauseGame(pauseMenu);
          break;
        case "pausescroll":
          Thread.Sleep(50);
          SingletonMonoBehaviour<PauseMenuObjectList>.Instance.Scroll(args[0] == "down");
          break;
        case "unpause":
          // Unpausing before any pause throws, since pauseMenu is still null.
          pauseMenu.gameObject.SetActive(false);
          gameplay.UnpauseGame();
          break;
        case "exit":
          // Physics stops before the fast exit. The menu is destroyed and cleared so that the next
          // "pause" builds a new one.
          gameplay.StopPhysics();
          gameplay.FastGameplayExit();
          if (pauseMenu != null) UnityEngine.Object.DestroyImmediate(pauseMenu.gameObject);
          pauseMenu = null;
          inLevel = false;
          output.WriteLine("  results scene skipped: " + gameplay.ShouldSkipResultsScene());
          output.WriteLine("  scene loaded: " + SceneManager.lastLoadedScene);
          // The replaced PB is printed only when the exit loaded the UI_GameBreak scene.
          if (SceneManager.lastLoadedScene == "UI_GameBreak") output.WriteLine("  replaced PB: " + AbstractScore.ScoreToString(gameplay.OverwrittenPBScore()));
          break;
        // options
        case "option":
          var saveFile = SingletonMonoBehaviour<XmlSaveFile>.Instance;
          // The option field is written first, so UpdateModOptions runs with the new value.
          saveFile.saveData.modOptions.SetField(Parse<OPTION_TAG>(args[0]), int.Parse(args[1]));
          saveFile.UpdateModOptions();
          break;
        case "volume":
          SingletonMonoBehaviour<GameOptionsSave>.Instance.SaveVolume(float.Parse(args[0]), float.Parse(args[1]));
          break;
        case "present":
          var equipped = SingletonMonoBehaviour<PresentsSave>.Instance.TogglePresent(int.Parse(args[0]));
          output.WriteLine("  present toggled: " + equipped);
          break;
        default:
          output.WriteLine("  unknown command: " + name);
          break;
      }
    }

    /// <summary>
    /// One engine frame with the keys the setter puts down; in the overworld the game first hands
    /// the pad to the PB import.
    /// </summary>
    private void Frame(Action setKeys) {
      setKeys();
      // The PB import gets the pad only outside a level and once an overworld exists. It runs
      // after setKeys, so it sees this frame's keys, and before RunFrame.
      if (!inLevel && overworld.startsMover != null) {
        SingletonMonoBehaviour<ImportPbManager>.Instance.UpdatePbImport(MyGame.InputController.Instance);
      }
      Engine.RunFrame();
    }

    /// <summary>
    /// The game leaves the overworld scene, and its objects with it.
    /// </summary>
    private void UnloadOverworld() {
      // DestroyImmediate removes the objects at once rather than at the end of the frame.
      // statsTable is dropped too because it was built over oujiStar.
      if (overworld.startsMover != null) UnityEngine.Object.DestroyImmediate(overworld.startsMover.gameObject);
      if (oujiStar != null) UnityEngine.Object.DestroyImmediate(oujiStar.gameObject);
      oujiStar = null;
      statsTable = null;
    }

    /// <summary>
    /// level MISSION [GAMETYPE] [CLEAR_SIZE_CM] [TIME_LIMIT_SECONDS]
    /// </summary>
    private void StartLevel(string[] args) {
      // Defaults are CLEAR_SIZE for the game type, 0 for the clear diameter and 600 seconds for
      // the time limit.
      gWork.playMission = Parse<DefineEnum.GAMEINFO_MIS>(args[0]);
      gWork.u8GameType = args.Length > 1 ? Parse<DefineEnum.GI_GAMETYPE>(args[1]) : DefineEnum.GI_GAMETYPE.CLEAR_SIZE;
      gWork.f32ClearDiameter = args.Length > 2 ? float.Parse(args[2]) : 0;
      // Time is kept in frames at 30 a second: the default 600 s gives 18000 frames, and an
      // argument of 90 gives 2700.
      gWork.s32RemainTime = (args.Length > 3 ? int.Parse(args[3]) : 600) * 30;
      gWork.u32GameTime = 0;
      // The ball starts at 10 cm; the int field holds ten times the diameter, the same way Play
      // derives it.
      gWork.katamariDiameter[0] = gWork.ratingDiameter[0] = 10;
      gWork.katamariDiameterInt[0] = 100;
      gWork.katamariPosition = Vector3.zero;
      // Two fresh dictionaries; Collect counts only into index 0.
      gWork.dicCollectedProps = new[] { new Dictionary<int, int>(), new Dictionary<int, int>() };
      gWork.u16CatchCountB = 0;
      gWork.isGetClearMono = false;
      gWork.u8SwMainTaskClr = 0;
      gWork.player[0].oujiState[5] = 0;
      // The native prop chain is emptied along with the counts, so the two start level together.
      stub_reset_props();
      UnloadOverworld();
      inLevel = true;
      gameplay.StartPhysics();
      output.WriteLine("  cousins: " + gameplay.ShouldSpawnCousins() + ", presents: " + gameplay.ShouldSpawnPresents()
        + " " + string.Join(",", overworld.ActivePresents()) + ", bgm: " + (gameplay.CurrentBgmIndex()?.ToString() ?? "default")
        + ", ball model: " + (overworld.ActiveKatamariModel()?.ToString() ?? "default") + ", cousin: " + overworld.ActiveCousin()
        + ", starting present: " + SingletonMonoBehaviour<PresentsSave>.Instance.StartingPresentIndex()
        + ", game type: " + gameplay.ActiveCategoryGameType() + ", clock: " + gameplay.ShouldShowClock(gWork.playMission)
        + ", timer: " + gameplay.ShouldShowTimer(gWork.playMission) + ", 60s countdown: " + gameplay.ShouldAnimate60SecondCountdown()
        + ", in-game splits: " + gameplay.ShouldShowInGameSplits() + ", endless timer: " + gameplay.UseEndlessTimer());
    }

    /// <summary>
    /// collect NAME_INDEX [COUNT] [theme]: the ball picks up props, each under a new control index.
    /// </summary>
    private void Collect(int nameIndex, int count, bool theme) {
      for (int i = 0; i < count; i++) {
        // Each prop's listProp entry is named before the native chain learns of it. From a fresh
        // game, "collect 5 3" uses control indices 1, 2 and 3 and leaves the count for name 5 at
        // 3.
        int controlIndex = nextControlIndex++;
        gWork.listProp[controlIndex].u16MonoNameIdx = nameIndex;
        // TryGetValue leaves n at 0 for a name not yet seen.
        gWork.dicCollectedProps[0].TryGetValue(nameIndex, out int n);
        gWork.dicCollectedProps[0][nameIndex] = n + 1;
        if (theme) gWork.u16CatchCountB++;
        stub_collect_prop((ushort)controlIndex);
      }
    }

    /// <summary>
    /// play FRAMES [size CM] [move X Y Z] [stick X Y] [boost] [clearobj] [clear]: the ball grows
    /// evenly to the size and moves by the offset over the frames.
    /// </summary>
    private void Play(int frames, List<string> args) {
      // Each keyword's values are the words right after it, so a keyword without enough values
      // makes the parse throw.
      float startSize = gWork.katamariDiameter[0];
      int sizeAt = args.IndexOf("size"), moveAt = args.IndexOf("move"), stickAt = args.IndexOf("stick");
      float endSize = sizeAt >= 0 ? float.Parse(args[sizeAt + 1]) : startSize;
      var move = moveAt >= 0 ? new Vector3(float.Parse(args[moveAt + 1]), float.Parse(args[moveAt + 2]), float.Parse(args[moveAt + 3])) : Vector3.zero;
      var stick = new AnalogInput();
      if (stickAt >= 0) stick.leftStick = new Vector2(float.Parse(args[stickAt + 1]), float.Parse(args[stickAt + 2]));
      gWork.player[0].oujiState[5] = args.Contains("boost") ? 1 : 0;
      if (args.Contains("clearobj")) gWork.isGetClearMono = true;
      for (int f = 1; f <= frames; f++) {
        gWork.u32GameTime++;
        gWork.s32RemainTime--;
        // Linear growth that lands on endSize on the last frame: from 10 to 40 over 3 frames gives
        // 20, 30, 40.
        gWork.katamariDiameter[0] = gWork.ratingDiameter[0] = startSize + (endSize - startSize) * f / frames;
        gWork.katamariDiameterInt[0] = (int)(gWork.katamariDiameter[0] * 10);
        // Each frame adds move/frames, so after the last frame the ball is offset by move, up to
        // float rounding.
        gWork.katamariPosition = gWork.katamariPosition + move * (1f / frames);
        // The stick state goes out before each physics tick, so listeners hold this frame's input
        // during the tick.
        SingletonMonoBehaviour<EventBus>.Instance.Emit(GAME_INPUT_EVENT.GAME_SET_STICK_STATE, stick);
        gameplay.TickPhysics();
        Engine.RunFrame();
      }
      // The clear flag is set after the loop, so it affects only later commands, not the frames
      // just played.
      if (args.Contains("clear")) gWork.u8SwMainTaskClr = 1;
      // The counter is printed only when HudCounterValue yields an int.
      output.WriteLine("  timer: " + gameplay.TimerText() + (gameplay.HudCounterValue() is int counter ? ", counter: " + counter : ""));
    }

    /// <summary>
    /// Every non-empty text of an enabled Text on an active object, in the order they were made.
    /// </summary>
    public List<string> ScreenTexts() {
      // Newlines become " / " so each text fits on one output line.
      return UnityEngine.Object.FindObjectsOfType<Text>()
        .Where(t => t.enabled && t.gameObject.activeInHierarchy && !string.IsNullOrEmpty(t.text))
        .Select(t => t.text.Replace("\n", " / ")).ToList();
    }

    private void PrintScreen() {
      ScreenTexts().ForEach(text => output.WriteLine("  | " + text));
    }

    private static T Parse<T>(string value) where T : struct {
      // Case-insensitive, so "mas1" parses as MAS1; an unknown name throws ArgumentException.
      return (T)Enum.Parse(typeof(T), value, true);
    }
  }
}
