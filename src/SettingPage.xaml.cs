/*
 * Lets the user edit, save, cancel or reset the shared App.AppConfig, and clear the response
 * cache. The page binds its controls to that shared instance and Save persists it. Cancel and the
 * reset replace it with a freshly read Config, and every path except cache clearing ends by going
 * back. Clearing walks the app's isolated storage and deletes every file other than the settings
 * file.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.IO.IsolatedStorage;

namespace DouBanSearch
{
    public partial class SettingPage : PhoneApplicationPage
    {
        // 用于清除缓存
        private IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication();

        public SettingPage()
        {
            InitializeComponent();
        }

        //页面加载触发事件，将当前设置实例绑定到控件
        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Bound to the live instance rather than a copy, which is why Cancel has to replace
            // it.
            LayoutRoot.DataContext = App.AppConfig;
        }

        //保存设置
        private void barButtonSave_Click(object sender, EventArgs e)
        {
            // Save persists the edits; Cancel reads the saved settings back, undoing them.
            App.AppConfig.Save();
            this.NavigationService.GoBack();
        }

        //取消设置，返回上一页面
        private void barButtonCancel_Click(object sender, EventArgs e)
        {
            App.AppConfig = Config.GetAppConfig();
            this.NavigationService.GoBack();
        }

        //清除缓存
        private void barMenuClearCache_Click(object sender, EventArgs e)
        {
            // Any storage error ends the loop silently; files already deleted stay deleted.
            try
            {
                if (storage != null)
                {
                    // Only the cached responses are deleted; the saved settings stay.
                    foreach (string fileName in storage.GetFileNames("*"))
                    {
                        if (fileName != Config.FileName)
                        {
                            storage.DeleteFile(fileName);
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        //恢复默认设置
        private void barMenuLoadDefault_Click(object sender, EventArgs e)
        {
            //提示二次确认
            MessageBoxResult result = MessageBox.Show("恢复默认设置会重置自定义配置!",
                    "你确认要恢复默认设置吗？",
                    MessageBoxButton.OKCancel);
            // Only OK resets; Cancel or dismissing the dialog leaves the settings and the page as
            // they are.
            switch (result)
            {
                case MessageBoxResult.OK:
                    //清除设置
                    App.AppConfig.ClearAppConfig();
                    //重新取得默认设置并绑定到页面控件
                    App.AppConfig = Config.GetAppConfig();
                    this.NavigationService.GoBack();
                    break;
            }
        }

    }
}
