using UnityEngine;
using UnityEngine.UI;

using PMod.Overworld;

namespace PMod.UI {
  /// <summary>
  /// An area of the screen in pixels, measured from its lower-left corner.
  /// </summary>
  public class ScreenRect {
    public float x, y, width, height;

    public Vector2 GetDimensions() {
      return new Vector2(width, height);
    }
  }

  /// <summary>
  /// Makes the mod's texts on the game's screens and places them at fractions of each screen's
  /// area. Overworld texts go under the overworld menu (the parent of the title text), pause-menu
  /// texts under the PauseMenu, HUD texts under a HUD object that lasts until the physics stop.
  /// </summary>
  public class UIHelper: SingletonMonoBehaviour<UIHelper> {
    private EventBus eventBus = SingletonMonoBehaviour<EventBus>.Instance;

    private GameObject hud;

    public UIHelper() {
      // The HUD, like the game's own, is destroyed between runs.
      eventBus.On(VOID_EVENT.GAME_PHYSICS_STOP, GetType().ToString(), 0, () => {
        GameObject.DestroyImmediate(hud);
        hud = null;
      });
    }

    /// <summary>
    /// The overworld panels' area: the screen's left 70%, with margins of 5%, leaving room right
    /// of it for the list placed at x = 1.27.
    /// </summary>
    public ScreenRect GetOverworldBoundaryRect() {
      return new ScreenRect {
        x = Screen.width * 0.05f, y = Screen.height * 0.05f,
        width = Screen.width * 0.7f, height = Screen.height * 0.9f,
      };
    }

    public Vector3 GetOverworldPosition(float x, float y) {
      var rect = GetOverworldBoundaryRect();
      return new Vector3(rect.x + x * rect.width, rect.y + y * rect.height, 0);
    }

    public Vector3 GetHUDPosition(float x, float y) {
      return new Vector3(x * Screen.width, y * Screen.height, 0);
    }

    public Text CreateOverworldText() {
      var overworld = SingletonMonoBehaviour<PModOverworld>.Instance;
      return CreateText("PModOverworldText", overworld.startsMover._uiCommon._text_title.transform.parent);
    }

    /// <summary>
    /// The pause menu measures from the screen's centre; the text starts at its lower-left corner.
    /// </summary>
    public Text CreatePauseMenuText() {
      var text = CreateText("PModPauseMenuText", FindObjectOfType<PauseMenu>().transform);
      text.transform.position = new Vector3(-Screen.width / 2f, -Screen.height / 2f, 0);
      return text;
    }

    public Text CreateHUDText() {
      if (hud == null) {
        hud = new GameObject("PModHUD");
      }
      return CreateText("PModHUDText", hud.transform);
    }

    private Text CreateText(string name, Transform parent) {
      var textObject = new GameObject(name);
      textObject.transform.parent = parent;
      return textObject.AddComponent<Text>();
    }
  }
}
