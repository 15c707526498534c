/*
 * Supplies the localized label texts and the matching values for an about/contact panel, such as
 * developer, website, email, phone, policy and agreement. Labels come from a per-language table of
 * TitleModel rows that the constructor fills before it returns. Any language missing from the
 * table falls back to the en-US row. Values do not use the table: they are chosen from
 * AppStartupConfig.Platform and, for the two document addresses, the language.
 * ProductInformationModel is a separate JSON shape with a display name and a description.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using Netpower.Common;
using Newtonsoft.Json.Linq;
using WeChatMultiFusion.Config;
using WeChatMultiFusion.Enums;
using WeChatMultiFusion.Models;

namespace WeChatMultiFusion.Helper
{
    /// <summary>
    /// Each label property reads the current row through GetInformationData on every access, so
    /// none of them is cached.
    /// </summary>
    public class ProductService : BaseService
    {


        #region 联系方式信息

        /// <summary>
        /// 联系方式信息集合
        /// </summary>
        private TitleModel  GetInformationData
        {
            get
            {
             
                // The default Dictionary comparer is case-sensitive, so "zh-cn" misses and falls
                // back to English, as does an unlisted culture such as "it-IT". The en-US lookup
                // depends on the table already being filled, which the constructor does.
                if (_companyInformationDictionary.ContainsKey(_language))
                {
                    return _companyInformationDictionary[_language];
                }
                else
                {
                    return _companyInformationDictionary["en-US"];
                }
            }
        }

        public string Developer => GetInformationData?.Developer;

        /// <summary>
        /// The GARVIVIO edition shows the Chinese developer name and partner site. Every other
        /// platform gets the English name and main site.
        /// </summary>
        public string Developer_Value => AppStartupConfig.Platform==Netpower.Models.App.PublishPlatform.GARVIVIO ? "示例软件有限公司" : "Example Soft Co., Ltd.";

        public string WebSite => GetInformationData?.WebSite;
        /// <summary>
        /// Like Developer_Value, only the GARVIVIO platform gets the partner address, and the
        /// language plays no part.
        /// </summary>
        public string WebSite_Value => AppStartupConfig.Platform == Netpower.Models.App.PublishPlatform.GARVIVIO ? "https://partner.example/" : "https://www.sampleapps.example/cn";

        public string Email => GetInformationData?.Email;

        /// <summary>
        /// The same for every platform and language.
        /// </summary>
        public string Email_Value => "windows-support@sampleapps.example";

        public string Phone => GetInformationData?.Phone;

        public string Phone_Value => "+86 000 0000 0000";

        public string PrivacyPolicy => GetInformationData?.PrivacyPolicy;

        /// <summary>
        /// Read from the entry executable's version resource on each access. FileVersion is null
        /// when the file has no version resource.
        /// </summary>
        public string Version_Value => FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location).FileVersion;

        /// <summary>
        /// Only zh-CN gets the Chinese policy page, and every other language gets the English one.
        /// The GARVIVIO edition gets no address in either case.
        /// </summary>
        public string PrivacyPolicy_Value => _language == "zh-CN"
            ? (AppStartupConfig.Platform == Netpower.Models.App.PublishPlatform.GARVIVIO ? "" : "https://www.sampleapps.example/moreapps/privacy_policy/multiOpen/policy_cn.html")
            : (AppStartupConfig.Platform == Netpower.Models.App.PublishPlatform.GARVIVIO ? "" : "https://www.sampleapps.example/moreapps/privacy_policy/multiOpen/policy_en.html");

        public string UserAgreement => GetInformationData?.UserAgreement;

        /// <summary>
        /// Both languages point to the same agreement page. The GARVIVIO edition gets no address.
        /// </summary>
        public string UserAgreement_Value => _language == "zh-CN"
            ? (AppStartupConfig.Platform == Netpower.Models.App.PublishPlatform.GARVIVIO ? "" : "https://www.sampleapps.example/protocol/index.html")
            : (AppStartupConfig.Platform == Netpower.Models.App.PublishPlatform.GARVIVIO ? "" : "https://www.sampleapps.example/protocol/index.html");

        public string OurProducts => GetInformationData?.OurProducts;

        public string Complaint => GetInformationData?.Complaint;

        /// <summary>
        /// 语言
        /// </summary>
        private string _language = LanguageHelper.Instance.Language;
        /// <summary>
        /// Keyed by culture name and filled exactly once, in the constructor. Add throws on a
        /// duplicate key, so the fill cannot run twice on one instance.
        /// </summary>
        private Dictionary<string, TitleModel> _companyInformationDictionary = new Dictionary<string, TitleModel>();
        #endregion
        /// <summary>
        /// 产品列表
        /// </summary>
        public ObservableCollection<ProductModel> ProductsObservableCollection { get; set; } = new ObservableCollection<ProductModel>();

        /// <summary>
        /// Fills the label table synchronously, so any label property can be read as soon as the
        /// instance exists.
        /// </summary>
        public ProductService()
        {
            // The language is taken once here. A later change in LanguageHelper does not affect
            // this instance's labels or document addresses.
            _language = LanguageHelper.Instance.Language;

            // Despite its name, this call blocks until all rows are added.
            CompanyInformationInitAsync();
        }
        /// <summary>
        /// 初始化联系方式信息集合
        /// </summary>
        private void CompanyInformationInitAsync()
        {
            //创建线程初始化联系方式信息
            // It is waited for, so the labels are in before the constructor returns.
            Task.Run(() =>
            {
                // Arguments are positional in the order developer, website, email, phone, privacy
                // policy, user agreement, products, complaint. For example, the fourth value of
                // each row becomes Phone, so each new language must keep this order.
                _companyInformationDictionary.Add("zh-CN", new TitleModel("开发者", "产品官网", "邮箱", "电话", "隐私政策", "用户协议", "我们的产品", "投诉"));
                _companyInformationDictionary.Add("en-US", new TitleModel("Developer", "Product official website", "Mailbox", "Phone", "Privacy Policy", "User Agreement", "Our products", "Complaint"));
                _companyInformationDictionary.Add("fr-FR", new TitleModel("Les développeurs", "Site officiel du produit", "Boites aux lettres", "Téléphone", "Politique de confidentialité", "Accord de l'utilisateur", "Nos produits", "Plainte"));
                _companyInformationDictionary.Add("de-DE", new TitleModel("Entwickler", "Produkt offizielle Website", "Briefkasten", "Telefon", "Datenschutz-Bestimmungen", "Nutzungsbedingungen", "Unsere Produkte", "Beschwerde"));
                _companyInformationDictionary.Add("vi-VN", new TitleModel("Nhà phát triển", "Trang web chính thức của sản phẩm", "Hộp thư", "Điện thoại", "Chính sách bảo mật", "sự thỏa thuận của người dùng", "Sản phẩm của chúng tôi", "lời phàn nàn"));
                _companyInformationDictionary.Add("pt-PT", new TitleModel("Desenvolvedores", "Site oficial do produto", "Caixa de correio", "telefone", "Política de Privacidade", "Termo de Acordo do Usuário", "Nossos produtos", "reclamação"));
                _companyInformationDictionary.Add("ru-RU", new TitleModel("Разработчики", "Официальный сайт продукта", "Почтовый ящик", "Телефон", "политика конфиденциальности", "Пользовательское Соглашение", "Наши продукты", "жалоба"));
                _companyInformationDictionary.Add("ja-JP", new TitleModel("開発者", "製品公式サイト", "メールボックス", "電話", "個人情報保護方針", "ユーザー規約", "当社の製品", "苦情"));
                _companyInformationDictionary.Add("es-ES", new TitleModel("Desarrolladores", "Sitio web oficial del producto", "Buzón", "Teléfono", "Política de privacidad", "Acuerdo del Usuario", "Nuestros productos", "queja"));
                _companyInformationDictionary.Add("ko-KR", new TitleModel("개발자", "제품 공식 웹 사이트", "사서함", "전화", "개인 정보 정책", "사용자 동의", "우리의 제품", "불평"));
                _companyInformationDictionary.Add("th-TH", new TitleModel("นักพัฒนา", "เว็บไซต์อย่างเป็นทางการของผลิตภัณฑ์", "ตู้จดหมาย", "โทรศัพท์", "นโยบายความเป็นส่วนตัว", "ข้อตกลงการใช้", "ผลิตภัณฑ์ของเรา", "ร้องเรียน"));
            }).Wait();
            

        }



    }

    /// <summary>
    /// Holds the eight label captions for one language and is visible only inside this assembly.
    /// </summary>
    class TitleModel
    {

        public string Developer { get; set; }

        public string WebSite { get; set; }

        public string Email { get; set; }

        public string Phone { get; set; }

        public string PrivacyPolicy { get; set; }

        public string UserAgreement { get; set; }

        public string OurProducts { get; set; }

        public string Complaint { get; set; }

        /// <summary>
        /// Assigns purely by position, with no checks. A null argument leaves that label null, and
        /// the service's properties pass it through unchanged.
        /// </summary>
        public TitleModel(string developer, string website, string email, string phone, string privacyPolicy, string userAgreement, string ourProducts, string complaint)
        {
            Developer = developer;
            WebSite = website;
            Email = email;
            Phone = phone;
            PrivacyPolicy = privacyPolicy;
            UserAgreement = userAgreement;
            OurProducts = ourProducts;
            Complaint = complaint;
        }
    }

    public class ProductInformationModel
    {
        /// <summary>
        /// Pins the JSON key so that renaming the property does not change what is read or written.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("DisplayName")]
        public string DisplayName { get; set; }
        [Newtonsoft.Json.JsonProperty("Description")]
        public string Description { get; set; }
    }
}
