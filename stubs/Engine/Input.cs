// Stand-in for the engine's keyboard input: the host says which keys go down in a frame.
using System.Collections.Generic;

namespace UnityEngine {
  /// <summary>
  /// The values are the engine's, so a letter, digit, '.' or ';' cast to KeyCode is its key.
  /// </summary>
  public enum KeyCode {
    Backspace = 8,
    Period = 46,
    Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
    Semicolon = 59,
    A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    F6 = 287,
    F10 = 291,
  }

  public static class Input {
    internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

    /// <summary>
    /// For the host: these keys, and no others, go down in this frame (until Engine.RunFrame ends).
    /// </summary>
    public static void SetKeysDown(params KeyCode[] keys) {
      keysDown.Clear();
      keysDown.UnionWith(keys);
    }

    public static bool GetKeyDown(KeyCode key) {
      return keysDown.Contains(key);
    }
  }
}
