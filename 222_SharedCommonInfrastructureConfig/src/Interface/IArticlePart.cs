namespace Shared.Common.Infrastructure.ConfigurationEngine.Interface
{
    /// <summary>
    /// One piece of an order number; empty parts leave the digits, article text and manufacturer
    /// unchanged.
    /// </summary>
    public interface IArticlePart
    {
        /// <summary>
        /// Value of the ArticlePart, could be a short option or a digit
        /// </summary>
        string Value { get; set; }

        /// <summary>
        /// Part of the article name
        /// </summary>
        string ArticleText { get; set; }

        /// <summary>
        /// Part of the manufacturer name
        /// </summary>
        string ManufacturerText { get; set; }
    }
}
