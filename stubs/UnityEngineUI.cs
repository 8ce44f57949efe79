// Stand-in for Unity's UI and TextMeshPro components.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour { public Sprite sprite; }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour { public string text; }
}
