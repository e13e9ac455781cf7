/*
 * Rating figures that Subject fills from a rating element's attributes.
 */
namespace DouBanSearch
{
    public class Rate
    {
        public int Min { get; set; }//最小
        public int Max { get; set; }//最大
        public int NumRates { get; set; }//已有的评分数目
        public double Average { get; set; }//平局评分
    }
}
