/*
 * Adds book-specific details to Subject by reading the douban:attribute children of one Atom
 * entry. LoadSubjectFromXml runs the base parse first, which sets the shared fields and creates
 * empty Authors and Tags. It then walks every attribute and sorts its text into a field by the
 * value of its name attribute. Author and translator values accumulate in lists, each other
 * recognised name overwrites its field so the last occurrence wins, and unrecognised names are
 * ignored.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace DouBanSearch
{
    public class Book : Subject
    {
        public string Isbn10 { get; set; }//10位ISBN
        public string Isbn13 { get; set; }//13位ISBN
        public string Issn { get; set; }//ISSN
        public string Pages { get; set; }//页数
       
        /// <summary>
        /// Filled only by LoadSubjectFromXml, one item per translator attribute, in document order.
        /// </summary>
        public List<string> Translators { get; set; }         
        public string Price { get; set; }
        public string Publisher { get; set; }//出版商
        public string PubDate { get; set; }//出版时间
        public string Binding { get; set; }//装订方式
        public string AuthorIntro { get; set; }//作者简介
        public string Subtitle { get; set; }//副标题
        public string Aka { get; set; }


        //重载：从XML中获取属性信息（包括基类中定义的）
        public override void LoadSubjectFromXml(XElement entry)
        {
            //基类属性赋值
            base.LoadSubjectFromXml(entry);
            //Douban专用命名空间
            XNamespace dbnsNamespace = "http://www.douban.com/xmlns/";
            // Recreated on every load so that reloading the same entry, as a refresh does, does
            // not append duplicate names.
            Translators = new List<string>();
            IEnumerable<XElement> attributes = entry.Elements(dbnsNamespace + "attribute");
            foreach (var attribute in attributes)
            {
                switch (attribute.Attribute("name").Value)
                {
                    case "author":
                        // Authors exists here only because the base call above creates it; moving
                        // that call below the loop would leave Authors null.
                        Authors.Add(attribute.Value);
                        break;
                    case "translator":
                        Translators.Add(attribute.Value);
                        break;
                    case "author-intro":
                        AuthorIntro = attribute.Value;
                        break;
                    case "isbn10":
                        Isbn10 = attribute.Value;
                        break;
                    case "isbn13":
                        Isbn13 = attribute.Value;
                        break;
                    case "issn":
                        Issn = attribute.Value;
                        break;
                    case "price":
                        // A price of 45.00 is stored as "[45.00]"; when no price attribute is
                        // present, Price stays null.
                        Price = "[" + attribute.Value + "]";
                        //有价格信息的话，给价格加个"[]",不然的话Binding说明后面显示"-"
                        break;
                    case "publisher":
                        Publisher = attribute.Value;
                        break;
                    case "pubdate":
                        PubDate = attribute.Value;
                        break;
                    case "pages":
                        Pages = attribute.Value;
                        break;
                    case "binding":
                        Binding = attribute.Value;
                        break;
                    case "aka":
                        Aka = attribute.Value;
                        break;
                    case "subtitle":
                        Subtitle = attribute.Value;
                        break;
                }
            }
        }
    }
}
