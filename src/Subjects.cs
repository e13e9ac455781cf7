/*
 * Base for keyword searches: a subclass supplies RestUri and LoadListFromXml. The single
 * DataAccess wired in the constructor routes every result of SearchKeyword into that parser.
 */
using System;
using System.Collections.ObjectModel;


namespace DouBanSearch
{
    public class Subjects
    {        
        //Subject的集合，用来保存List<Subject>
        public ObservableCollection<Subject> SubjectList;
        public string Keyword { get; set; }//用户输入的搜索关键词
        protected virtual string RestUri { get { return ""; } }//REST的URL
        protected DataAccess dataAccess;
        public Subjects()
        {
            //初始化
            SubjectList = new ObservableCollection<Subject>();
            dataAccess = new DataAccess();
            dataAccess.OnLoadDataCompleted += OnLoadDataCompleted;
        }


        //刷新时从网上获取最新的数据，否则读取本地缓存。
        public void SearchKeyword(bool isRefresh)
        {
            int maxCount = App.AppConfig.MaxSearchResultsCount;
            string fullUri = string.Format("{0}?tag={1}&max-results={2}", RestUri, Uri.EscapeDataString(Keyword ?? ""), maxCount);
            if (isRefresh)
            {
                dataAccess.GetDataFromNet(fullUri, isRefresh);
            }
            else
            {
                dataAccess.GetDataFromCache(fullUri);
            }
        }

        //获取成功后，转换为List<Subject>。
        void OnLoadDataCompleted(string result)
        {
            // Parsing is left to the subclass override, which in Books replaces SubjectList's
            // contents.
            LoadListFromXml(result);
        }


        //虚方法，这里只是定义一下，具体实现放在子类。
        protected virtual void LoadListFromXml(string xmlList) { }
           
          
       
    }
}
