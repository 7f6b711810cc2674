// HttpUtilityWrapper: URL decoding and query-string reading for the mall and share-project links (written from its callers).
using System.Web;

namespace Cyravex.Base.Web;

public static class HttpUtilityWrapper
{
    /// <summary>The URL with its escaped characters decoded.</summary>
    public static string UrlDecode(string url) => HttpUtility.UrlDecode(url);

    /// <summary>The value of the parameter in the query string (with or without the leading '?'); null when it is absent.</summary>
    public static string ParseQueryStringAndGet(string query, string parameter) => HttpUtility.ParseQueryString(query ?? string.Empty)[parameter];
}
