using System.Runtime.Serialization;
using Cyravex.TstCloud.Business.ProjectionEntities;

namespace Cyravex.TstCloud.Business.Editions
{
  /// <summary>
  /// Links a catalog item id to one Edition. Only CatalogItemId is serialized; EditionId holds the
  /// integer Id of the owning edition.
  /// </summary>
  [DataContract]
  public class CatalogItem
  {
    [DataMember(Name = "catalogItemId")]
    public string CatalogItemId { get; set; }
    public int EditionId { get; set; }
    public Edition Edition { get; set; }
  }
}
