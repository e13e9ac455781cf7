/*
 * Fetches and parses the reviews of one subject. The constructor wires a single DataAccess to the
 * parser, so each LoadReviews call ends in LoadListFromXml, which turns every Atom entry into a
 * Review. Parsing goes into a temporary list first. Only after every entry has been read is the
 * public collection emptied and refilled, keeping the same instance that the page bound.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;


namespace DouBanSearch
{
    public class Reviews
    {
        /// <summary>
        /// The same instance lives for the whole object, so a binding made before loading sees the
        /// reviews arrive through collection change events.
        /// </summary>
        public ObservableCollection<Review> ReviewList;
        private DataAccess dataAccess;
        public Reviews(string subjectID)
        {
            ReviewList = new ObservableCollection<Review>();
            dataAccess = new DataAccess();
            dataAccess.OnLoadDataCompleted += OnLoadDataComplete;
            this.SubjectID = subjectID;
        }
        public string SubjectID { get; set; }//主体 Subject 的ID
        

        //从网上获取数据
        public void LoadReviews()
        {
            string fullUri = string.Format("{0}/reviews?orderby=time&max-results={1}", SubjectID, App.AppConfig.MaxReviewsCount);
            // Only the network path is used here, never the cache read.
            dataAccess.GetDataFromNet(fullUri, false);
        }

        //将数据加载入List<Review>
        void OnLoadDataComplete(string result)
        {
            LoadListFromXml(result);
        }

        protected void LoadListFromXml(string xmlList)
        {
            //Atom命名空间。就费解元素和属性而言，Atom的 element为缺省命名空间。
            XNamespace feedNamespace = "http://www.w3.org/2005/Atom";

            ObservableCollection<Review> tempList = new ObservableCollection<Review>();

            XElement feed = XElement.Parse(xmlList);
            IEnumerable<XElement> entries = feed.Elements(feedNamespace + "entry");
            foreach (var entry in entries)
            {
                Review review = new Review();
                review.ID = entry.Element(feedNamespace + "id").Value;
                review.Title = entry.Element(feedNamespace + "title").Value;
                review.Summary = entry.Element(feedNamespace + "summary").Value;
                review.PublishedTime = Convert.ToDateTime(entry.Element(feedNamespace + "published").Value);
                review.UpdatedTime = Convert.ToDateTime(entry.Element(feedNamespace + "updated").Value);

                IEnumerable<XElement> links = entry.Elements(feedNamespace + "link");
                review.ApiUri = links.ElementAt(0).Attribute("href").Value;
                review.PageUri = links.ElementAt(1).Attribute("href").Value;
                review.ImageUri = links.ElementAt(2).Attribute("href").Value;

                IEnumerable<XElement> authorUris = entry.Element(feedNamespace + "author").Elements(feedNamespace + "link");
                foreach (var uri in authorUris)
                {
                    string str = uri.Attribute("href").Value;
                    // Author links are sorted by rel; any other rel value is ignored and leaves
                    // its field null.
                    switch (uri.Attribute("rel").Value)
                    {
                        case "self":
                            review.AuthorApiUri = str;
                            break;
                        case "alternate":
                            review.AuthorPageUri = str;
                            break;
                        case "icon":
                            review.AuthorHeadUri = str;
                            break;
                    }
                }



                review.AuthorName = entry.Element(feedNamespace + "author").Element(feedNamespace + "name").Value;

                tempList.Add(review);

            }

            // Because parsing finished above, an exception while reading the feed leaves the
            // previous reviews in place instead of an empty list.
            ReviewList.Clear();

            //影评
            foreach (var review in tempList)
            {

                ReviewList.Add(review);

            }            
        }
    }
}
