// Stand-in for the engine's UI components: texts and images hold what they are given.
namespace UnityEngine {
  public class Texture : Object {
  }

  public enum TextAnchor {
    UpperLeft, UpperCenter, UpperRight,
    MiddleLeft, MiddleCenter, MiddleRight,
    LowerLeft, LowerCenter, LowerRight,
  }
}

namespace UnityEngine.UI {
  public class Text : MonoBehaviour {
    public string text = "";
    public int fontSize = 14;
    public TextAnchor alignment = TextAnchor.UpperLeft;
    public float lineSpacing = 1;
  }

  public class RawImage : MonoBehaviour {
    public Texture texture;
  }
}
