/*
 * Gives the music search its endpoint and turns a returned Atom feed into Music items, replacing
 * the list's contents.
 */
using System.Xml.Linq;


namespace DouBanSearch
{
    /// <summary>
    /// Music search against the music subjects endpoint.
    /// </summary>
    public class Musics : Subjects
    {
        //实现基类中定义的接口
        protected override string RestUri
        {
            get
            {
                return "http://api.douban.com/music/subjects";
            }
        }
        //实现基类中定义的接口
        protected override void LoadListFromXml(string xmlMusicList)
        {
            // Clearing first makes a repeat search replace the list rather than append to it. If
            // the text fails to parse, the list stays empty.
            SubjectList.Clear();

            //musicList的XMl的命名空间
            XNamespace ns = "http://www.w3.org/2005/Atom";
            XElement feed = XElement.Parse(xmlMusicList);
            //通过LINQ to XML来解析
            foreach (var entry in feed.Elements(ns + "entry"))
            {
                Music music = new Music();
                music.LoadSubjectFromXml(entry);
                SubjectList.Add(music);
            }
        }
    }
}
