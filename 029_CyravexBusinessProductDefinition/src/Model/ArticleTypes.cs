namespace Cyravex.Business.ProductDefinition.Model
{
    /// <summary>
    /// The kinds of article.
    /// </summary>
    public enum ArticleTypes
    {
        A,
        M,
        R,

        // Members that 016 uses (another version of this enum); added after the existing ones.
        ArticleAdapter
    }
}
