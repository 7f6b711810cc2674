using Cyravex.Graph;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Core;

/// <summary>
///     Factory that creates model instances.
/// </summary>
public interface IUserSelectionConfiguratorFactory
{
    /// <summary>
    /// Sources of article numbers with counts that are collected from the model.
    /// </summary>
    IEnumerable<IArticleAction> ArticleActions { get; }

    /// <summary>
    /// Actions that are run when the options named in their Triggers change.
    /// </summary>
    IEnumerable<ITriggeredAction> TriggeredActions { get; }

    /// <summary>
    /// Each call creates a new root graph for the model.
    /// </summary>
    IGraph CreateRootGraph();
}
