using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using WeChatMultiFusion.Config;

namespace WeChatMultiFusion.Helper
{
    public static class DownloadImageFromUrl
    {
        private static readonly HttpClient Client = new HttpClient();

        /// <summary>
        /// Downloads the image to &lt;data root&gt;\HeadImage\&lt;name&gt;.png and returns that path.
        /// </summary>
        public static async Task<string> SaveImage(string url, string name)
        {
            string folder = Path.Combine(GlobalConfig.DataRoot, "HeadImage");
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, name + ".png");
            await File.WriteAllBytesAsync(path, await Client.GetByteArrayAsync(url));
            return path;
        }
    }
}
