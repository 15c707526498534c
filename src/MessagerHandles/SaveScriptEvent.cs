namespace WeChatMultiFusion.MessagerHandles
{
    /// <summary>
    /// 保存话术传递消息
    /// </summary>
    public class SaveScriptEvent
    {

    }
}
