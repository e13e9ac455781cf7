/*
 * Points the shared keyword search of Subjects at the book endpoint and turns the returned Atom
 * feed into Book objects, one per entry and in feed order.
 */
using System.Xml.Linq;


namespace DouBanSearch
{
    public class Books : Subjects
    {
        //实现基类中定义的接口
        protected override string RestUri
        {
            get
            {
                return "http://api.douban.com/book/subjects";
            }
        }
        //实现基类中定义的接口
        protected override void LoadListFromXml(string xmlBookList)
        {
            // Emptied before parsing so each search or refresh replaces the bound results rather
            // than appending to them.
            SubjectList.Clear();

            //bookList的XMl的命名空间    
            XNamespace ns = "http://www.w3.org/2005/Atom";
            XElement feed = XElement.Parse(xmlBookList);
            //通过LINQ to XML来解析
            foreach (var entry in feed.Elements(ns + "entry"))
            {
                Book book = new Book();
                book.LoadSubjectFromXml(entry);
                SubjectList.Add(book);
            }

        }

    }
}
