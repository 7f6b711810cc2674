// Written for this build: the download of an update package into a stream (TstCloudSignalrUpdateSystemProvider calls it).
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace Cyravex.SelectionTool.Platform.Siemens.Update.Providers;

internal static class HttpClientDownloadExtensions
{
    private const int BufferSize = 81920;

    /// <summary>
    /// Downloads the resource at <paramref name="url"/> into <paramref name="destination"/>; reports the share done (0 to 1)
    /// when the server names the length. A failing status code throws.
    /// </summary>
    public static async Task DownloadDataAsync(this HttpClient client, string url, Stream destination, IProgress<float> progress)
    {
        using var response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false);
        response.EnsureSuccessStatusCode();

        var length = response.Content.Headers.ContentLength;
        using var source = await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
        var buffer = new byte[BufferSize];
        long done = 0;
        int read;
        while ((read = await source.ReadAsync(buffer, 0, buffer.Length).ConfigureAwait(false)) > 0)
        {
            await destination.WriteAsync(buffer, 0, read).ConfigureAwait(false);
            done += read;
            if (length > 0)
            {
                progress?.Report((float)done / length.Value);
            }
        }

        await destination.FlushAsync().ConfigureAwait(false);
        progress?.Report(1f);
    }
}
