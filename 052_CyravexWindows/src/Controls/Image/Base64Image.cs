using System;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Cyravex.Windows.Controls.Image
{
    /// <summary>
    /// Image element showing a picture given as base64 text (the payload of a data URL, as in SVG image
    /// elements). With ShouldCompress the picture is decoded no larger than the element's width, which saves
    /// memory for large embedded pictures.
    /// </summary>
    public class Base64Image : System.Windows.Controls.Image
    {
        public static readonly DependencyProperty Base64SourceProperty = DependencyProperty.Register(
            nameof(Base64Source), typeof(string), typeof(Base64Image), new PropertyMetadata(null, OnSourceChanged));

        public static readonly DependencyProperty ShouldCompressProperty = DependencyProperty.Register(
            nameof(ShouldCompress), typeof(bool), typeof(Base64Image), new PropertyMetadata(false, OnSourceChanged));

        public string Base64Source
        {
            get => (string)GetValue(Base64SourceProperty);
            set => SetValue(Base64SourceProperty, value);
        }

        public bool ShouldCompress
        {
            get => (bool)GetValue(ShouldCompressProperty);
            set => SetValue(ShouldCompressProperty, value);
        }

        private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var image = (Base64Image)d;
            image.Source = string.IsNullOrEmpty(image.Base64Source) ? null : image.Decode(image.Base64Source);
        }

        private BitmapImage Decode(string base64Source)
        {
            var bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.CacheOption = BitmapCacheOption.OnLoad;
            bitmap.StreamSource = new MemoryStream(Convert.FromBase64String(base64Source));
            if (ShouldCompress && !double.IsNaN(Width) && Width > 0)
            {
                bitmap.DecodePixelWidth = (int)Math.Ceiling(Width);
            }

            bitmap.EndInit();
            bitmap.Freeze();
            return bitmap;
        }
    }
}
