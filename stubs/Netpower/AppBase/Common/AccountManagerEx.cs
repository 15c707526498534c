// Stand-in for the maker's Netpower framework (no registry serves it): the sign-in entry point.
using System.Threading.Tasks;
using System.Windows;

namespace Netpower.AppBase.Common
{
    public static class AccountManagerEx
    {
        /// <summary>
        /// Signs in a local user who has paid nothing; the owner window is not needed without a sign-in page.
        /// </summary>
        public static Task<bool> TryLoginAsync(AccountManager account, Window owner)
        {
            account.SignIn(new UserInfo());
            return Task.FromResult(true);
        }
    }
}
