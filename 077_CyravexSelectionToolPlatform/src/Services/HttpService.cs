/*
 * Wraps named HttpClient instances from the factory to send GET, POST and PUT requests, returning
 * either the raw HttpResponseMessage or the body read into a typed result. Each call creates a
 * client and a request message and sends it. For typed results the response goes to
 * ReadDataFromResponseStream or its async twin, which deserialize JSON through the injected web
 * response deserializer, return plain text when the result type is string, and yield default
 * otherwise. Append merges query parameters into the URL. Failures while reading an async typed
 * result go to HandledExceptions, which logs them and clears the cookie service before the
 * exception is rethrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Cyravex.Base.Web;
using Cyravex.Logging;
using Cyravex.Net;

namespace Cyravex.SelectionTool.Platform.Services
{
    public sealed class HttpService : IHttpService
    {
        /// <summary>
        /// Append checks this limit only after parameters are added; a URL passed without
        /// parameters is returned unchecked, whatever its length.
        /// </summary>
        private const int MaxUrlLength = 2000;

        /// <summary>
        /// Turns a JSON body string into TData; used only for responses whose media type is
        /// application/json.
        /// </summary>
        private readonly IWebResponseDeserializer _webResponseDeserializer;
        /// <summary>
        /// Used only by HandledExceptions, to report the cookie count and to clear cookies after a
        /// failure.
        /// </summary>
        private readonly ICookieService _cookieService;
        /// <summary>
        /// Source of every client; CreateClient passes the enum member's name as the client name,
        /// so configuration registered under that name applies.
        /// </summary>
        private readonly IHttpClientFactory _factory;

        /// <summary>
        /// Constructor.
        /// </summary>
        public HttpService(ICookieService cookieService,
            IHttpClientFactory factory,
            IWebResponseDeserializer webResponseDeserializer)
        {
            _cookieService = cookieService;
            _factory = factory;
            _webResponseDeserializer = webResponseDeserializer;
        }

        /// <inheritdoc />
        public HttpClient CreateClient(HttpClientName clientName) 
            => _factory.CreateClient(clientName.ToString());
        
        /// <summary>
        /// Buffers the whole body into a byte array and returns it with the file name from
        /// Content-Disposition. The extended filename* value wins over filename, with an empty
        /// string as the fallback. Any non-success status yields null instead of throwing.
        /// </summary>
        public async Task<FileDownload?> DownloadFileAsync(string url)
        {
            using var client = CreateClient(HttpClientName.Default);
            using var request = new HttpRequestMessage(HttpMethod.Get, url);
            using var response = await client.SendAsync(request);

            if (!response.IsSuccessStatusCode)
            {
                return null; //keine Datei vorhanden
            }

            await using var stream = await response.Content.ReadAsStreamAsync();

            // The body is copied into memory so the array stays usable after the response and its
            // stream are disposed when the method returns.
            await using var memory = new MemoryStream();
            await stream.CopyToAsync(memory);
            var array = memory.ToArray();
            
            var disposition = response.Content.Headers.ContentDisposition;
            
            return new FileDownload{FileName = disposition?.FileNameStar ?? disposition?.FileName ?? "", Data = array};
        }

        /// <inheritdoc />
        public HttpResponseMessage Get(string url,
            IReadOnlyDictionary<string, string>? parameters = null)
        {
            // Send blocks the calling thread until the response content has been read; the caller
            // owns the returned response and must dispose it.
            url = Append(url, parameters);

            using var client = CreateClient(HttpClientName.Default);
            using var request = new HttpRequestMessage(HttpMethod.Get, url);
            var response = client.Send(request);
            return response;
        }

        /// <inheritdoc />
        public TResult? Get<TResult>(string url, IReadOnlyDictionary<string, string>? parameters = null)
        {
            url = Append(url, parameters);

            using var client = CreateClient(HttpClientName.Default);
            using var request = new HttpRequestMessage(HttpMethod.Get, url);
            // A cancelled or timed-out send makes TrySend return false, so the method returns
            // default rather than throwing. The status code is not checked, so an error response
            // with a JSON body is still deserialized.
            if (TrySend(client, request, out var response) && response != null)
            {
                var result = ReadDataFromResponseStream<TResult>(response);
                response.Dispose();

                return result;
            }

            return default;
        }

        /// <summary>
        /// Only TaskCanceledException, which HttpClient raises on timeout as well as on
        /// cancellation, is caught and logged; any other exception from Send reaches the caller.
        /// </summary>
        private static bool TrySend(HttpClient client, HttpRequestMessage request, out HttpResponseMessage? response)
        {
            try
            {
                response = client.Send(request);
            }
            catch (TaskCanceledException exception)
            {
                GLog.Error(exception);
                response = null;
                return false;
            }

            return true;
        }

        /// <inheritdoc />
        public async Task<HttpResponseMessage> GetAsync(string url,
            IReadOnlyDictionary<string, string>? parameters = null)
        {
            
            // Unlike the typed overloads, this one neither checks the status code nor reads the
            // body; the caller owns and disposes the returned response.
            url = Append(url, parameters);

            using var client = CreateClient(HttpClientName.Default);
            using var request = new HttpRequestMessage(HttpMethod.Get, url);

            return await client.SendAsync(request);
        }

        /// <inheritdoc />
        public async Task<TResult?> GetAsync<TResult>(string url,
            IReadOnlyDictionary<string, string>? additionalHeaders = null)
        {
            // Here the second parameter carries request headers, not query parameters, so nothing
            // is appended to the URL. An empty string is rejected with ArgumentNullException just
            // like null.
            if (string.IsNullOrEmpty(url))
            {
                throw new ArgumentNullException(nameof(url));
            }

            using var client = CreateClient(HttpClientName.Default);
            using var request = new HttpRequestMessage(HttpMethod.Get, url);
            // A null header dictionary is replaced by an empty sequence, so the loop runs zero
            // times.
            foreach (var (key, value) in additionalHeaders ?? Enumerable.Empty<KeyValuePair<string, string>>())
            {
                request.Headers.Add(key, value);
            }

            // Exceptions from SendAsync itself lie outside the try block below, so they reach the
            // caller without being logged and without clearing cookies.
            using var response = await client.SendAsync(request).ConfigureAwait(false);
            {
                try
                {
                    return await ReadDataFromResponseStreamAsync<TResult>(response).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    // Logs and clears cookies; the bare throw then rethrows the original exception
                    // with its stack trace intact.
                    HandledExceptions(ex, url);
                    throw;
                }
            }
        }
        /// <summary>
        /// Disposing the request also disposes the content it was given, so the caller's
        /// HttpContent cannot be reused after this call. Read failures here are not routed through
        /// HandledExceptions.
        /// </summary>
        public TResult? Post<TResult>(string url, HttpContent content)
        {
            using var client = CreateClient(HttpClientName.Default);
            using var request = new HttpRequestMessage(HttpMethod.Post, url);

            request.Content = content;
            using var response = client.Send(request);
            var result = ReadDataFromResponseStream<TResult>(response);
            return result;
        }

        /// <inheritdoc />
        public HttpResponseMessage Post(string url, HttpContent content)
        {
            // The caller owns the returned response; the content passed in is disposed along with
            // the request when the method returns.
            using var client = CreateClient(HttpClientName.Default);
            using var request = new HttpRequestMessage(HttpMethod.Post, url);

            request.Content = content;
            return client.Send(request);
        }

        /// <inheritdoc />
        public async Task<TResult?> PostAsync<TResult>(string url,
            HttpContent data, Dictionary<string, string>? requestHeaders = null)
        {
            if (string.IsNullOrEmpty(url))
            {
                throw new ArgumentNullException(nameof(url));
            }

            // Both checks run before a client is created, so invalid arguments never cause a
            // request to be sent.
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }

            using var client = CreateClient(HttpClientName.Default);
            using var request = new HttpRequestMessage(HttpMethod.Post, url);
            request.Content = data;
            // Each entry is added to the request headers; a null dictionary skips this step.
            if (requestHeaders != null)
            {
                foreach (var header in requestHeaders)
                {
                    request.Headers.Add(header.Key, header.Value);
                }
            }

            using var response = await client.SendAsync(request).ConfigureAwait(false);
            {
                try
                {
                    return await ReadDataFromResponseStreamAsync<TResult>(response).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    HandledExceptions(ex, url);
                    throw;
                }
            }
        }

        /// <inheritdoc />
        public async Task<TResult?> PostAsync<TResult, TData>(string url, TData data)
        {
            if (string.IsNullOrEmpty(url))
            {
                throw new ArgumentNullException(nameof(url));
            }

            // For a generic argument this check can only fire for reference types and nullable
            // values.
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }

            // JsonContent.Create wraps the object so it is written as JSON when the request
            // content is sent; the HttpContent overload above then does the send and the read.
            return await PostAsync<TResult>(url, JsonContent.Create(data)).ConfigureAwait(false);
        }

        /// <inheritdoc />
        public async Task<HttpResponseMessage> PostAsync(string url, HttpContent content)
        {
            // Returns the response unread and with its status unchecked; the caller disposes it.
            using var client = CreateClient(HttpClientName.Default);
            using var request = new HttpRequestMessage(HttpMethod.Post, url);

            request.Content = content;
            return await client.SendAsync(request);
        }

        /// <inheritdoc />
        public async Task<TResult?> PutAsync<TResult>(string url, string? data = null)
        {
            if (string.IsNullOrEmpty(url))
            {
                throw new ArgumentNullException(nameof(url));
            }

            using var client = CreateClient(HttpClientName.Default);
            using var request = new HttpRequestMessage(HttpMethod.Put, url);
            // A null body sends the PUT with no content. Otherwise the string is sent as-is as
            // UTF-8 JSON, so it must already be serialized.
            if (data != null)
            {
                request.Content = new StringContent(data, Encoding.UTF8, "application/json");
            }

            using var response = await client.SendAsync(request).ConfigureAwait(false);
            {
                try
                {
                    return await ReadDataFromResponseStreamAsync<TResult>(response).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    HandledExceptions(ex, url);
                    throw;
                }
            }
        }

        private static string Append(string url, IReadOnlyDictionary<string, string>? withParams = null)
        {
            void AppendQuerySeparator(StringBuilder builder)
            {
                // A '?' starts the query when the url has none yet; an existing query is continued
                // with '&' unless the url already ends with a separator.
                var current = builder.ToString();
                if (!current.Contains('?'))
                {
                    builder.Append('?');
                }
                else if (!current.EndsWith('?') && !current.EndsWith('&'))
                {
                    builder.Append('&');
                }
            }

            void AppendQueryParams(StringBuilder builder)
            {
                // withParams is non-null here because the short circuit returns before these
                // helpers are called.
                foreach (var (key, value) in withParams!)
                {
                    builder.Append($"{key}={value}&");
                }
            }

            void RemoveFinalSeparator(StringBuilder builder)
            {
                // Drops the trailing '&' that AppendQueryParams leaves after the last pair; at
                // least one pair is always present by this point.
                builder.Remove(builder.Length - 1, 1);
            }

            //  Short circuit if no params provided.
            if (withParams == null || !withParams.Any())
            {
                return url;
            }

            var builder = new StringBuilder(url);

            AppendQuerySeparator(builder);
            AppendQueryParams(builder);
            RemoveFinalSeparator(builder);

            // The length is checked on the final URL including the parameters; exceeding it throws
            // a plain Exception before any request is sent.
            if (builder.Length > MaxUrlLength)
            {
                throw new Exception(
                    $"This maximum URL length is exceeded. (MAX:{MaxUrlLength}, Current:{builder.Length}");
            }

            return builder.ToString();
        }

        /// <summary>
        /// Uses the charset from the Content-Type header when present and UTF-8 otherwise; an
        /// unrecognized charset name makes Encoding.GetEncoding throw, which fails the read.
        /// </summary>
        private static Encoding GetEncoding(HttpResponseMessage response)
        {
            var encoding = Encoding.UTF8;
            if (response.Content.Headers.ContentType?.CharSet != null)
            {
                encoding = Encoding.GetEncoding(response.Content.Headers.ContentType.CharSet);
            }

            return encoding;
        }
        /// <summary>
        /// Both branches log the failure with context and clear the cookie service, so the next
        /// request starts without the stored cookies. A WebException gets a message with the
        /// response URI and the current cookie count; anything else gets the request URL and the
        /// exception text. Nothing is thrown here; the callers rethrow.
        /// </summary>
        private void HandledExceptions(Exception exception, string requestUrl)
        {
            if (exception is WebException webException)
            {
                var ex = new Exception(
                    $"Could not request commercial data. (URL: { webException.Response?.ResponseUri.AbsoluteUri} | COOKIES: {_cookieService.GetCookieContainer()?.Count ?? 0})\nLook at inner Exception.",
                    new Exception(webException.GetResponseMessage(), webException));
                GLog.Error(this, ex);
                _cookieService.Clear();
                return;
            }

            var builder = new StringBuilder();
            builder.AppendLine($"Could not request data. (request: {requestUrl})");
            builder.AppendLine("Details:");
            builder.AppendLine($"{exception})");
            GLog.Error(this, new Exception(builder.ToString(), exception));
            _cookieService.Clear();
        }

        /// <summary>
        /// The media type decides how the body is read. application/json, compared
        /// case-insensitively, goes through the deserializer; other content is returned raw only
        /// when TData is string; every other combination returns default without reading. Example:
        /// a text/plain body requested as int returns 0.
        /// </summary>
        private TData? ReadDataFromResponseStream<TData>(HttpResponseMessage response)
        {
            var contentTypeInformation = response.Content.Headers.ContentType?.MediaType;
            if (contentTypeInformation != null &&
                contentTypeInformation.Equals("application/json", StringComparison.OrdinalIgnoreCase))
            {
                //  Because of the internal API inwork we expect that json responses are delivered wrapped inside a DTO.
                using var stream = response.Content.ReadAsStream();
                string result;
                // The StreamReader decodes with the charset named in the header instead of
                // detecting it from the bytes.
                var encoding = GetEncoding(response);
                using (var reader = new StreamReader(stream, encoding))
                {
                    result = reader.ReadToEnd();
                }

                return _webResponseDeserializer.DeserializeWebResponse<TData>(result);
            }

            if (typeof(TData) == typeof(string))
            {
                // The server will simply send a string so we have to read and return it directly.
                return ReadPrimitiveFromResponseStream<TData>(response);
            }

            return default;
        }

        /// <summary>
        /// Async twin of ReadDataFromResponseStream with the same selection rules; every await uses
        /// ConfigureAwait(false), so continuations do not return to a captured context.
        /// </summary>
        private async Task<TData?> ReadDataFromResponseStreamAsync<TData>(HttpResponseMessage response)
        {
            var contentTypeInformation = response.Content.Headers.ContentType?.MediaType;
            if (contentTypeInformation != null &&
                contentTypeInformation.Equals("application/json", StringComparison.OrdinalIgnoreCase))
            {
                //  Because of the internal API inwork we expect that json responses are delivered wrapped inside a DTO.
                await using var responseStream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
                string result;
                var encoding = GetEncoding(response);
                using (var reader = new StreamReader(responseStream, encoding))
                {
                    result = await reader.ReadToEndAsync().ConfigureAwait(false);
                }

                return _webResponseDeserializer.DeserializeWebResponse<TData>(result);
            }

            if (typeof(TData) == typeof(string))
            {
                // The server will simply send a string so we have to read and return it directly.
                return await ReadPrimitiveFromResponseStreamAsync<TData>(response).ConfigureAwait(false);
            }

            return default;
        }

        private static TData? ReadPrimitiveFromResponseStream<TData>(HttpResponseMessage response)
        {
            var encoding = GetEncoding(response);
            using var responseStream = response.Content.ReadAsStream();
            string result;
            using (var reader = new StreamReader(responseStream, encoding))
            {
                result = reader.ReadToEnd();
            }

            // The double cast through object converts string to the generic TData; it succeeds
            // because this is only reached when TData is string.
            return (TData?)(object?)result;
        }

        private static async Task<TData?> ReadPrimitiveFromResponseStreamAsync<TData>(HttpResponseMessage response)
        {
            var encoding = GetEncoding(response);
            await using var responseStream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
            string result;
            using (var reader = new StreamReader(responseStream, encoding))
            {
                result = await reader.ReadToEndAsync().ConfigureAwait(false);
            }

            // Same conversion as the synchronous version, reached under the same string-only
            // condition.
            return (TData)(object)result;
        }
    }
}
