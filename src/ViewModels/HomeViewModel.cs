/*
 * Empty view model deriving from ObservableRecipient, with no state or behavior.
 */
using WeChatMultiFusion.ViewModels;

namespace WeChatMultiFusion.ViewModels
{
    public class HomeViewModel : CommunityToolkit.Mvvm.ComponentModel.ObservableRecipient
    {
        public HomeViewModel()
        {
            
        }
    }
}
