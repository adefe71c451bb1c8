/*
 * Runs the mod's one-time start-up. Inside DebugUtil.ExceptionLog it reads the Instance of each
 * mod singleton in a fixed order, then has the XML save file apply mod options. Afterwards it logs
 * a completion banner and sets a flag so that later calls return at once.
 */
using UnityEngine;

using PMod.Overworld;
using PMod.Overworld.UI;
using PMod.Gameplay;
using PMod.Routes;
using PMod.Save;
using PMod.Stats;
using PMod.UI;
using PMod.Debug;
using PMod.Simulation;

namespace PMod {
  internal class PModInit: SingletonMonoBehaviour<PModInit> {

    private bool didInit = false;

    public void InitModObjects() {
      // Repeat calls are ignored once a first pass has finished.
      if (didInit) return;
      DebugUtil.ExceptionLog(
        () => {
          // These locals are never used after they are assigned; only the Instance reads matter,
          // and they run in the order listed.
          var xmlSaveFile = SingletonMonoBehaviour<XmlSaveFile>.Instance;
          var eventBus = SingletonMonoBehaviour<EventBus>.Instance;
          var sumOfIlsDisplay = SingletonMonoBehaviour<SumOfIlsDisplay>.Instance;
          var pStrings = SingletonMonoBehaviour<PModStrings>.Instance;
          var ilStatsManager = SingletonMonoBehaviour<ILStatsManager>.Instance;
          var globalHotkeys = SingletonMonoBehaviour<PModGlobalHotkeys>.Instance;
          var pModGameplay = SingletonMonoBehaviour<PModGameplay>.Instance;
          var uiHelper = SingletonMonoBehaviour<UIHelper>.Instance;
          var categoryDisplay = SingletonMonoBehaviour<CategoryDisplay>.Instance;
          var debugValues = SingletonMonoBehaviour<DebugValues>.Instance;
          var debugOverlay = SingletonMonoBehaviour<DebugOverlay>.Instance;
          var modOptionsSave = SingletonMonoBehaviour<ModOptionsSave>.Instance;
          var overworldUIManager = SingletonMonoBehaviour<OverworldUIManager>.Instance;
          var pauseMenuObjectList = SingletonMonoBehaviour<PauseMenuObjectList>.Instance;
          var importPbManager = SingletonMonoBehaviour<ImportPbManager>.Instance;
          var routeLoader = SingletonMonoBehaviour<RouteLoader>.Instance;
          var gameOptionsSave = SingletonMonoBehaviour<GameOptionsSave>.Instance;
          var saveStateManager = SingletonMonoBehaviour<SaveStateManager>.Instance;
          var replayManager = SingletonMonoBehaviour<ReplayManager>.Instance;

          // This runs after every Instance above has been read.
          xmlSaveFile.UpdateModOptions();
        }
      );
      DebugUtil.DebugLog("\n\n=========COMPLETED MOD INIT=========\n\n");
      // The flag is set only after ExceptionLog and the banner log have returned.
      didInit = true;
    }
  }
}
