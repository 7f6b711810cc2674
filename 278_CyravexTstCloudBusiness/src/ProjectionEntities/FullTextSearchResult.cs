namespace Cyravex.TstCloud.Business.ProjectionEntities
{
  /// <summary>
  /// Flat projection of a search hit; the weights and ranks are plain integers that callers sort
  /// on.
  /// </summary>
  public class FullTextSearchResult
  {
    /// <summary>
    /// The id of the result
    /// </summary>
    public string Id { get; set; }

    /// <summary>
    /// Product names concatenated as string
    /// </summary>
    public string DeviceTypeNames { get; set; }

    /// <summary>
    /// Image url or null
    /// </summary>
    public string ImageUrl { get; set; }

    /// <summary>
    /// Type bit flags
    /// </summary>
    public string Type { get; set; }

    /// <summary>
    /// Display name of the hit.
    /// </summary>
    public string Name { get; set; }

    public int ExportMallWeight { get; set; }

    public int ArticleTypeWeight { get; set; }

    public int SearchRank { get; set; }

    /// <summary>
    /// RankA, RankB and RankC hold separate ranking components beside SearchRank.
    /// </summary>
    public int RankA { get; set; }
    public int RankB { get; set; }
    public int RankC { get; set; }
  }
}
