// Stand-in for TextMeshPro's UI text, written from what src/ calls; nothing here is taken from its
// code.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text = "";
    }
}
