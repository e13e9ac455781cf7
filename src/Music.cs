using System.Collections.Generic;
using System.Xml.Linq;

namespace DouBanSearch
{
    /// <summary>
    /// A music subject; its singers are shown as Authors.
    /// </summary>
    public class Music : Subject
    {
        //重载：从XML中获取属性信息（包括基类中定义的）
        public override void LoadSubjectFromXml(XElement entry)
        {
            //基类属性赋值
            base.LoadSubjectFromXml(entry);
            //Douban专用命名空间
            XNamespace dbnsNamespace = "http://www.douban.com/xmlns/";
            IEnumerable<XElement> attributes = entry.Elements(dbnsNamespace + "attribute");
            foreach (var attribute in attributes)
            {
                // Each singer is added to Authors, which the base method created.
                if (attribute.Attribute("name").Value == "singer")
                {
                    Authors.Add(attribute.Value);
                }
            }
        }
    }
}
