/*
 * Holds one advanced search response as a mutable record: matched items, search term, URLs,
 * timing, counts and a more-results flag. Each property only reads and writes its private field,
 * with no checks or derived values.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using Cyravex.TstCloud.Business.ProjectionEntities;

namespace Cyravex.TstCloud.Business.Web.Models.Search;

/// <summary>
/// DataContract serialization writes only the members marked DataMember, here each property under
/// its camelCase name.
/// </summary>
[DataContract]
public record AdvancedSearchResult
{
    /// <summary>
    /// Record equality compares these fields, and List compares by reference, so two results
    /// holding separate but equal lists are unequal.
    /// </summary>
    private List<AdvancedSearchResultItem> searchResultItems;
    private double duration;
    private string applicationUrl;
    private string searchTerm;
    private string serviceUrl;
    private int totalCount;
    private int pageCount;
    private bool hasMoreResults;

    [DataMember(Name = "searchResultItems")]
    public List<AdvancedSearchResultItem> SearchResultItems
    {
        get => searchResultItems;
        set => searchResultItems = value;
    }

    [DataMember(Name = "duration")]
    public double Duration
    {
        get => duration;
        set => duration = value;
    }

    [DataMember(Name = "applicationUrl")]
    public string ApplicationUrl
    {
        get => applicationUrl;
        set => applicationUrl = value;
    }

    [DataMember(Name = "searchTerm")]
    public string SearchTerm
    {
        get => searchTerm;
        set => searchTerm = value;
    }

    [DataMember(Name = "serviceUrl")]
    public string ServiceUrl
    {
        get => serviceUrl;
        set => serviceUrl = value;
    }

    [DataMember(Name = "totalCount")]
    public int TotalCount
    {
        get => totalCount;
        set => totalCount = value;
    }

    [DataMember(Name = "pageCount")]
    public int PageCount
    {
        get => pageCount;
        set => pageCount = value;
    }

    /// <summary>
    /// Nothing here derives this flag from the counts.
    /// </summary>
    [DataMember(Name = "hasMoreResults")]
    public bool HasMoreResults
    {
        get => hasMoreResults;
        set => hasMoreResults = value;
    }
}
