using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace WeChatMultiFusion.Converters
{
    /// <summary>
    /// An image file's path to the image, for targets typed object such as
    /// FadeEffectController.FadeContent; null when there is no such file.
    /// </summary>
    public class PathToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is string path && File.Exists(path) ? new BitmapImage(new Uri(path)) : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
