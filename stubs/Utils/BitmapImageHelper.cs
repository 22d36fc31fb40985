// Stand-in for the maker's Utils library (not available): BitmapImageHelper, which builds frozen
// WPF images from files, URIs and bytes and shrinks image files on disk.
namespace Utils
{
    using System;
    using System.IO;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    public static class BitmapImageHelper
    {
        /// <summary>Loads the file fully into memory (the file is not kept open) and freezes it.</summary>
        public static ImageSource CreateImageSource(string filePath)
        {
            return CreateBitmapImage(File.ReadAllBytes(filePath));
        }

        /// <summary>Loads an image from a URI (file, http, pack), optionally decoded at the given width.</summary>
        public static ImageSource CreateImageSourceFromUri(string uri, int decodePixelWidth = 0)
        {
            var image = new BitmapImage();
            image.BeginInit();
            image.UriSource = new Uri(uri, UriKind.RelativeOrAbsolute);
            image.CacheOption = BitmapCacheOption.OnLoad;
            if (decodePixelWidth > 0)
                image.DecodePixelWidth = decodePixelWidth;
            image.EndInit();
            if (image.CanFreeze)
                image.Freeze();
            return image;
        }

        public static BitmapImage CreateBitmapImage(byte[] data)
        {
            return CreateBitmapImage(data, 0, 0);
        }

        /// <summary>Decodes the bytes, at the given pixel size when it is not 0, and freezes the image.</summary>
        public static BitmapImage CreateBitmapImage(byte[] data, int decodePixelWidth, int decodePixelHeight)
        {
            var image = new BitmapImage();
            using (var stream = new MemoryStream(data))
            {
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                if (decodePixelWidth > 0)
                    image.DecodePixelWidth = decodePixelWidth;
                if (decodePixelHeight > 0)
                    image.DecodePixelHeight = decodePixelHeight;
                image.EndInit();
            }
            image.Freeze();
            return image;
        }

        /// <summary>Scales the image file down (keeping its aspect ratio) to fit the box and rewrites it as JPEG.</summary>
        public static void ResizeImage(string filePath, int maxWidth, int maxHeight)
        {
            BitmapSource source;
            using (var stream = new MemoryStream(File.ReadAllBytes(filePath)))
                source = BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);

            double scale = Math.Min((double)maxWidth / source.PixelWidth, (double)maxHeight / source.PixelHeight);
            if (scale >= 1.0)
                return;
            var scaled = new TransformedBitmap(source, new ScaleTransform(scale, scale));
            var encoder = new JpegBitmapEncoder { QualityLevel = 90 };
            encoder.Frames.Add(BitmapFrame.Create(scaled));
            using (var output = File.Create(filePath))
                encoder.Save(output);
        }
    }
}
