/*
 * Pairs an image object of any type with its ImageTypes value; both are read-only after
 * construction.
 */
namespace Cyravex.Business.SelectionTool.Model
{
    public class CatalogItemImage
    {
        public CatalogItemImage(object image, ImageTypes imageType)
        {
            Image = image;
            ImageType = imageType;
        }

        public object Image { get; }
        public ImageTypes ImageType { get; }
    }
}
