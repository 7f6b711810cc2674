// The picture of an article as the catalog hands it out: an image source (a bitmap loaded from a file or resource).
using System.Windows.Media;

namespace Siemens.Dalrilin.CPD.Product.Common
{
    public class ArticleImage
    {
        public ImageSource Source { get; set; }
    }
}
