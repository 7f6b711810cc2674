namespace Cyravex.Structures
{
    /// <summary>
    /// Marks the items of a structured context (contexts, categories, groups, elements) that its
    /// patch actions add and remove.
    /// </summary>
    public interface IStructuredContextItem
    {
    }
}
