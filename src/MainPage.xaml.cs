/*
 * Runs the search screen: a popup built in code holds a keyword box and a search button, and the
 * pivot's selected page decides which kind of subject is searched. Each search creates a new
 * Books, Musics or Movies object and stores it in the slot matching the pivot index. It then binds
 * that pivot's list box to the object's collection, which fills when the data arrives. Refresh
 * re-runs the stored search for the current pivot against the network, and tapping a result opens
 * DetailPage with the subject's ID.
 */
using System;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.Phone.Controls;

namespace DouBanSearch
{
    public partial class MainPage : PhoneApplicationPage
    {
        //为搜索所用
        private Popup pop;
        /// <summary>
        /// Trimmed text of the popup's box, updated on every keystroke; null until something is
        /// typed, which Subjects sends as an empty tag.
        /// </summary>
        private string keyword;

        //保存搜索图书、电影、音乐的实例
        private Subjects[] subjectsList = new Subjects[3] { null, null, null };

        public MainPage()
        {
            InitializeComponent();
            // The popup is built once, so the keyword box keeps its text between openings.
            InitPop();
        }

        //创建搜索栏：关键词输入框和搜索按钮
        private void InitPop()
        {
            TextBox txbKeyword = new TextBox();
            txbKeyword.TextChanged += txbKeyword_TextChanged;
            Button btnSearch = new Button();
            btnSearch.Content = "搜索";
            btnSearch.Click += btnSearch_Click;
            StackPanel panel = new StackPanel();
            panel.Children.Add(txbKeyword);
            panel.Children.Add(btnSearch);
            pop = new Popup();
            pop.Child = panel;
        }

        //响应TextBox改变事件
        private void txbKeyword_TextChanged(object sender, TextChangedEventArgs e)
        {
            keyword = ((TextBox)(sender)).Text.Trim();
        }

        //响应搜索键
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                // The pivot index doubles as the subjectsList slot: 0 books, 1 music, 2 movies;
                // any other index does nothing.
                switch (rootPivot.SelectedIndex)
                {
                    case 0: //图书类
                        // A fresh object per search, so the list box is rebound to a new
                        // collection instead of the previous search's one.
                        subjectsList[0] = new Books();
                        subjectsList[0].Keyword = keyword;
                        subjectsList[0].SearchKeyword(false);
                        lbBooks.DataContext = subjectsList[0].SubjectList;
                        pop.IsOpen = false;
                        break;
                    case 1://音乐类
                        subjectsList[1] = new Musics();
                        subjectsList[1].Keyword = keyword;
                        subjectsList[1].SearchKeyword(false);
                        lbMusics.DataContext = subjectsList[1].SubjectList;
                        pop.IsOpen = false;
                        break;
                    case 2://电影类
                        subjectsList[2] = new Movies();
                        subjectsList[2].Keyword = keyword;
                        subjectsList[2].SearchKeyword(false);
                        lbMovies.DataContext = subjectsList[2].SubjectList;
                        pop.IsOpen = false;
                        break;
                }
            }
        }

        //打开搜索栏
        private void barButtonSearch_Click(object sender, EventArgs e)
        {
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                pop.IsOpen = !pop.IsOpen;
            }
        }

        //刷新列表
        private void barButtonRefreshList_Click(object sender, EventArgs e)
        {
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                // Null until a search has run on this pivot page, in which case refresh does
                // nothing.
                if (subjectsList[rootPivot.SelectedIndex] != null)
                {
                    subjectsList[rootPivot.SelectedIndex].SearchKeyword(true);
                }
            }
        }
        
        //打开所选条目的详情页
        private void lbSubjects_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListBox listBox = (ListBox)sender;
            Subject subject = listBox.SelectedItem as Subject;
            // The list is cleared on a new search or refresh, which leaves nothing selected.
            if (subject != null)
            {
                // The subject's ID is a URL; Subject.Create on the detail page looks for "book",
                // "movie" or "music" in it to pick the type.
                this.NavigationService.Navigate(new Uri("/DetailPage.xaml?id=" + subject.ID, UriKind.Relative));
                // Unselected, so that tapping the same subject again opens it again.
                listBox.SelectedIndex = -1;
            }
        }

        //打开设置页
        private void barButtonSetting_Click(object sender, EventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/SettingPage.xaml", UriKind.Relative));
        }
    }
}
