namespace Cyravex
{
    /// <summary>
    /// A condition attached to a property grid item of the article properties
    /// (IProductService.GetArticleProperties lists them per item). No code of the program reads
    /// its content yet, so it carries none.
    /// </summary>
    public class Condition
    {
    }
}
