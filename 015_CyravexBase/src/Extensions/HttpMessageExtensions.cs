/*
 * Deep-copies HTTP requests and their content so that a request can be sent again. The request
 * clone copies method, URI, version, options and headers, and it rebuilds the body by buffering
 * the original content into memory.
 */
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace Cyravex.Base.Extensions
{
    public static class HttpMessageExtensions
    {
        public static HttpRequestMessage Clone(this HttpRequestMessage request)
        {
            HttpRequestMessage clone = new(request.Method, request.RequestUri)
            {
                Content = Clone(request.Content),
                Version = request.Version
            };

            foreach (KeyValuePair<string, object> option in request.Options)
            {
                // Each option is stored again under a key of the same name typed as object.
                clone.Options.Set(new HttpRequestOptionsKey<object>(option.Key), option.Value);
            }

            foreach (KeyValuePair<string, IEnumerable<string>> header in request.Headers)
            {
                // Headers the request collection rejects are skipped rather than thrown, because
                // TryAddWithoutValidation reports failure by returning false.
                clone.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }

            return clone;
        }

        public static HttpContent Clone(this HttpContent content)
        {
            if (content == null)
                return null;

            MemoryStream stream = new();
            // The whole body is copied synchronously, and the calling thread blocks until the copy
            // finishes.
            content.CopyToAsync(stream).Wait();
            // The stream is rewound so that the clone reads from the start. Without this, the
            // copied content would read as empty.
            stream.Position = 0;

            StreamContent clone = new(stream);

            foreach (KeyValuePair<string, IEnumerable<string>> header in content.Headers)
            {
                // Content headers such as Content-Type are copied with Add, which validates them.
                clone.Headers.Add(header.Key, header.Value);
            }

            return clone;
        }
    }
}
