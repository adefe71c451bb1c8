// Stand-in for the game's planet-select screen: it builds the menu objects the mod looks up.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class StartsMover : MonoBehaviour {
  public enum STAR_KIND {
    EARCH,
    MOON,
  }

  // Ursa has ten cousins and Taurus eleven.
  private const int URSA_COUSIN_IMAGES = 10;
  private const int TAURUS_COUSIN_IMAGES = 11;

  public UICommon _uiCommon = new UICommon();
  public EarchRotator _earchRotator = new EarchRotator();

  public class UICommon {
    public Text _text_title;
    public RawImage _rImage_mono;
    public GameObject _go_dialog;
    private Texture[] texOoguma = Textures("ooguma", URSA_COUSIN_IMAGES);
    private Texture[] texOusi = Textures("ousi", TAURUS_COUSIN_IMAGES);

    public Texture[] GetTexOoguma() {
      return texOoguma;
    }

    public Texture[] GetTexOusi() {
      return texOusi;
    }

    private static Texture[] Textures(string name, int count) {
      return Enumerable.Range(0, count).Select(i => new Texture { name = name + i }).ToArray();
    }
  }

  public class EarchRotator {
    public float _speed = 1;

    public void SetupEarchObjects() {
    }
  }

  /// <summary>
  /// Under the menu (the title text's parent): go_earchUI/GO_moonMode and GO_dialogMode, each with
  /// Text_sentaku (Image_leftStick, Image_icon_up/down/left/right) and Text_kettei (Image_aButton),
  /// GO_moonMode/Text_moon, and go_dialog/RawImage_mono.
  /// </summary>
  public StartsMover() {
    var menu = Child(transform, "Canvas").transform;
    _uiCommon._text_title = Child(menu, "Text_title", typeof(Text)).GetComponent<Text>();
    var earchUI = Child(menu, "go_earchUI").transform;
    foreach (var mode in new[] { "GO_moonMode", "GO_dialogMode" }) {
      var modeUI = Child(earchUI, mode).transform;
      var sentaku = Child(modeUI, "Text_sentaku", typeof(Text), typeof(UITextLocalizer)).transform;
      Child(sentaku, "Image_leftStick", typeof(KeyImageCheck));
      foreach (var dir in new[] { "up", "down", "left", "right" }) {
        Child(sentaku, "Image_icon_" + dir);
      }
      var kettei = Child(modeUI, "Text_kettei", typeof(Text), typeof(UITextLocalizer)).transform;
      Child(kettei, "Image_aButton", typeof(KeyImageCheck));
    }
    Child(earchUI.Find("GO_moonMode"), "Text_moon", typeof(Text), typeof(UITextLocalizer));
    _uiCommon._go_dialog = Child(menu, "go_dialog");
    _uiCommon._rImage_mono = Child(_uiCommon._go_dialog.transform, "RawImage_mono", typeof(RawImage)).GetComponent<RawImage>();
  }

  internal static GameObject Child(Transform parent, string name, params Type[] components) {
    var child = new GameObject(name, components);
    child.transform.parent = parent;
    return child;
  }
}
