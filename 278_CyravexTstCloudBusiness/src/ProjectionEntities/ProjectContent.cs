/*
 * Holds a project's content as a single string.
 */
namespace Cyravex.TstCloud.Business.ProjectionEntities
{
  public class ProjectContent
  {
    public string Content { get; set; }
  }
}
