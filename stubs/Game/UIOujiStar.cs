// Stand-in for the game's star-screen UI: the yes/no/cancel guide the mod takes over.
using UnityEngine;
using UnityEngine.UI;

public class UIOujiStar : MonoBehaviour {
  public GameObject _go_guide_yesNoCancel;

  /// <summary>
  /// go_guide_yesNoCancel with Text_Ok (its key icon in Image_aButton) and Text_Choice.
  /// </summary>
  public UIOujiStar() {
    _go_guide_yesNoCancel = StartsMover.Child(transform, "go_guide_yesNoCancel");
    var ok = StartsMover.Child(_go_guide_yesNoCancel.transform, "Text_Ok", typeof(Text), typeof(UITextLocalizer));
    ok.GetComponent<Text>().fontSize = 24;
    StartsMover.Child(ok.transform, "Image_aButton", typeof(KeyImageCheck));
    StartsMover.Child(_go_guide_yesNoCancel.transform, "Text_Choice", typeof(Text), typeof(UITextLocalizer));
  }
}
