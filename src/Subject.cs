/*
 * Base type for the book, movie and music subjects. Create turns an ID URL into the right
 * subclass. LoadSubject then fetches the entry through a new DataAccess, and the callback parses
 * it with the virtual LoadSubjectFromXml before raising OnLoadSubjectCompleted. The base parse
 * fills the Atom fields, rating and tags and creates an empty Authors list, which subclass
 * overrides fill after calling it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace DouBanSearch
{
    public class Subject
    {
        public delegate void LoadSubjectCompleted();
        /// <summary>
        /// Invoked after every parse in OnLoadDataCompleted; DetailPage assigns it before calling
        /// LoadSubject.
        /// </summary>
        public LoadSubjectCompleted OnLoadSubjectCompleted;
        
        #region 字段及属性
        public string ID { get; set; }//ID
        public string Title { get; set; }//条目标题
        public string Summary { get; set; }//条目摘要
        public List<string> Authors { get; set; }//作者
        public string PageUri { get; set; }//返回一个主题链接
        public string ApiUri { get; set; }//返回此主题的API URL
        public string ImageUri { get; set; }//图像的URL
        public Dictionary<string, int> Tags { get; set; }//标签和标签的频率
        public Rate Rating { get; set; }//评分
        public string ShortID { get; set; }//短ID
        public SubjectType SubType { get; set; }//类型
        #endregion

        #region 静态函数
        //用来创建对象的Static函数
        public static Subject Create(string subjectID)
        {
            Subject subject = null;
            // The type is read from the ID's text: an ID containing "book" becomes a Book, tested
            // before "movie" and then "music".
            if (subjectID.Contains("book"))
            {
                subject = new Book();
                subject.SubType = SubjectType.Book;
            }
            else if (subjectID.Contains("movie"))
            {
                subject = new Movie();
                subject.SubType = SubjectType.Movie;
            }
            else if (subjectID.Contains("music"))
            {
                subject = new Music();
                subject.SubType = SubjectType.Music;
            }
            subject.ID = subjectID;
            subject.ShortID = subjectID.Substring(subjectID.LastIndexOf('/') + 1);
            return subject;
        }
        #endregion


        #region 虚函数
        //获取条目的详细数据，条目的ID就是在接口中的一个URL
        public void LoadSubject(bool isRefresh)
        {
            // A new DataAccess per call, each carrying its own completion subscription, so
            // repeated refreshes do not share handlers.
            DataAccess dataAccess = new DataAccess();
            dataAccess.OnLoadDataCompleted += OnLoadDataCompleted;
            if (isRefresh)
            {
                dataAccess.GetDataFromNet(this.ID, true);
            }
            else
            {
                dataAccess.GetDataFromCache(this.ID);
            }
        }
        //回调函数，赋值
        void OnLoadDataCompleted(string result)
        {
            XElement entry = XElement.Parse(result);
            LoadSubjectFromXml(entry);
            OnLoadSubjectCompleted();
        }

        //从XML中获取属性信息（包括基类中定义的）
        public virtual void LoadSubjectFromXml(XElement entry)
        {
            //Atom命名空间。就费解元素和属性而言，Atom的 element为缺省命名空间。
            XNamespace feedNamespace = "http://www.w3.org/2005/Atom";
            //DOUBAN命名空间。烹孀的属性依循@的形式，划着用于表烹孀的命名空间。
            XNamespace dbnsNamespace = "http://www.douban.com/xmlns/";
            //Google 命名空间。OpenSearch用于定x搜索信息，而GoogleData用于O置每次添加内容的星等（刻度）。
            XNamespace gNamespace = "http://schemas.google.com/g/2005";

            ID = entry.Element(feedNamespace + "id").Value;
            Title = entry.Element(feedNamespace + "title").Value;
            // Summary is optional; without the element, the previous value, or null, remains.
            if (entry.Element(feedNamespace + "summary") != null)
            {
                Summary = entry.Element(feedNamespace + "summary").Value;
            }
            IEnumerable<XElement> links = entry.Elements(feedNamespace + "link");
            // Links are read by position: first the API link, second the web page, third the
            // image.
            ApiUri = links.ElementAt(0).Attribute("href").Value;
            PageUri = links.ElementAt(1).Attribute("href").Value;
            ImageUri = links.ElementAt(2).Attribute("href").Value;
            XElement rating = entry.Element(gNamespace + "rating");
            Rate rate = new Rate();
            rate.Max = Convert.ToInt32(rating.Attribute("max").Value);
            rate.Min = Convert.ToInt32(rating.Attribute("min").Value);
            rate.NumRates = Convert.ToInt32(rating.Attribute("numRaters").Value);
            rate.Average = Convert.ToDouble(rating.Attribute("average").Value);
            Rating = rate;

            // Authors and Tags start empty on every parse, so a refresh does not accumulate old
            // values; subclasses add authors only after this point.
            Authors = new List<string>();
            Tags = new Dictionary<string, int>();
            foreach (var tag in entry.Elements(dbnsNamespace + "tag"))
            {
                string tagName = tag.Attribute("name").Value;
                int tagCount = Convert.ToInt32(tag.Attribute("count").Value);
                // Assigning by key means a repeated tag name keeps the count of its last
                // occurrence instead of throwing.
                Tags[tagName] = tagCount;
            } 
        }
        #endregion

    }
}
