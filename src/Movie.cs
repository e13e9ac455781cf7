/*
 * Adds film details to Subject from the douban:attribute children of an Atom entry. After the base
 * parse fills the shared fields and creates Authors, each attribute is routed by its name value.
 * Writer, cast, country and language values collect in lists, authors join the inherited list, and
 * the remaining known names overwrite a single string field, so the last occurrence wins. Unknown
 * names are skipped.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace DouBanSearch
{
    public class Movie : Subject
    {

        public string CollectionUri { get; set; }
        public string Imdb { get; set; }//IMDB的ID
        /// <summary>
        /// Only one value is kept; with several director attributes the last one wins.
        /// </summary>
        public string Director { get; set; }//导演
        public List<string> Writers { get; set; }//编剧
        public List<string> Casts { get; set; }//演员
        /// <summary>
        /// Stored as the raw attribute text, without parsing.
        /// </summary>
        public string Year { get; set; }//上映日期
        public List<string> Countrys { get; set; }//国家
        public List<string> Languages { get; set; }//语言
        public string PubDate { get; set; }//voddate
        public string Site { get; set; }//网站
        public string Publisher { get; set; }//制片公司


        //重载：从XML中获取属性信息（包括基类中定义的）
        public override void LoadSubjectFromXml(XElement entry)
        {
            //基类属性赋值
            base.LoadSubjectFromXml(entry);
            //Douban专用命名空间
            XNamespace dbnsNamespace = "http://www.douban.com/xmlns/";
            // All four lists are rebuilt on each load so a refresh of the same entry starts empty
            // instead of doubling the names.
            Languages = new List<string>();
            Writers = new List<string>();
            Casts = new List<string>();
            Countrys = new List<string>();
            IEnumerable<XElement> attributes = entry.Elements(dbnsNamespace + "attribute");
            foreach (var attribute in attributes)
            {
                switch (attribute.Attribute("name").Value)
                {
                    case "author":
                        // Authors was just created by the base call, which must stay first.
                        Authors.Add(attribute.Value);
                        break;
                    case "director":
                        Director = attribute.Value;
                        break;
                    case "year":
                        Year = attribute.Value;
                        break;
                    case "pubdate":
                        PubDate = attribute.Value;
                        break;
                    case "imdb":
                        Imdb = attribute.Value;
                        break;
                    case "writer":
                        Writers.Add(attribute.Value);
                        break;
                    case "cast":
                        Casts.Add(attribute.Value);
                        break;
                    case "country":
                        Countrys.Add(attribute.Value);
                        break;
                    case "language":
                        Languages.Add(attribute.Value);
                        break;
                    case "site":
                        Site = attribute.Value;
                        break;
                    case "publisher":
                        Publisher = attribute.Value;
                        break;
                }
            }
        }

    }
}
