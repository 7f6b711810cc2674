/*
 * Loads help rows for a set of option ids and folds the rows of each option into one
 * ConfigurationEngineHelpData. That object holds a help page URI and tooltip for the option, plus
 * a dictionary of image URI, text URI and tooltip per option value. The option id filter runs in
 * the database. Grouping and picking values run in memory. An option id with no rows gets no
 * entry, so the result can be shorter than the input.
 */
namespace Shared.Database.Infrastructure.Adapters.Help
{
  using Microsoft.EntityFrameworkCore;
  using Shared.Common.DomainModel.Commons;
  using Shared.Common.DomainModel.Commons.Help;
  using Shared.Common.DomainServices.Interfaces.Database;
  using Shared.Database.Infrastructure.DbContext;
  using Shared.Database.Infrastructure.Entities.Help;
  using global::System.Collections.Generic;
  using System;
  using global::System.Linq;

  public class ConfigurationEngineHelpDbAdapter : IDBAdapterForConfigurationEngineHelp
  {
    #region Fields

    private readonly IDbContextProvider<Shared.Database.Infrastructure.DbContext.SizerContext> _dbContextProvider;

    #endregion

    #region Constructors

    public ConfigurationEngineHelpDbAdapter(IDbContextProvider<Shared.Database.Infrastructure.DbContext.SizerContext> dbContextProvider)
    {
      this._dbContextProvider = dbContextProvider;
    }

    #endregion

    #region IDBAdapterForConfigurationEngineHelp support

    /// <summary>
    /// A null list throws. An empty list returns an empty result without opening a context.
    /// </summary>
    public IEnumerable<ConfigurationEngineHelpData> GetHelpDataForConfiguration(IList<string> optionIds)
    {
      if (optionIds == null)
      {
        throw new ArgumentNullException(nameof(optionIds));
      }

      List<ConfigurationEngineHelpData> helpDataList = new List<ConfigurationEngineHelpData>();
      if (!optionIds.Any())
      {
        return helpDataList;
      }

      using (SizerContext sizerContext = this._dbContextProvider.GetDbContext())
      {
        // Do NOT use ProductDataHistory as the table ConfigurationEngineHelp is no n:m join table -> is static and has IDs from current DB!
        IEnumerable<IGrouping<string, ConfigurationEngineHelpDb>> helpDataGroupedByOptionIds = sizerContext.ConfigurationEngineHelp.AsNoTracking<ConfigurationEngineHelpDb>()
          .Where(x => optionIds.Contains(x.OptionId))
          .AsEnumerable()
          .GroupBy(y => y.OptionId);

        // The Where above runs as SQL. AsEnumerable moves the GroupBy into memory, so each group
        // here holds every row of one option id.
        foreach (IGrouping<string, ConfigurationEngineHelpDb> helpDataForOptionId in helpDataGroupedByOptionIds)
        {
          // Maps each option value id to the tuple (ImageHelpUri, TextHelpUri, TooltipHelpText).
          Dictionary<string, (string, string, string)> helpTextsForOptionValueIds = new Dictionary<string, (string, string, string)>();
          // Rows with a null or empty OptionValueId hold help for the whole option and are skipped
          // here. Grouping makes each key unique, so Add cannot meet a duplicate. Only the first
          // row of a value counts: with two rows for value "A", the texts of the first are kept.
          foreach (IGrouping<string, ConfigurationEngineHelpDb> helpDataGroupedByOptionValueIds
            in helpDataForOptionId.Where(x => !string.IsNullOrEmpty(x.OptionValueId)).GroupBy(x => x.OptionValueId))
          {
            helpTextsForOptionValueIds.Add(helpDataGroupedByOptionValueIds.Key, (
              helpDataGroupedByOptionValueIds.First().ImageHelpUri,
              helpDataGroupedByOptionValueIds.First().TextHelpUri,
              helpDataGroupedByOptionValueIds.First().TooltipHelpText));
          }

          // HelpPageUri comes from the first row of the option that has one, whether it is an
          // option row or a value row. The tooltip comes only from option rows, those with an
          // empty OptionValueId. Either can be null.
          helpDataList.Add(new ConfigurationEngineHelpData(
            helpDataForOptionId.Key,
            helpDataForOptionId.FirstOrDefault(y => !string.IsNullOrEmpty(y.HelpPageUri))?.HelpPageUri,
            helpDataForOptionId.FirstOrDefault(y => string.IsNullOrEmpty(y.OptionValueId) && !string.IsNullOrEmpty(y.TooltipHelpText))?.TooltipHelpText,
            helpTextsForOptionValueIds));
        }
      }

      return helpDataList;
    }

    #endregion
  }
}
