namespace Cyravex.Talnedor.Product.Sinumerik.Core.Model
{
    /// <inheritdoc />
    /// <summary>
    /// Base class for the version and cnc software list
    /// </summary>
    public abstract class ArticleListItem
    {
        /// <summary>
        /// Selected count for multiples
        /// </summary>
        public virtual int Count { get; set; }

        /// <summary>
        /// Determines, if is selected
        /// </summary>
        public virtual bool IsSelected { get; set; }

        /// <summary>
        /// Name of the element, normally the mlfb
        /// </summary>
        public string Mlfb { get; protected set; }

        /// <summary>
        /// Determines, if multiples are allowed
        /// </summary>
        public bool MultiplesAllowed { get; protected set; }
    }
}
