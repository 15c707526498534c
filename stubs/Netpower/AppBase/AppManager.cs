// Stand-in for the maker's Netpower framework (no registry serves it): the application's services.
using System;
using System.IO;
using Netpower.Models.App;

namespace Netpower.AppBase
{
    public class AppManager
    {
        public static AppManager Current { get; } = new AppManager();

        public AppInfo AppInfo { get; } = new AppInfo();

        public DataManager DataManager { get; } = new DataManager();

        /// <summary>
        /// Sign-in stand-in: no account server is reached.
        /// </summary>
        public AccountManager Account { get; } = new AccountManager();

        /// <summary>
        /// Billing stand-in: nothing is ever paid.
        /// </summary>
        public PaymentManager Payment { get; } = new PaymentManager();

        public ExperimentManager ABTest { get; } = new ExperimentManager();
    }

    public class AppInfo
    {
        /// <summary>
        /// The edition the program runs as; the program sets it at start.
        /// </summary>
        public PublishPlatform Platform { get; set; }
    }

    public class DataManager
    {
        /// <summary>
        /// Kept in LocalStore.json under the program's data root, &lt;ApplicationData&gt;\WeChatMultiFusion.
        /// </summary>
        public LocalStore LocalStore { get; } = new LocalStore(Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "WeChatMultiFusion", "LocalStore.json"));
    }

    public class ExperimentManager
    {
        /// <summary>
        /// No experiment service is reached here, so no experiment assigns this user a role.
        /// </summary>
        public bool IsRole(string test, string role)
        {
            return false;
        }
    }
}
