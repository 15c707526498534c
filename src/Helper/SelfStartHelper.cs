/*
 * Turns per-user autostart on or off by writing or removing one named string value under the
 * current user's Run key. Enabling stores the full path of the executable in the application base
 * directory and overwrites any earlier value. Disabling deletes that value if it is present. Any
 * exception in these registry steps makes the call return false.
 */
using System;
using Microsoft.Win32;

namespace WeChatMultiFusion.Helper
{
    public static class SelfStartHelper
    {
        /// <summary>
        /// 设置开机自启动
        /// </summary>
        /// <param name="IsEnable"></param>
        /// <returns></returns>
        public static bool SelfRunning(bool IsEnable)
        {
            // Declared outside the try so the finally block can close it.
            RegistryKey rk2 = null;
            try
            {
                string runKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
                RegistryKey rk = Registry.CurrentUser;
                // Opened writable. If the key is missing, CreateSubKey makes it and also returns a
                // writable key.
                rk2 = rk.OpenSubKey(runKey, true);
                if (rk2 == null)
                {
                    rk2 = rk.CreateSubKey(runKey);
                }

                if (IsEnable)
                {
                    //启动目录拼接exe文件
                    rk2.SetValue("WeChatMultiFusion", System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WeChatMultiFusion.exe"), RegistryValueKind.String);
                  
                }
                else
                {
                    //先得到启动目录下的所有字段
                    string[] keyNames = rk2.GetValueNames();
                    foreach (var keyName in keyNames)
                    {
                        // Registry value names are case-insensitive, so the scan matches
                        // case-insensitively, and DeleteValue with the fixed name removes the
                        // entry whatever its stored casing.
                        if (keyName.ToUpper() == "WeChatMultiFusion".ToUpper())
                        {
                            //执行删除操作，禁用启动
                            rk2.DeleteValue("WeChatMultiFusion");
                          
                          
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Every failure, such as denied access, collapses into false with no detail.
                return false;
            }
            finally
            {
                // Closes the Run key on every path, including when no entry was found.
                rk2?.Close();
            }
            // Also reached when disabling found nothing to delete.
            return true;
        }
    }
}
