namespace Cyravex
{
    /// <summary>
    /// A condition attached to a property grid item of the article properties
    /// (IProductService.GetArticleProperties lists them per item): an "Inclusion" or "Exclusion"
    /// (Type) of articles whose article group (Key "ArticleGroup") or property Key has the Value.
    /// </summary>
    public class Condition
    {
        public string Type { get; set; }

        public string Key { get; set; }

        public string Value { get; set; }
    }
}
