// Stand-in for Unity's immediate-mode GUI (engine stand-in): nothing is drawn, so buttons are never pressed.
namespace UnityEngine
{
    public class GUIContent
    {
        public GUIContent()
        {
            text = "";
        }

        public GUIContent(string text)
        {
            this.text = text;
        }

        public string text { get; set; }
    }

    public static class GUI
    {
        public static bool Button(Rect position, string text)
        {
            return false;
        }
    }

    /// <summary>Unity's text editor; Copy logs the content (there is no clipboard).</summary>
    public class TextEditor
    {
        public GUIContent content = new GUIContent();

        public void OnFocus()
        {
        }

        public void Copy()
        {
            Debug.Log("Clipboard: " + content.text);
        }
    }
}
