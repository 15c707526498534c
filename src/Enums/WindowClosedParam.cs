namespace WeChatMultiFusion.Enums
{
    /// <summary>
    /// Which button ended the account prompt.
    /// </summary>
    public enum WindowClosedParam
    {
        Close,
        AddNewAccount,
        Login
    }
}
