using System;

namespace Cyravex.TstCloud.Business.ProjectionEntities
{
  /// <summary>
  /// One row of the project overview, describing either a project or a folder.
  /// </summary>
  public class ProjectOverviewItem
  {
    /// <summary>
    /// Wheter the item is shared with the user
    /// </summary>
    public bool IsShared { get; set; }

    /// <summary>
    /// AccountIdentifier of the Owner of the project item
    /// </summary>
    public int? AccountIdentifier { get; set; }

    /// <summary>
    /// Whether the item is worked on collaboratively.
    /// </summary>
    public bool IsCollaborative { get; set; }

    /// <summary>
    /// The Id of an item
    /// </summary>
    public string FolderId { get; set; }

    /// <summary>
    /// the Id of the Project if its an Project, otherwise its an Folder
    /// </summary>
    public string Id { get; set; }

    /// <summary>
    /// Non-nullable, so an item without a date reads as DateTime.MinValue.
    /// </summary>
    public DateTime LastModifyDate { get; set; }

    /// <summary>
    /// How many projects are in the folder
    /// </summary>
    public int ProjectCount { get; set; }

    /// <summary>
    /// How many devices are in the folder or project
    /// </summary>
    public int DeviceCount { get; set; }

    /// <summary>
    /// the Name of an item
    /// </summary>
    public string ProjectName { get; set; }

    /// <summary>
    /// The Session id to the item is already used
    /// </summary>
    public string UsedBySessionId { get; set; }
  }
}
