/*
 * Gives the movie search its endpoint and turns a returned Atom feed into Movie items, replacing
 * the list's contents.
 */
using System.Xml.Linq;


namespace DouBanSearch
{
    /// <summary>
    /// Movie search against the movie subjects endpoint.
    /// </summary>
    public class Movies : Subjects
    {
        //实现基类中定义的接口
        protected override string RestUri
        {
            get
            {
                return "http://api.douban.com/movie/subjects";
            }
        }
        //实现基类中定义的接口
        protected override void LoadListFromXml(string xmlMovieList)
        {
            // Clearing first makes a repeat search replace the list rather than append to it. If
            // the text fails to parse, the list stays empty.
            SubjectList.Clear();

            //movieList的XMl的命名空间
            XNamespace ns = "http://www.w3.org/2005/Atom";
            XElement feed = XElement.Parse(xmlMovieList);
            //通过LINQ to XML来解析
            foreach (var entry in feed.Elements(ns + "entry"))
            {
                Movie movie = new Movie();
                movie.LoadSubjectFromXml(entry);
                SubjectList.Add(movie);
            }
        }
    }
}
