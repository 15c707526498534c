namespace WeChatMultiFusion.Analysis.EnumEntity
{
    /// <summary>
    /// 话术管理操作
    /// </summary>
    public enum OperationManagement
    {
        AddScript,
        DeleteCategories,
        DeleteScript
    }
}
