using Desktop.Common.UI.Backend.DimensionSpecification;
using Shared.Common.DomainModel;
using Shared.Common.Infrastructure.Globalization;
using System;

namespace Desktop.Common.UI.Frontend.Helpers;

/// <summary>
///   Factory class, which encapsulates the creation of a
///   <see cref="SingleSelectWithNewUpdateArticleProvider{T}" /> object.
/// </summary>
public class SingleSelectWithNewUpdateArticleProviderFactory
{
  #region Properties

  public Desktop.Common.UI.Controls.SizerPluginPopUpService.ISizerPluginPopUpService PopupService { get; }
  private ISizerGlobalization                                      Globalization    { get; }

  #endregion

  #region Constructors

  public SingleSelectWithNewUpdateArticleProviderFactory(Desktop.Common.UI.Controls.SizerPluginPopUpService.ISizerPluginPopUpService popupService,
                                                        ISizerGlobalization globalization)
  {
    PopupService = popupService;
    Globalization = globalization;
  }

  #endregion

  #region Public methods

  /// <summary>
  ///   Create a <see cref="SingleSelectWithNewUpdateArticleProvider{T}" /> provider object or update existing provider.
  /// </summary>
  /// <typeparam name="T">A C# enum type.</typeparam>
  /// <param name="dimSpec">The dimension specification.</param>
  /// <param name="getTextIdDelegate">A delegate function which converts a C# enum type to a TextId for the UI.</param>
  /// <param name="provider">The current provider object.</param>
  /// <returns></returns>
  public SingleSelectWithNewUpdateArticleProvider<T> CreateOrUpdateSingleSelectDimSpecProvider<T>(
    SingleSelectWithNewUpdateArticleDimSpec<T> dimSpec, Func<T, string> getTextIdDelegate,
    SingleSelectWithNewUpdateArticleProvider<T> provider) where T : struct
  {
    if (dimSpec is not null)
    {
      // The item list is built on every call so it can be compared with the provider's current list.
      var itemList = SelectableEnumItemFactory.CreateItemList(dimSpec.ValueList, getTextIdDelegate);

      // Like the multi-select factory, a new provider is built only when the item list differs by
      // value, so a changed value list also refreshes the provider's ItemList.
      if (provider is null || !itemList.SequenceEqualSafe(provider.ItemList))
      {
        // Provider is initially null or contains a different item list -> Create new provider
        provider = new SingleSelectWithNewUpdateArticleProvider<T>(itemList, dimSpec,
                                                                  PopupService,
                                                                  Globalization);
      }
      else
      {
        // Update provider parameter
        provider.DimSpecChanged(dimSpec);
      }
    }

    return provider;
  }

  #endregion
}
