/*
 * Reads the last logged-in account's nickname and avatar from an encrypted MMKV config file. Init
 * loads the native cmmkv library from the Library folder beside this assembly, and
 * GetLastLoginUserInfo then opens the store through Mmkv. Each read reports success or failure to
 * AnalysisReportHelper.
 */
using System.Threading.Tasks;
using WeChatMultiFusion.Analysis;
using WeChatMultiFusion.Helper;
using WeChatMultiFusion.Models;
using System.IO;
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace WeChatMultiFusion.ManagedMmkv
{
    class Wechat4xConfigHelper
    {


        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        internal static extern IntPtr LoadLibrary(string lpFileName);

        const string mmapId = "global_config";
        const string cryptKey = "xwechat_crypt_key";
        public static void Init()
        {
            //手动加载入cmmkv.dll
            string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // The folder follows process bitness: a 64-bit process loads Library\x64\cmmkv.dll,
            // otherwise Library\x86\cmmkv.dll.
            string dllFile = Environment.Is64BitProcess ? Path.Combine(dir, "Library", "x64", "cmmkv.dll") : Path.Combine(dir, "Library", "x86", "cmmkv.dll");
            IntPtr result = LoadLibrary(dllFile);
        }
        public static async Task<WechatAccountInfoModel> GetLastLoginUserInfo(string configFilePath, string wxId)
        {
            // WxId is set before the try, so every return path, including failures, carries at
            // least the id.
            WechatAccountInfoModel model = new WechatAccountInfoModel();
            model.WxId = wxId;
            try
            {
                var mmkv = Mmkv.WithID(mmapId, MmkvMode.SingleProcess, cryptKey, configFilePath);

                // A null store or one with no keys counts as a wrong key: the failure is reported
                // and only WxId is filled.
                if (mmkv == null || mmkv.Count == 0)
                {
                    AnalysisReportHelper.Report_DecodeWechat4xConfig(wxId, false, "The password for cmmk is incorrect");
                    return model;
                }
                model.NickName = mmkv.GetString("mmkv_key_nick_name");
                string userName = mmkv.GetString("mmkv_key_user_name");
                string headImageUrl = mmkv.GetString("mmkv_key_head_img_url");
                // The avatar URL is downloaded, and the returned local path becomes HeadImage.
                string headImageSavePath = await DownloadImageFromUrl.SaveImage(headImageUrl, userName);
                model.HeadImage = headImageSavePath;

               
                AnalysisReportHelper.Report_DecodeWechat4xConfig(wxId, true, "");
                return model;
            }
            catch (Exception ex)
            {
                // A null message is reported as an empty string, and the model keeps any fields
                // set before the throw.
                AnalysisReportHelper.Report_DecodeWechat4xConfig(wxId, false, ex.Message ?? "");
                return model;
            }
        }

    }

}
