/*
 * A tree of article numbers with counts, each count defaulting to one.
 */
namespace Cyravex.Talnedor.Product.Braumat.Business.Data.Bundles
{
  internal class ArticleList
  {
    public string Mlfb { get; set; }
    public int Count { get; set; } = 1;
    public ArticleList[] Children { get; set; }
  }
}
