/*
 * Extends the graph accessor services with an extensible group repository.
 */
namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph
{
    using Cyravex.Plugin;

    internal interface IPrismGraphAccessorServices : IGraphAccessorServices
    {
        IExtensibleGroupRepository ExtensibleGroupRepository { get; }
    }
}
