/*
 * Backs an invoice request form whose nine text fields the view binds to. SubmitCommand checks the
 * seven required fields, serializes all nine to JSON and renders that JSON as a PNG QR code in
 * QrCode. IsOpenSucceedInfo turns true only after that code has been built. DownloadPdfCommand
 * opens DownloadPdfUrl through the shell.
 */
using CommunityToolkit.Mvvm.Input;
using Netpower.AppBase;
using Netpower.Models.App;
using Netpower.UI.Mvvm;
using Newtonsoft.Json;
using QRCoder;
using WeChatMultiFusion.Views;
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace WeChatMultiFusion.ViewModels
{
    public class InvoicingWindowViewModel:UIVm
    {
        private string _OrderNumber;

        public string OrderNumber
        {
            get {
                return _OrderNumber;
            }
            set { SetValue(ref _OrderNumber, value); }
        }

        private string _InvoiceHeadUp;

        public string InvoiceHeadUp
        {
            get
            {
                return _InvoiceHeadUp;
            }
            set { SetValue(ref _InvoiceHeadUp, value); }
        }
        private string _TaxNumber;

        public string TaxNumber
        {
            get
            {
                return _TaxNumber;
            }
            set { SetValue(ref _TaxNumber, value); }
        }

        private string _Address;

        public string Address
        {
            get
            {
                return _Address;
            }
            set { SetValue(ref _Address, value); }
        }

        private string _Phone;

        public string Phone
        {
            get
            {
                return _Phone;
            }
            set { SetValue(ref _Phone, value); }
        }
        private string _BankName;

        public string BankName
        {
            get
            {
                return _BankName;
            }
            set { SetValue(ref _BankName, value); }
        }

        private string _BankAccount;

        public string BankAccount
        {
            get
            {
                return _BankAccount;
            }
            set { SetValue(ref _BankAccount, value); }
        }

        /// <summary>
        /// UserEmail and Remark are optional: Submit does not check them, but it still puts them
        /// into the QR code.
        /// </summary>
        private string _UserEmail;

        public string UserEmail
        {
            get
            {
                return _UserEmail;
            }
            set { SetValue(ref _UserEmail, value); }
        }

        private string _Remark;

        public string Remark
        {
            get
            {
                return _Remark;
            }
            set { SetValue(ref _Remark, value); }
        }
        public InvoicingWindowViewModel()
        {
            
        }

        /// <summary>
        /// Set by Submit to the rendered QR image, and null until then.
        /// </summary>
        private ImageSource _qrCode;

        public ImageSource QrCode
        {
            get { return _qrCode; }
            set { SetValue(ref _qrCode, value); }
        }

        private bool _isOpenSucceedInfo= false;

        public bool IsOpenSucceedInfo
        {
            get { return _isOpenSucceedInfo; }
            set { SetValue(ref _isOpenSucceedInfo, value); }
        }
        /// <summary>
        /// Every read of this property builds a new RelayCommand around Submit.
        /// </summary>
        public RelayCommand SubmitCommand => new RelayCommand(Submit);

        private string _downloadPdfUrl;
        public RelayCommand DownloadPdfCommand => new RelayCommand(DownloadPdf);

        public string DownloadPdfUrl
        {
            get { return _downloadPdfUrl; }
            set { _downloadPdfUrl = value; }
        }

        private void DownloadPdf()
        {
            // UseShellExecute makes the shell open the value with its default handler, such as a
            // browser for an http link.
            var psi = new ProcessStartInfo
            {
                FileName = DownloadPdfUrl,
                UseShellExecute = true
            };
            Process.Start(psi);
        }
        private async void Submit()
        {
            // Cleared first, so the flag is true only when this call got as far as building a new
            // code.
            IsOpenSucceedInfo = false;
            try
            {
                // IsNullOrEmpty lets whitespace-only values through. If any required field is null
                // or empty, a modal tip is shown and the method stops before any QR code is made.
                if (string.IsNullOrEmpty(OrderNumber) ||
                    string.IsNullOrEmpty(InvoiceHeadUp) ||
                    string.IsNullOrEmpty(TaxNumber) ||
                    string.IsNullOrEmpty(Address) ||
                    string.IsNullOrEmpty(Phone) ||
                    string.IsNullOrEmpty(BankName) ||
                    string.IsNullOrEmpty(BankAccount))
                {
                    ScriptTipWindow win = new ScriptTipWindow("请检查必填项！");
                    win.ShowDialog();
                    return;
                }
                // The code the window asks the user to scan: the form's fields as JSON.
                string form = JsonConvert.SerializeObject(new { OrderNumber, InvoiceHeadUp, TaxNumber, Address, Phone, BankName, BankAccount, UserEmail, Remark });
                // ECC level Q keeps the code readable with roughly a quarter of it damaged, and 10
                // is the pixel size of each module. BitmapCacheOption.OnLoad decodes the whole PNG
                // here, so the image no longer needs the MemoryStream afterwards.
                QrCode = BitmapFrame.Create(new MemoryStream(PngByteQRCodeHelper.GetQRCode(form, QRCodeGenerator.ECCLevel.Q, 10)), BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                IsOpenSucceedInfo = true;
            }
            catch (Exception)
            {
                // Any exception from serializing or rendering ends here in a modal tip, and
                // IsOpenSucceedInfo stays false from the reset above.
                ScriptTipWindow win = new ScriptTipWindow("异常,请联系客服咨询");
                win.ShowDialog();
            }
        }
    }
    }
