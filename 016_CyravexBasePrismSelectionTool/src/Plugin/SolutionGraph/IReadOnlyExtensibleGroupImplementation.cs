namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph
{
    using Cyravex.Business.SelectionTool.Model;

    /// <summary>
    /// Read-only Implementation of <see cref="ExtensibleGroup"/>.
    /// </summary>
    public interface IReadOnlyExtensibleGroupImplementation : IReadOnlyGroupImplementation
    {
        /// <summary>
        /// Null when the wrapper has no backing model group.
        /// </summary>
        ExtensibleGroup? ExtensibleGroup { get; }
    }
}
