/*
 * Holds the payment state behind a pay view: a chosen platform, an amount and a list of priced
 * items the user can select. Commands bound with string parameters change the buy type, platform
 * or amount. CalculateTotal either keeps the set amount or, for the custom buy type, sums the
 * selected items and writes that sum back. GetPayIcon reads the platform and that total to pick a
 * text from TextPath and render it as a QR bitmap. The price list is rebuilt with its default
 * selections at construction and on each ChangeLanguage message.
 */
using System.Collections.ObjectModel;
using System.Windows.Media.Imaging;
using DisplayExtensions;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CyneBex.Messenger;
using App.Enums.Common;
using App.Text;
using GenericCommands;
using Localization2;
using PriceModels;
using QrCodes;

namespace CyneBex.ViewModel
{
    public class PayViewModel : ViewModelBase
    {
        /// <summary>
        /// Keys are the bare platform names that GetPayIcon falls back to; the values are the text
        /// encoded into the QR code.
        /// </summary>
        private static Dictionary<string, string> TextPath = new Dictionary<string, string>
        {
            {"zhifubao", "Images/making/zhifubao.png"},
            {"weixin", "Images/making/weixin.png"}
        };

        /// <summary>
        /// Zero means no amount yet; PayMoenyString shows nothing in that case.
        /// </summary>
        private decimal _payMoeny = 0;

        /// <summary>
        /// 支付金额
        /// </summary>
        public decimal GetPayAmount()
        {
            return _payMoeny;
        }

        /// <summary>
        /// 支付金额
        /// </summary>
        public void SetPayAmount(decimal value)
        {
            _payMoeny = value;
        }

        /// <summary>
        /// 支付金额
        /// </summary>
        public string PayMoenyString
        {
            get
            {
                var str=string.Empty;
                if (_payMoeny != 0)
                {
                    // For example, an amount of 120 gives "￥120".
                    str = "￥"+ string.Format("{0}", _payMoeny);
                }
                return str;
            }
        }

        private ScaleMode _payType = ScaleMode.zhifubao;
        /// <summary>
        /// 支付方式
        /// </summary>

        public string PayTypeName
        {
            get
            {
                string name = "";
                // Only the two payment platforms have a localized name; every other mode yields an
                // empty string.
                switch (GetPayType())
                {
                    case ScaleMode.zhifubao:
                        name = StringExtensions.ResolveText(UiStrings.zhifubao);
                        break;
                    case ScaleMode.weixin:
                        name = StringExtensions.ResolveText(UiStrings.weixin);
                        break;
                    case ScaleMode.None:
                        break;
                    case ScaleMode.other:
                        break;
                    case ScaleMode.recharge:
                        break;
                }
                return name;
            }
        }

        public ScaleMode GetPayType()
        {
            return _payType;
        }

        public void SetPayType(ScaleMode value)
        {
            _payType = value;
        }

        public ScaleMode GetPayPlatform() => GetPayType();


        private ICommand _buyTypeCommand;

        private ICommand _payTypeCommand;

        private ICommand _selectMoneyCommand;

        /// <summary>
        /// Each command is created on first read, and the same instance is returned after that.
        /// </summary>
        public ICommand BuyTypeCommand
        {
            get
            {
                if (_buyTypeCommand == null)
                {
                    _buyTypeCommand = new RelayCommand<string>(ChangeBuyType);
                }
                return _buyTypeCommand;
            }
        }

        /// <summary>
        /// 修改支付方式的命令
        /// </summary>
        public ICommand PayTypeCommand
        {
            get
            {
                if (_payTypeCommand == null)
                {
                    _payTypeCommand = new RelayCommand<string>(ChangePayType);
                }
                return _payTypeCommand;
            }
        }

        public ICommand SelectMoneyCommand
        {
            get
            {
                if (_selectMoneyCommand == null)
                {
                    _selectMoneyCommand = new RelayCommand<string>(SelectMoney);
                }
                return _selectMoneyCommand;
            }
        }

        public PayViewModel()
        {
            _payType = ScaleMode.zhifubao;
            // The list must exist before InitPrice runs, because InitPrice clears and fills it.
            _priceList = new ObservableCollection<PriceItem>();
            InitPrice();

            // Rebuilds the price texts when the language changes, which also resets every
            // selection to the defaults.
            MessengerHub.GetDefault().Register<string>(this, Token.ChangeLanguage, a => { InitPrice(); });
        }

        ~PayViewModel()
        {
            // Removes the language registration made in the constructor.
            MessengerHub.GetDefault().Unregister(this);
        }

        private void ChangeBuyType(string a)
        {
            // CalculateTotal compares this value only against "自定义"; any other value keeps the
            // fixed amount.
            _buyType = a;
        }

