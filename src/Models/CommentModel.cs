using System.Windows.Media;
namespace WeChatMultiFusion.Models
{
    /// <summary>
    /// 评论模型
    /// </summary>
    public class CommentModel
    {
        /// <summary>
        /// 询问
        /// </summary>
        public string Question { get; set; }
        /// <summary>
        /// 回复
        /// </summary>
        public string Answer { get; set; }
        /// <summary>
        /// 询问图片
        /// </summary>
        public ImageSource QuestionImage { get; set; }
        /// <summary>
        /// 回复图片
        /// </summary>
        public ImageSource AnswerImage { get; set; }
    }
}
