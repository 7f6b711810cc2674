/*
 * Stores a custom picture for a device as a device property. SetGraphic loads an image file,
 * re-encodes it as JPEG, gzips it and stores it as Base64 under OtherDeviceGraphic, and GetGraphic
 * reverses those steps into a frozen BitmapImage. The file path is kept separately by
 * SetGraphicPath. Either setter clears both properties when the path is empty or names no existing
 * file.
 */
using System.IO;
using System.Windows.Media.Imaging;
using Cyravex.Business.SelectionTool.Model;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO.Compression;

namespace Cyravex.Base.Prism.SelectionTool.Helper;

public static class OtherDeviceGraphicHelper
{

    private static byte[] Compress(byte[] data)
    {
                
        using var output = new MemoryStream();
        using (var zip = new GZipStream(output, CompressionMode.Compress))
        {
            zip.Write(data, 0, data.Length);
            // Closing the gzip stream first writes its final block and footer, so ToArray returns
            // a complete gzip stream.
            zip.Close();
            return output.ToArray();
        }
    }

    private static byte[] ConvertToByteArray(Image bitmapImage)
    {
        MemoryStream stream = new MemoryStream();
        bitmapImage.Save(stream, ImageFormat.Jpeg);
        return stream.GetBuffer();
    }

    private static byte[] Decompress(byte[] data)
    {
        using var input = new MemoryStream(data);
        using var unzip = new GZipStream(input, CompressionMode.Decompress);
        using var output = new MemoryStream();
        var buffer = new byte[4096];
        int read;
        // Copies in 4096-byte chunks until Read returns zero at the end of the decompressed data.
        while ((read = unzip.Read(buffer, 0, buffer.Length)) > 0)
        {
            output.Write(buffer, 0, read);
        }
        return output.ToArray();
    }

    public static string GetGraphicPath(Device device)
    {
        return device.GetProperty("OtherDeviceGraphicPath")?.ToString();
    }

    public static BitmapImage GetGraphic(Device device)
    {

        var str = device.GetProperty("OtherDeviceGraphic")?.ToString();
        // A device without a stored graphic yields null rather than an empty image.
        if (str == null)
        {
            return null;
        }

        var data = Convert.FromBase64String(str);
        data = Decompress(data);
            
        var image = new BitmapImage();
        image.BeginInit();
        image.StreamSource = new MemoryStream(data);
        image.EndInit();
        // Freezing makes the bitmap immutable, so it can be used from threads other than the one
        // that created it.
        image.Freeze();
        return image;
    }

    public static void SetGraphic(Device device, string path)
    {
        if (string.IsNullOrEmpty(path) || !File.Exists(path))
        {
            device.RemoveProperty("OtherDeviceGraphic");
            device.RemoveProperty("OtherDeviceGraphicPath");
            return;
        }

        using var sourceImage = System.Drawing.Image.FromFile(path);
        var str = Convert.ToBase64String(Compress(ConvertToByteArray(sourceImage)));
        device.SetProperty("OtherDeviceGraphic", str, true);
    }
        
    public static void SetGraphicPath(Device device, string path)
    {
        if (string.IsNullOrEmpty(path) || !File.Exists(path))
        {
            device.RemoveProperty("OtherDeviceGraphic");
            device.RemoveProperty("OtherDeviceGraphicPath");
            return;
        }
        device.SetProperty("OtherDeviceGraphicPath", path, true);
    }
}
