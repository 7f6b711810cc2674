/*
 * Finds the image id for an order number and short options, searching the product image table or
 * the topology image table as the image type selects. A match needs both the order number test and
 * the short options test, including exclusions, from SizerDbFunctions.
 */
namespace Shared.Database.Infrastructure.Adapters.Image
{
  using Microsoft.EntityFrameworkCore;
  using Shared.Common.DomainModel.Commons.Enums;
  using Shared.Common.DomainServices.Interfaces.Database;
  using Shared.Database.Infrastructure.Compare;
  using Shared.Database.Infrastructure.DbContext;
  using Shared.Database.Infrastructure.Entities.Images;
  using global::System.Linq;

  public class ImageDbAdapter : IDBAdapterForImages
  {
    #region fields

    private readonly IDbContextProvider<SizerContext> _dbContextProvider;

    #endregion

    #region constructor

    public ImageDbAdapter(IDbContextProvider<SizerContext> dbContextProvider)
    {
      this._dbContextProvider = dbContextProvider;
    }

    #endregion

    #region public methods

    public string GetImageIdForProduct(string orderNumber, string shortOptions, ImageType imageType)
    {
      using (var sizerContext = this._dbContextProvider.GetDbContext())
      {
        IQueryable<ImageDb> imageQuery = null;

        // Any other image type leaves imageQuery null. The null-conditional below then returns
        // null without querying the database.
        switch (imageType)
        {
          case ImageType.ProductImage:
            imageQuery = sizerContext.ProductImages.AsNoTracking<ProductImageDb>();
            break;
          case ImageType.TopologyImage:
            imageQuery = sizerContext.TopologyImages.AsNoTracking<TopologyImageDb>();
            break;
          default:
            break;
        }

        // Returns the ImageId of the first row that passes both tests, or null if none does. No
        // ordering is applied.
        return imageQuery?.Where(
          x => SizerDbFunctions.MatchOrderNumbersWithDot(orderNumber, x.OrderNumber)
            && SizerDbFunctions.MatchShortOptionsExtended(shortOptions, x.ShortOptions, x.ShortOptionsExclusions))
          .Select(x => x.ImageId).FirstOrDefault();
      }
    }
    #endregion
  }
}
