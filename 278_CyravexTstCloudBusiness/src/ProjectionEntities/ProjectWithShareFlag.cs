using Microsoft.EntityFrameworkCore;

namespace Cyravex.TstCloud.Business.ProjectionEntities
{
  /// <summary>
  /// An projection entity which encapsulates a project with a flag, if it was shared
  /// </summary>
  public class ProjectWithShareFlag
  {
    /// <summary>
    /// The project itself
    /// </summary>
    public Project Project { get; set; }

    /// <summary>
    /// Flag if the project was shared
    /// </summary>
    public bool IsShared { get; set; }
  }
}
