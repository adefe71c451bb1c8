using System;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

using PMod.UI;

namespace PMod.Debug {
  /// <summary>
  /// Shows the active set of DEBUG_VALUEs, one a line with its name, in a HUD text during a level.
  /// </summary>
  internal class DebugOverlay: SingletonMonoBehaviour<DebugOverlay> {
    private EventBus eventBus = SingletonMonoBehaviour<EventBus>.Instance;
    private DebugValues debugValues = SingletonMonoBehaviour<DebugValues>.Instance;
    private UIHelper uiHelper = SingletonMonoBehaviour<UIHelper>.Instance;

    // The first set shows nothing, so the overlay starts hidden.
    private static readonly DEBUG_VALUE[][] valueSets = new DEBUG_VALUE[][] {
      new DEBUG_VALUE[] {},
      new DEBUG_VALUE[] {
        DEBUG_VALUE.GAME_TIME, DEBUG_VALUE.DIAM_CM, DEBUG_VALUE.VOLUME, DEBUG_VALUE.POSITION,
        DEBUG_VALUE.VELOCITY, DEBUG_VALUE.ANALOG_INPUT, DEBUG_VALUE.PLAYER_SW_CHANGE,
      },
      new DEBUG_VALUE[] {
        DEBUG_VALUE.POSITION, DEBUG_VALUE.INTERNAL_VELOCITY, DEBUG_VALUE.TARGET_POSITION,
        DEBUG_VALUE.SPEED_TOWARDS_TARGET, DEBUG_VALUE.AVG_SPEED_TOWARDS_TARGET,
      },
    };

    private int activeSet = 0;

    // Exists from the HUD start to the physics stop; the HUD is destroyed between runs.
    private Text overlayText;

    public DebugOverlay() {
      string className = GetType().ToString();
      eventBus.On(VOID_EVENT.GAME_HUD_START, className, 0, OnHudStart);
      eventBus.On(VOID_EVENT.GAME_PHYSICS_TICK, className, 0, Refresh);
      eventBus.On(VOID_EVENT.GAME_PHYSICS_STOP, className, 0, () => { overlayText = null; });
    }

    /// <summary>
    /// Moves to the next set, wrapping to the first, empty one.
    /// </summary>
    public void AdvanceValueSet() {
      activeSet = (activeSet + 1) % valueSets.Length;
      Refresh();
    }

    private void OnHudStart() {
      overlayText = uiHelper.CreateHUDText();
      overlayText.transform.position = uiHelper.GetHUDPosition(0.02f, 0.5f);
      overlayText.alignment = TextAnchor.MiddleLeft;
      overlayText.fontSize = 20;
      Refresh();
    }

    private void Refresh() {
      if (overlayText == null) return;
      overlayText.text = String.Join("\n",
          valueSets[activeSet].Select(value => value + ": " + debugValues.GetValueString(value)));
    }
  }
}
