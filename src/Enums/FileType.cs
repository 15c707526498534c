namespace WeChatMultiFusion.Enums
{
    /// <summary>
    /// 文件话术类型
    /// </summary>
    public enum FileType
    {
        File,
        Audio,
        Video
    }
}
