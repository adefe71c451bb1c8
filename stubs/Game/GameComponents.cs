// Stand-ins for the game's small components and flags that the mod touches.
using UnityEngine;

public class EarchObject : MonoBehaviour {
}

public class PauseMenu : MonoBehaviour {
}

public class AttachableProp : MonoBehaviour {
}

/// <summary>
/// The key icon shown beside a prompt.
/// </summary>
public class KeyImageCheck : MonoBehaviour {
  public enum eVisibleType {
    All,
  }

  public MyGame.InputStatus.KeyMap iconKeyType;
  public eVisibleType visibleType;
}

/// <summary>
/// Fills its Text with the game's localised text while enabled.
/// </summary>
public class UITextLocalizer : MonoBehaviour {
  public void SetEnabled(bool enabled) {
    this.enabled = enabled;
  }
}

public static class GameDebug {
  public static bool canDisplayFPS;
}

public static class GameBreak {
  public static bool isStarDust;
}
