/*
 * Holds three identifier strings for an article: a text id, a description id and an optional image
 * id that defaults to null.
 */
namespace Cyravex.Talnedor.Product.IdentConfigurator.ValueObjects
{
    internal class ForeignArticleData
    {
        public ForeignArticleData(string textId, string descriptionId, string imageId = null)
        {
            TextId = textId;
            DescriptionId = descriptionId;
            ImageId = imageId;
        }

        public string DescriptionId { get; private set; }
        public string ImageId { get; private set; }
        public string TextId { get; private set; }
    }
}
