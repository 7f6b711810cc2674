/*
 * Reads the help link stored for a series and an optional product from the Sizer database and
 * turns it into a ConfigurableLinkData, or null when no row matches. Each call gets its own
 * context from the provider and disposes of it before returning.
 */
namespace Shared.Database.Infrastructure.Adapters.Help
{
  using Microsoft.EntityFrameworkCore;
  using Shared.Common.DomainModel.Commons.Help;
  using Shared.Common.DomainServices.Interfaces.Database;
  using Shared.Database.Infrastructure.DbContext;
  using Shared.Database.Infrastructure.Entities.Help;
  using global::System.Linq;

  public class ConfigurableLinkDbAdapter : IDBAdapterForConfigurableLink
  {

    #region fields

    private readonly IDbContextProvider<Shared.Database.Infrastructure.DbContext.SizerContext> _dbContextProvider;

    #endregion

    #region constructor

    public ConfigurableLinkDbAdapter(IDbContextProvider<Shared.Database.Infrastructure.DbContext.SizerContext> dbContextProvider)
    {
      this._dbContextProvider = dbContextProvider;
    }

    #endregion

    #region IDBAdapterForConfigurableLink support

    /// <summary>
    /// Both keys must match, so a call with a null productId looks for the row stored for that
    /// series with a null ProductId. It does not fall back to any product's row.
    /// </summary>
    public ConfigurableLinkData GetConfigurableLinkData(int seriesId, int? productId)
    {
      using (var sizerContext = this._dbContextProvider.GetDbContext())
      {
        // Do NOT use ProductDataHistory as the table ConfigurableLink is no n:m join table -> is static and has IDs from current DB!
        ConfigurableLinkDb configurableLink = sizerContext.ConfigurableLinks.AsNoTracking<ConfigurableLinkDb>()
          .FirstOrDefault(x => x.SeriesId == seriesId
            && x.ProductId == productId);

        // The private overload below does the mapping and turns a missing row into null.
        return this.GetConfigurableLinkData(configurableLink);
      }
    }

    /// <summary>
    /// Copies the four entity fields into the domain object in constructor order: SeriesId,
    /// ProductId, HelpPageText, HelpPageUri.
    /// </summary>
    private ConfigurableLinkData GetConfigurableLinkData(ConfigurableLinkDb configurableLink)
    {
      if (configurableLink == null)
      {
        return null;
      }

      return new ConfigurableLinkData(
        configurableLink.SeriesId,
        configurableLink.ProductId,
        configurableLink.HelpPageText,
        configurableLink.HelpPageUri);
    }

    #endregion
  }
}
