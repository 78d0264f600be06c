namespace SUIFW
{
    /// <summary>
    /// The canvas node a UI form is placed under.
    /// </summary>
    public enum UIFormType
    {
        /// <summary>
        /// Full-screen forms, under the Normal node.
        /// </summary>
        Normal,
        /// <summary>
        /// Fixed bars, under the Fixed node.
        /// </summary>
        Fixed,
        /// <summary>
        /// Pop-up windows, under the PopUp node, drawn over the others.
        /// </summary>
        PopUp
    }

    /// <summary>
    /// How a UI form is shown next to the forms already open.
    /// </summary>
    public enum UIFormShowMode
    {
        /// <summary>
        /// Shown beside the other forms, not on the stack.
        /// </summary>
        Normal,
        /// <summary>
        /// Pushed on the form stack; closing it shows the form below again.
        /// </summary>
        ReverseChange
    }

    /// <summary>
    /// Whether the clicks pass through the area around a form.
    /// </summary>
    public enum UIFormLucenyType
    {
        /// <summary>
        /// No mask: clicks reach the forms below.
        /// </summary>
        Pentrate,
        /// <summary>
        /// A pop-up with this type gets the mask behind it, which takes the clicks.
        /// </summary>
        ImPenetrable
    }

    /// <summary>
    /// The kind of a UI form: its node, show mode and lucency. Forms set it in Awake.
    /// </summary>
    public class UIType
    {
        public UIFormType UIForms_Type = UIFormType.Normal;
        public UIFormShowMode UIForms_ShowMode = UIFormShowMode.Normal;
        public UIFormLucenyType UIForm_LucencyType = UIFormLucenyType.Pentrate;
    }
}
