/*
 * Loads an image file into a frozen WPF BitmapImage. The file is read fully into memory and
 * decoded with OnLoad caching, so the stream can be disposed right away and the file isn't held
 * open. A missing file returns an empty, uninitialised BitmapImage rather than null. Decode
 * failures are logged and give null.
 */
using System;
using System.Windows.Media.Imaging;
using System.IO;

namespace VeldaRen
{
    public class ImageUtil
    {
        public static BitmapImage GetImage(string imagePath)
        {
            try
            {
                BitmapImage bi = new BitmapImage();
                if (File.Exists(imagePath))
                {
                    bi.BeginInit();
                    bi.CacheOption = BitmapCacheOption.OnLoad;
                    using (Stream ms = new MemoryStream(File.ReadAllBytes(imagePath)))
                    {
                        bi.StreamSource = ms;
                        bi.EndInit();
                        bi.Freeze();
                    }
                }
                return bi;
            }
            catch(Exception ex)
            {
                LogUtil.Error("ImageUtil", "GetImage fail:" + ex.Message);
                return null;
            }
        }
    }
}
