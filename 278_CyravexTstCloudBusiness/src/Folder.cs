namespace Cyravex.TstCloud.Business
{
  /// <summary>
  /// A folder of an account's stored projects (projects and folders are listed together as
  /// ProjectOverviewItem).
  /// </summary>
  public class Folder
  {
    public string Id { get; set; }

    public int? AccountIdentifier { get; set; }

    public string FolderName { get; set; }

    /// <summary>Id of the containing folder; null at the top level.</summary>
    public string ParentId { get; set; }
  }
}
