/*
 * Contract for actions that read a graph model and yield pairs of a string and an int.
 */
using Cyravex.Graph;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Core;

public interface IArticleAction
{
    IEnumerable<Tuple<string, int>> GetArticles(IGraph model);
}
