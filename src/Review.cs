/*
 * Data holder for one review; Reviews fills it from an Atom entry, taking ApiUri, PageUri and
 * ImageUri from the first three entry links by position and the author links by their rel value.
 */
using System;

namespace DouBanSearch
{
    public class Review
    {
        public string ID { get; set; }
        public string Title { get; set; }
        public string Summary { get; set; }//评论的摘要
        public string AuthorName { get; set; }
        public string AuthorHeadUri { get; set; }//作者头像
        public string AuthorPageUri { get; set; }
        public string AuthorApiUri { get; set; }
        public DateTime PublishedTime { get; set; }//发布时间
        public DateTime UpdatedTime { get; set; }
        public string ApiUri { get; set; }
        public string ImageUri { get; set; }//图像的URL
        public string PageUri { get; set; }//该影评全文链接
        public string SubjectID { get; set; }
        public Rate Rating { get; set; }//评分
    }
}
