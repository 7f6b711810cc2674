/*
 * Search term and result count for page-ready events; it is only built when the term is not blank.
 */
using System.Text.Json.Serialization;

namespace Cyravex.Base.Tracking.Models.PageReady;

public class SearchData
{
    [JsonPropertyName("resultCount")] public int ResultCount { get; private set; }
    [JsonPropertyName("term")] public string Term { get; private set; }

    public SearchData(string searchTerm, int resultCount)
    {
        Term = searchTerm;
        ResultCount = resultCount;
    }
}
