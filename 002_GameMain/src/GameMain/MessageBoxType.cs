namespace GameMain
{
    /// <summary>
    /// The mode numbers of MessageBoxUIForm.AddMessageBoxDataAndShow: 1 shows only a confirm
    /// button, 2 shows confirm and cancel.
    /// </summary>
    public static class MessageBoxType
    {
        public const int Confirm = 1;
        public const int ConfirmCancel = 2;
    }
}
