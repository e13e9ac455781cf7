/*
 * Holds the two list-size settings and raises PropertyChanged on every set so that bound controls
 * update. It saves itself as XML in the application's isolated store. GetAppConfig reads the saved
 * file, or returns a new instance with the field defaults 20 and 10. Save overwrites the file.
 * ClearAppConfig deletes it, so the next GetAppConfig returns the defaults again.
 */
using System.ComponentModel;
using System.IO;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;

namespace DouBanSearch
{
    /// <summary>
    /// The user's settings, kept as XML in the app's isolated store.
    /// </summary>
    public class Config : INotifyPropertyChanged
    {
        //设置在独立存储中的文件名
        public const string FileName = "Config.xml";
        /// <summary>
        /// XmlSerializer also starts from these values, so a saved file that lacks an element keeps
        /// that default.
        /// </summary>
        private int maxSearchResultsCount = 20;
        private int maxReviewsCount = 10;

        public event PropertyChangedEventHandler PropertyChanged;

        //搜索结果最大数目
        public int MaxSearchResultsCount
        {
            get { return maxSearchResultsCount; }
            set
            {
                maxSearchResultsCount = value;
                // Raised on every set, even when the value does not change.
                OnPropertyChanged("MaxSearchResultsCount");
            }
        }

        //评论最大数目
        public int MaxReviewsCount
        {
            get { return maxReviewsCount; }
            set
            {
                maxReviewsCount = value;
                OnPropertyChanged("MaxReviewsCount");
            }
        }

        //通知绑定的控件
        private void OnPropertyChanged(string propertyName)
        {
            // This is null when nothing has subscribed; calling it without the check would throw
            // NullReferenceException.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        //读取保存的设置，没有的话返回默认设置
        public static Config GetAppConfig()
        {
            using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (storage.FileExists(FileName))
                {
                    using (IsolatedStorageFileStream stream = storage.OpenFile(FileName, FileMode.Open))
                    {
                        // Returning here still disposes the stream and the store. A malformed file
                        // makes Deserialize throw instead of falling back to the defaults.
                        return (Config)new XmlSerializer(typeof(Config)).Deserialize(stream);
                    }
                }
            }
            return new Config();
        }

        //保存设置
        public void Save()
        {
            using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication())
            using (IsolatedStorageFileStream stream = storage.OpenFile(FileName, FileMode.Create))
            {
                new XmlSerializer(typeof(Config)).Serialize(stream, this);
            }
        }

        //清除保存的设置
        public void ClearAppConfig()
        {
            using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (storage.FileExists(FileName))
                {
                    // Only the file goes away: this instance and App.AppConfig keep their current
                    // values.
                    storage.DeleteFile(FileName);
                }
            }
        }
    }
}
