/*
 * Shows one subject and its reviews; the subject's ID arrives in the "id" query parameter. On
 * load, the ID picks the Subject subclass and the matching content template, and the subject is
 * loaded asynchronously; its completion callback rebinds the page to the filled object. Reviews
 * are fetched only on request, into a fresh Reviews object whose collection is bound at once and
 * fills later. The app bar can refresh either part, open settings, share the title and web link by
 * SMS, or open the link in the browser.
 */
using System;
using Microsoft.Phone.Controls;
using System.Windows;
using Microsoft.Phone.Shell;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Media.Animation;
using Microsoft.Phone.Tasks;
using System.IO;
using System.Net.NetworkInformation;

namespace DouBanSearch
{
    public partial class DetailPage : PhoneApplicationPage
    {

        /// <summary>
        /// Created in the Loaded handler and read by the refresh, share and browser handlers.
        /// </summary>
        Subject subject;
        Reviews reviews;

        public DetailPage()
        {
            InitializeComponent();
        }

        //页面加载
        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            string id = NavigationContext.QueryString["id"];
            subject = Subject.Create(id);
            // Attached before LoadSubject so that the completion, whenever it comes, reaches
            // UpdateUi.
            subject.OnLoadSubjectCompleted += UpdateUi;
            // LoadSubject(false) reads the cache, or the network when nothing is cached; the refresh
            // button passes true, which reads the network.
            subject.LoadSubject(false);
            //根据类型对界面的个性化处理
            switch (subject.SubType)
            {
                case SubjectType.Book:
                    txbPageTitle.Text = "图书详情";
                    this.mainContentPanel.Template = this.Resources["BookContentPanel"] as ControlTemplate;
                    break;
                case SubjectType.Music:
                    txbPageTitle.Text = "音乐详情";
                    this.mainContentPanel.Template = this.Resources["MusicContentPanel"] as ControlTemplate;
                    break;
                case SubjectType.Movie:
                    txbPageTitle.Text = "电影详情";
                    this.mainContentPanel.Template = this.Resources["MovieContentPanel"] as ControlTemplate;
                    break;
                default:
                    txbPageTitle.Text = "参数有误";
                    break;
            }
        }

        //更新UI
        private void UpdateUi()
        {
            // Setting DataContext after the load lets the templates bind to the filled-in subject;
            // the XAML bindings have no change notification, so it is cleared first to make them
            // update when a refresh reloads the same subject.
            this.DataContext = null;
            this.DataContext = subject;
        }

        //刷新影评
        private void hlbRefreshReviews_Click(object sender, RoutedEventArgs e)
        {
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                // A new Reviews per refresh; the list box is bound to its still-empty collection
                // right away and updates as LoadListFromXml fills it.
                reviews = new Reviews(subject.ID);
                reviews.LoadReviews();
                lbReviews.DataContext = reviews.ReviewList;
            }
        }

        //打开设置
        private void barButtonSetting_Click(object sender, EventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/SettingPage.xaml", UriKind.Relative));
        }

        // 刷新详情
        private void barButtonRefreshSubject_Click(object sender, EventArgs e)
        {
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                subject.LoadSubject(true);
            }
        }

        //刷新评论
        private void barButtonRefreshReviews_Click(object sender, EventArgs e)
        {
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                // Delegates to the hyperlink handler, which checks the network again and ignores
                // the null sender and arguments.
                hlbRefreshReviews_Click(null, null);
            }
        }

        //通过短信分享
        private void barMenuShareBySms_Click(object sender, EventArgs e)
        {
            //Shared分享
            SmsComposeTask sms = new SmsComposeTask();
            string smsBody = "这个帖子很不错哦,速度围观！";
            // Produces the fixed prefix, then the title inside 《》 marks, then the subject's
            // PageUri appended with no separator.
            sms.Body = string.Format("{0}《{1}》{2}", smsBody, subject.Title, subject.PageUri);
            sms.Show();
        }

        //用浏览器查看
        private void barMenuViewByBrowser_Click(object sender, EventArgs e)
        {
            WebBrowserTask browser = new WebBrowserTask();
            browser.URL = subject.PageUri;
            browser.Show();
        }
    }
}
