/*
 * Helpers for the solution graph: reading an item's lock flag and finding the article containers
 * beneath a node.
 */
using Cyravex.Graph;

namespace Cyravex.Business.SelectionTool.Model.Helper
{
  public static class IdentifiableHelper
  {
    public static bool IsCurrentItemLocked (Identifiable currentItem)
    {
      if (currentItem == null)
        return false;

      var isCurrentItemLocked = currentItem.GetProperty ("Locked") as string;

      // The match is exact and case-sensitive against bool.TrueString ("True"), so "true" counts
      // as unlocked.
      return isCurrentItemLocked != null && isCurrentItemLocked == bool.TrueString;
    }

    /// <summary>
    /// The walk is lazy and depth-first, and each container comes before its descendants. For
    /// example, if the children are A and C, and A has a child B, the order is A, B, C.
    /// </summary>
    public static System.Collections.Generic.IEnumerable<ArticleContainer> GetArticleContainersRecursive (this ISolutionGraph graph,
      Identifiable identifiable)
    {
      var children = graph.GetDirectChildren<ArticleContainer> (identifiable);

      foreach (var articleContainer in children)
      {
        yield return articleContainer;
        var articleContainersRecursive = GetArticleContainersRecursive (graph, articleContainer);
        foreach (var each in articleContainersRecursive)
          yield return each;
      }
    }

    public static System.Collections.Generic.IEnumerable<ArticleContainer> GetArticleContainers (this ISolutionGraph graph,
      Identifiable identifiable = null)
    {
      if (graph == null)
        throw new System.ArgumentNullException ("graph");

      // With no node given, the solution root is used. Only its direct children are returned, not
      // deeper ones.
      if (null == identifiable)
        identifiable = graph.GetSolution();

      if (null == identifiable)
        throw new SolutionGraphException ("solution could not be found");

      return graph.GetDirectChildren<ArticleContainer> (identifiable);
    }
  }
}
