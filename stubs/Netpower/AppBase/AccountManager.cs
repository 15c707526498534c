// Stand-in for the maker's Netpower framework (no registry serves it): sign-in. No account server is
// reached; signing in makes a local user who has paid nothing.
using System.Threading.Tasks;
using Netpower.Models.App;
using Netpower.UI.Mvvm;

namespace Netpower.AppBase
{
    public class AccountManager : UIVm
    {
        private bool _isLogin;
        private UserInfo _user = new UserInfo();

        public bool IsLogin
        {
            get => _isLogin;
            private set => SetValue(ref _isLogin, value);
        }

        /// <summary>
        /// The signed-in user, or a guest while nobody is signed in; never null.
        /// </summary>
        public UserInfo User
        {
            get => _user;
            private set => SetValue(ref _user, value);
        }

        internal void SignIn(UserInfo user)
        {
            User = user;
            IsLogin = true;
        }

        public Task LogoutAsync()
        {
            User = new UserInfo();
            IsLogin = false;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Without an account server there is nothing newer to fetch: the user stays as it is.
        /// </summary>
        public Task UpdateUserAsync()
        {
            return Task.CompletedTask;
        }
    }

    public class UserInfo
    {
        public AccountType AccountType { get; } = AccountType.Normal;

        public bool IsPermanentVip { get; }
    }
}
