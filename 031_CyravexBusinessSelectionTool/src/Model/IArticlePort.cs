namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// Defines a port of an article towards a target identifiable.
    /// </summary>
    public interface IArticlePort
    {
        /// <summary>
        /// The article of the port
        /// </summary>
        Article Article { get; }

        /// <summary>
        /// Target
        /// </summary>
        Identifiable TargetIdentifiable { get; }
    }
}
