// Stand-in for the game's pad input: the host says which pad keys go down in a frame.
using System.Collections.Generic;

namespace MyGame {
  public class InputController : SingletonMonoBehaviour<InputController> {
    internal static readonly HashSet<InputStatus.KeyMap> keysDown = new HashSet<InputStatus.KeyMap>();

    private PadInput pad = new PadInput();

    /// <summary>
    /// For the host: these pad keys, and no others, go down in this frame (until Engine.RunFrame
    /// ends).
    /// </summary>
    public static void SetKeysDown(params InputStatus.KeyMap[] keys) {
      keysDown.Clear();
      keysDown.UnionWith(keys);
    }

    /// <summary>
    /// There is one pad, whatever the index.
    /// </summary>
    public PadInput Pad(int index) {
      return pad;
    }

    public class PadInput {
      public bool IsDown(InputStatus.KeyMap key) {
        return keysDown.Contains(key);
      }
    }
  }
}
