namespace Cyravex.Talnedor.Product.Sinumerik.Core.Model
{
    /// <inheritdoc />
    /// <summary>
    /// Implementation of an article list item.
    /// This class is the base class for every item in a list 
    /// </summary>
    public class ProductItem : ArticleListItem
    {
        /// <summary>
        /// CTor of the version list item
        /// </summary>
        /// <param name="mlfb">Mlfb of the version</param>
        public ProductItem(string mlfb)
        {
            Mlfb             = mlfb;
            // A plain product item never allows multiples.
            MultiplesAllowed = false;
        }
    }
}
