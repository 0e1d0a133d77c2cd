/*
 * Holds plain data classes for videos, server messages and ratings, an empty banner view type, and
 * a converter that turns a byte array into an image source. The two video classes differ only in
 * the image field: a string in one, raw bytes in the other, which is the form the converter reads.
 */
using System;
using Xamarin.Forms;

namespace LifeHacks
{
    /// <summary>
    /// The banner ad. Its renderer, the ad service, fills it on a phone.
    /// </summary>
    public class AdmobBannerView : View
    {
    }
    public class lifeHacksVideos
    {
        public string videoUrl{get;set;}
        public string imageUrl { get; set; }
        public string title { get; set; }
    }
    public class lifeHacksVideos1
    {
        public string videoUrl { get; set; }
        public byte[] imageUrl { get; set; }
        public string title { get; set; }
    }
    public class ArrayToImageConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var bmp = value as byte[];
            if (bmp == null)
            {
                return null;
            }
            // Each stream request gets a new MemoryStream over the same array, so the image can be
            // read again. Any value that is not a byte array, null included, gives null.
            return ImageSource.FromStream(() => new System.IO.MemoryStream(bmp));
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }

    }
    public class serverMessage2
    {
        public string imageUrl { get; set; }
        public string videoUrl { get; set; }
        public string message { get; set; }
        public string appName { get; set; }
        public string downloadLink { get; set; }
        public string isvisible { get; set; }
    }
    public class rating
    {
        public string message { get; set; }
        public string appName { get; set; }
    }
}
