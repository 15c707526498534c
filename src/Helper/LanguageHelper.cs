using System.Globalization;
using System.Resources;

namespace WeChatMultiFusion.Helper
{
    public class LanguageHelper
    {
        private static readonly ResourceManager Strings = new ResourceManager("WeChatMultiFusion.Resources.Strings", typeof(LanguageHelper).Assembly);

        public static LanguageHelper Instance { get; } = new LanguageHelper();

        /// <summary>
        /// The current UI culture's name, such as "zh-CN".
        /// </summary>
        public string Language => CultureInfo.CurrentUICulture.Name;

        /// <summary>
        /// The UI text of the key, from Resources/Strings.resx.
        /// </summary>
        public string GetValue(string key)
        {
            return Strings.GetString(key);
        }
    }
}
