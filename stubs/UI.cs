// Stand-in for Unity's UI: a label's text and colour, a button that can be enabled. Nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Button : MonoBehaviour { }
}
