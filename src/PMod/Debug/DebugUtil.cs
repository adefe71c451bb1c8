using System;

namespace PMod.Debug {
  public static class DebugUtil {
    /// <summary>
    /// A line in the engine's log.
    /// </summary>
    public static void DebugLog(string text) {
      UnityEngine.Debug.Log(text);
    }

    /// <summary>
    /// Runs the action; an exception is logged instead of thrown.
    /// </summary>
    public static void ExceptionLog(Action action) {
      try {
        action();
      } catch (Exception e) {
        DebugLog(e.ToString());
      }
    }
  }
}
