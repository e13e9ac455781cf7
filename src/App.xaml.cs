using System.Windows;
using Microsoft.Phone.Controls;

namespace DouBanSearch
{
    public partial class App : Application
    {
        //全局的设置，启动时读取
        public static Config AppConfig;

        //应用的根框架
        public PhoneApplicationFrame RootFrame { get; private set; }

        public App()
        {
            InitializeComponent();
            AppConfig = Config.GetAppConfig();
            // The frame navigates to the start page that WMAppManifest.xml names.
            RootFrame = new PhoneApplicationFrame();
            RootVisual = RootFrame;
        }
    }
}
