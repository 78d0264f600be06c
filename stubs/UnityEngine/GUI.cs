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

    /// <summary>Unity's text editor; Copy puts the content on the stand-in clipboard (GUIUtility.systemCopyBuffer).</summary>
    public class TextEditor
    {
        public GUIContent content = new GUIContent();

        public string text
        {
            get { return content.text; }
            set { content.text = value; }
        }

        public void OnFocus()
        {
        }

        public void SelectAll()
        {
        }

        public void Copy()
        {
            GUIUtility.systemCopyBuffer = content.text;
            Debug.Log("Clipboard: " + content.text);
        }
    }

    public static class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }
}
