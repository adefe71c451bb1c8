/*
 * Polls the keyboard each frame and runs the action mapped to any key pressed during that frame:
 * F6 steps the debug overlay to its next value set, and F10 flips the game's FPS display flag.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using PMod.Debug;

namespace PMod {
  internal class PModGlobalHotkeys: SingletonMonoBehaviour<PModGlobalHotkeys> {
    private EventBus eventBus = EventBus.Instance;
    private DebugGlobalHotkeys debugGlobalHotkeys = SingletonMonoBehaviour<DebugGlobalHotkeys>.Instance;
    private DebugOverlay debugOverlay = SingletonMonoBehaviour<DebugOverlay>.Instance;

    public Dictionary<KeyCode, Action> hotkeyHandlers;

    public PModGlobalHotkeys() {
      hotkeyHandlers = new Dictionary<KeyCode, Action> {
        {KeyCode.F6, OnF6},
        {KeyCode.F10, OnF10},
      };
    }

    public void Update() {
      foreach (var kvp in hotkeyHandlers) {
        if (Input.GetKeyDown(kvp.Key)) kvp.Value();
      }
    }
      
    public void OnF6() {
      debugOverlay.AdvanceValueSet();
    }
    public void OnF10() {
      // XOR with true toggles the flag on each press.
      GameDebug.canDisplayFPS ^= true;
    }
  }
}
