/*
 * Creates DriveCliqResultProduct objects from an article number, getting the image id through the
 * injected image-id service.
 */
using Desktop.Common.UI.Backend.Helpers;
using Desktop.DQ.UI.Backend.Models;
using Shared.Common.ApplicationServices.General.SS_GetImageId;

namespace Desktop.DQ.UI.Backend.Helpers;
public class DriveCliqResultProductFactory
{
    private readonly ISS_GetImageId _getImageIdService;

    public DriveCliqResultProductFactory(ISS_GetImageId getImageIdService)
    {
        _getImageIdService = getImageIdService;
    }

    public DriveCliqResultProduct Create(string mlfb)
    {
        // Hyphens are removed only for the image lookup. The product keeps the article number
        // exactly as passed in.
        string mlfbWithoutHyphen = Shared.Common.DomainModel.Commons.ArticleWithQuantity.RemoveHyphens(mlfb);

        string imageId = ArticleImageProvider.GetArticleImageIdForAdditionalProduct(
            mlfbWithoutHyphen,
            string.Empty,
            _getImageIdService);
        return new DriveCliqResultProduct(mlfb, imageId);
    }
}
