namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// Extension form of <see cref="SolutionGraphHelper.IsOrderOnly"/>.
    /// </summary>
    public static class OrderOnlyExtensions
    {
        /// <summary>
        /// True for an article flagged "OrderOnly"; never for other identifiables.
        /// </summary>
        public static bool IsOrderOnly(this IIdentifiable<string> identifiable) => SolutionGraphHelper.IsOrderOnly(identifiable);
    }
}