        /// <summary>
        /// 修改支付方式
        /// </summary>
        private void ChangePayType(string a)
        {
            // The parameter must be integer text, since int.Parse throws on non-numeric input. The
            // parsed number is cast to ScaleMode by its numeric value.
            SetPayType((ScaleMode)int.Parse(a));
        }

        private void SelectMoney(string a)
        {
            // Also expects integer text, so only whole amounts can be set through this command.
            SetPayAmount(int.Parse(a));
        }

        private string _buyType;

        /// <summary>
        /// 获取总金额
        /// </summary>
        public decimal CalculateTotal()
        {
            var price = GetPayAmount();
            // With the defaults from InitPrice, the selected items give 60 + 20 + 40 = 120; the
            // unselected overlay item adds nothing.
            if (_buyType == "自定义")
            {
                price = PriceList.Sum(item => item.IsSelect ? item.GetMoney() : 0);
            }

            // Stores the result so that later reads of the amount and of PayMoenyString see the
            // same total.
            SetPayAmount(price);
            return price;
        }

        /// <summary>
        /// 获取支付二维码
        /// </summary>
        public BitmapSource GetPayIcon()
        {
            BitmapSource bit = null;
            System.Drawing.Color c = System.Drawing.Color.Black;
            // Any mode other than the two platforms keeps this default key and the black color.
            var path = "weixin";
            switch (GetPayType())
            {
                case ScaleMode.zhifubao:
                    path = "zhifubao";
                    break;
                case ScaleMode.weixin:
                    c = System.Drawing.Color.Blue;
                    path = "weixin";
                    break;
                case ScaleMode.other:
                    break;
                case ScaleMode.recharge:
                    break;
            }

            // Calling CalculateTotal here also overwrites the stored amount when the buy type is
            // custom.
            var moeny = CalculateTotal();
            var moneyStr = ("@" + moeny);
            if (moeny != 0)
            {
                // For example, weixin with a total of 120 becomes "weixin@120".
                path = path + moneyStr;
            }

            // TextPath has no amount-suffixed keys, so a suffixed key is reduced back to the bare
            // platform name: "weixin@120" becomes "weixin". The lookup below therefore always
            // finds one of the two keys.
            if (!TextPath.Keys.Contains(path))
                path = path.Replace(moneyStr, "");

            var pathd = TextPath[path];
            if (pathd != null)
            {
                bit = DisplayExtensionMethods.ToBitmapSource(QrCodeHelper.CreateTextQrCode(pathd, c));
            }

            return bit;
        }

        /// <summary>
        /// Returns the same bitmap as GetPayIcon.
        /// </summary>
        public BitmapSource mRsbbQsjHt() => GetPayIcon();

        private ObservableCollection<PriceItem> _priceList { get; set; }

        public ObservableCollection<PriceItem> PriceList
        {
            get { return _priceList; }
            set { _priceList = value; }
        }


        private string _customText;

        public string CustomText
        {
            get { return _customText; }
            set
            {
                _customText = value;
                NotifyPropertyChanged(() => CustomText);
            }
        }

        /// <summary>
        /// 初始化价格
        /// </summary>
        private void InitPrice()
        {
            // Clearing first keeps repeated calls, such as one on each language change, from
            // duplicating items.
            PriceList.Clear();
            CustomText = StringExtensions.ResolveText(UiStrings.customText);

            var folderItem = new PriceItem
            {
                TypeName = StringExtensions.ResolveText(UiStrings.folderManager),
            };
            folderItem.SetPrice(60);
            folderItem.IsSelect = true;
            PriceList.Add(folderItem);

            var driveItem = new PriceItem
            {
                TypeName = StringExtensions.ResolveText(UiStrings.driveManager),
            };
            driveItem.SetPrice(20);
            driveItem.IsSelect = true;
            PriceList.Add(driveItem);


            var fileItem = new PriceItem
            {
                TypeName = StringExtensions.ResolveText(UiStrings.fileManager),
            };
            fileItem.SetPrice(40);
            fileItem.IsSelect = true;
            PriceList.Add(fileItem);


            // Unlike the three items above, this one starts unselected, so it is left out of the
            // custom total until chosen.
            var overlayItem = new PriceItem
            {
                TypeName = StringExtensions.ResolveText(UiStrings.overlayManager),
            };
            overlayItem.SetPrice(40);
            PriceList.Add(overlayItem);


            var unit = StringExtensions.ResolveText(UiStrings.priceUnit);

            foreach (var item in PriceList)
            {
                // Price text is the amount followed by the localized unit. It is built after all
                // items are added, so each item gets the current language's unit.
                item.PriceStr = item.GetMoney() + unit;
            }
        }
    }
}
