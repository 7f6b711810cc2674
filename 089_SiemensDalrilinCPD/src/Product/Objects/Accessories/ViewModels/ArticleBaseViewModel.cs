namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories.ViewModels
{
    /// <summary>
    /// Represents the base view model for an article.
    /// </summary>
    public class ArticleBaseViewModel
    {
        /// <summary>
        /// Gets or sets the properties to display.
        /// </summary>
        public string PropertiesToDisplay { get; set; }
        /// <summary>
        /// Gets or sets the article type.
        /// </summary>
        public string ArticleType { get; set; }

        /// <summary>
        /// Initializes a new instance of the ArticleBaseViewModel class.
        /// </summary>
        protected ArticleBaseViewModel()
        {
        }
    }
}
