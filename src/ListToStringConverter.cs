/*
 * Turns a bound List<string> into one slash-separated string for display; it only converts toward
 * the view.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Data;

namespace DouBanSearch
{
    public class ListToStringConverter : IValueConverter
    {        
        #region IValueConverter Members
        //指将数值从模型传递给目标时进行转换
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The bound value must be a List<string>; ["A","B","C"] builds "A/B/C/" and the trim
            // gives "A/B/C", while an empty list gives "".
            List<string> list = (List<string>)value;
            string result = "";
            foreach (var item in list)
            {
                result = result + item + "/";
            }
            return result.TrimEnd(new char[] { '/' });
            //TrimEnd()函数是用来去除尾部指定的字符的，在这里用来去除尾部的"/"
        }
        //将指定的值转换为绑定目标使用的类型。 
        public object ConvertBack(object value, Type targetType, object parameter,System.Globalization.CultureInfo culture)
        {
            // Edits in the view are not turned back into a list.
            return null;
        }

        #endregion
    }
}
