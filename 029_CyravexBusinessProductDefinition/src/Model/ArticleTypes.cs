namespace Cyravex.Business.ProductDefinition.Model
{
    /// <summary>
    /// The kinds of article.
    /// </summary>
    public enum ArticleTypes
    {
        A,
        M,
        R
    }
}
