// Stand-in for the maker's Netpower framework (no registry serves it): the base of the purchase windows.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using CommunityToolkit.Mvvm.Input;
using Netpower.Models.App;
using Netpower.UI.Mvvm;

namespace Netpower.AppBase.Pay
{
    public class GoodsWindowVm : UIVm
    {
        private readonly Dictionary<Action, ICommand> _commands = new Dictionary<Action, ICommand>();
        private Window _window;
        private GoodsInfo _selectedGoods;
        private bool _isGoodsLoading;
        private bool _isQrcodeLoading;
        private bool _qrcodeError;
        private ImageSource _qrcodeImage;

        /// <summary>
        /// The view sets itself here, which starts loading the goods.
        /// </summary>
        public Window Window
        {
            get => _window;
            set
            {
                if (SetValue(ref _window, value) && value != null)
                {
                    _ = LoadGoodsAsync();
                }
            }
        }

        public ObservableCollection<GoodsInfo> GoodsCollection { get; } = new ObservableCollection<GoodsInfo>();

        public GoodsInfo SelectedGoods
        {
            get => _selectedGoods;
            set => SetValue(ref _selectedGoods, value);
        }

        public PayTypeInfo SelectedPayTypeInfo { get; set; } = new PayTypeInfo { PayType = PayType.Alipay };

        public bool IsQrcodePayMode { get; set; } = true;

        public bool IsGoodsLoading
        {
            get => _isGoodsLoading;
            set => SetValue(ref _isGoodsLoading, value);
        }

        public bool IsQrcodeLoading
        {
            get => _isQrcodeLoading;
            set => SetValue(ref _isQrcodeLoading, value);
        }

        public bool QrcodeError
        {
            get => _qrcodeError;
            set => SetValue(ref _qrcodeError, value);
        }

        public ImageSource QrcodeImage
        {
            get => _qrcodeImage;
            set => SetValue(ref _qrcodeImage, value);
        }

        /// <summary>
        /// Whether the window may be shown at all.
        /// </summary>
        public virtual bool CanOpen => true;

        protected virtual Task LoadGoodsAsync()
        {
            return Task.CompletedTask;
        }

        protected virtual Task LoadQrcodeAsync()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Selects the goods, then loads its payment QR code.
        /// </summary>
        protected void SelectGoods(GoodsInfo goods)
        {
            SelectedGoods = goods;
            _ = LoadQrcodeAsync();
        }

        /// <summary>
        /// Placeholder goods for when the shop can't be read; they have no Id, so paying stays inert.
        /// </summary>
        protected void ShowDemoGoods()
        {
            GoodsCollection.Clear();
            GoodsCollection.Add(new GoodsInfo { Name = "年度会员", Price = 98, OrgPrice = 198 });
            GoodsCollection.Add(new GoodsInfo { Name = "永久会员", Price = 198, OrgPrice = 398 });
            SelectedGoods = GoodsCollection[0];
        }

        /// <summary>
        /// One command per action, made on first use.
        /// </summary>
        protected ICommand EnsureCommand(Action action)
        {
            if (!_commands.TryGetValue(action, out ICommand command))
            {
                command = new RelayCommand(action);
                _commands[action] = command;
            }
            return command;
        }
    }
}
