/*
 * Declares HTTP helpers in blocking and Task-based forms that return either the raw
 * HttpResponseMessage or a TResult; CreateClient yields an HttpClient picked by HttpClientName.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace Cyravex.Base.Web
{
    public interface IHttpService
    {
        HttpClient CreateClient(HttpClientName clientName);

        Task<FileDownload> DownloadFileAsync(string url);

        TResult Get<TResult>(string url, IReadOnlyDictionary<string, string> parameters = null);

        HttpResponseMessage Get(string url, IReadOnlyDictionary<string, string> parameters = null);

        /// <summary>
        /// Unlike the other GET overloads, this one names its optional dictionary
        /// additionalHeaders, not parameters.
        /// </summary>
        Task<TResult> GetAsync<TResult>(string url, IReadOnlyDictionary<string, string> additionalHeaders = null);

        Task<HttpResponseMessage> GetAsync(string url, IReadOnlyDictionary<string, string> parameters = null);

        HttpResponseMessage Post(string url, HttpContent content);

        TResult Post<TResult>(string url, HttpContent content);

        Task<TResult> PostAsync<TResult>(string url, HttpContent data, Dictionary<string, string> requestHeaders = null);

        /// <summary>
        /// Callers must spell out both type arguments, because TResult appears only in the return
        /// type and C# does not infer type arguments partially.
        /// </summary>
        Task<TResult> PostAsync<TResult, TData>(string url, TData data);

        Task<HttpResponseMessage> PostAsync(string url, HttpContent content);

        Task<TResult> PutAsync<TResult>(string url, string data = null);
    }
}
