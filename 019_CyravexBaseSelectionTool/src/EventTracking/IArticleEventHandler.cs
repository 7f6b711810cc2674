namespace Cyravex.Base.SelectionTool.EventTracking
{
  /// <summary>
  /// The statistics observer of article additions, registered and resolved once at start.
  /// </summary>
  public interface IArticleEventHandler
  {
  }
}
