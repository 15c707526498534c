// Stand-in for the maker's Netpower framework (no registry serves it): the base of the account screens.
using Netpower.UI.Mvvm;

namespace Netpower.AppBase.Account.ViewModels
{
    public class LoginWindowVm : UIVm
    {
    }
}
