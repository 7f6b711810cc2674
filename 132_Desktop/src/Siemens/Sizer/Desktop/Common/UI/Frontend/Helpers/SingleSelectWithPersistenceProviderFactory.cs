using Desktop.Common.UI.Backend.DimensionSpecification;
using Shared.Common.DomainModel;
using Shared.Common.Infrastructure.Globalization;
using System;

namespace Desktop.Common.UI.Frontend.Helpers;

/// <summary>
///   Factory class, which encapsulates the creation of a
///   <see cref="SingleSelectWithPersistenceProvider{T}" /> object.
/// </summary>
public class SingleSelectWithPersistenceProviderFactory
{
  #region Properties

  private ISizerGlobalization Globalization { get; }

  #endregion

  #region Constructors

  public SingleSelectWithPersistenceProviderFactory(ISizerGlobalization globalization)
  {
    Globalization = globalization;
  }

  #endregion

  #region Public methods

  /// <summary>
  ///   Create a <see cref="SingleSelectWithPersistenceProvider{T}" /> provider object or update existing provider.
  /// </summary>
  /// <typeparam name="T">A C# enum type.</typeparam>
  /// <param name="dimSpec">The dimension specification.</param>
  /// <param name="getTextIdDelegate">A delegate function which converts a C# enum type to a TextId for the UI.</param>
  /// <param name="provider">The current provider object.</param>
  /// <returns></returns>
  public SingleSelectWithPersistenceProvider<T> CreateOrUpdateSingleSelectDimSpecProvider<T>(
    SingleSelectWithPersistenceDimSpec<T> dimSpec, Func<T, string> getTextIdDelegate,
    SingleSelectWithPersistenceProvider<T> provider) where T : struct
  {
    if (dimSpec is not null)
    {
      // The item list is built on every call so it can be compared with the provider's current list.
      var itemList = SelectableEnumItemFactory.CreateItemList(dimSpec.ValueList, getTextIdDelegate);

      // As in the multi-select factory, a new provider is built only when the item list differs by
      // value, so a changed value list also refreshes the provider's ItemList.
      if (provider is null || !itemList.SequenceEqualSafe(provider.ItemList))
      {
        // Provider is initially null or contains a different item list -> Create new provider
        provider = new SingleSelectWithPersistenceProvider<T>(itemList, dimSpec, Globalization);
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
