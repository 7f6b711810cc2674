/*
 * Reads and caches the pixel size of a graphic given as a local file path or, when flagged as a
 * web graphic, a URL. The result is a (width, height) tuple. Results are kept in a process-wide
 * thread-safe dictionary keyed by the exact path string, and entries are never removed, so a file
 * changed on disk keeps its first measured size.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Windows.Media.Imaging;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;

internal static class GraphicsDimensionsCache
{
    private static readonly ConcurrentDictionary<string, Tuple<int, int>> CachedSizes =
        new ConcurrentDictionary<string, Tuple<int, int>>();

    public static Tuple<int, int> GetImageDimension(string fullFilePath, bool isWebGraphic = false)
    {
        // A missing local file yields (0, 0) and is not cached, so it is measured once it appears.
        // Web graphics skip this check and always reach the reader.
        if (isWebGraphic is false && File.Exists(fullFilePath) is false)
            return new Tuple<int, int>(0, 0);

        if (CachedSizes.TryGetValue(fullFilePath, out var dimensions))
            return dimensions;

        dimensions = ReadDimensionFromFile(fullFilePath, isWebGraphic);
        // If two threads measure the same path at once, both read it and the first add wins. Each
        // caller still returns its own, equal, reading.
        _ = CachedSizes.TryAdd(fullFilePath, dimensions);
        return dimensions;
    }

    private static Tuple<int, int> ReadDimensionFromFile(string fullPath, bool isWebGraphic)
    {
        if (isWebGraphic)
        {
            // The download runs synchronously, so the caller's thread blocks until the stream
            // arrives.
            var downloadedImageAsStream = new HttpClient()
                .GetStreamAsync(fullPath)
                .ConfigureAwait(false)
                .GetAwaiter()
                .GetResult();
            using var bitmap = new System.Drawing.Bitmap(downloadedImageAsStream);

            return new Tuple<int, int>(bitmap.Width, bitmap.Height);
        }
        else
        {
            using var fileStream = File.OpenRead(fullPath);
            // OnLoad makes the decoder read all pixel data before the using block closes the
            // stream.
            var bitmapDecoder = BitmapDecoder.Create(fileStream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
            // Width and height are maxima taken separately over all frames, so they can come from
            // different frames. For example, frames of 16x16 and 32x24 give (32, 24).
            var width = bitmapDecoder.Frames.Max(f => f.PixelWidth);
            var height = bitmapDecoder.Frames.Max(f => f.PixelHeight);

            return new Tuple<int, int>(width, height);
        }
    }
}
