using Desktop.Common.UI.Backend.DimensionSpecification;
using Shared.Common.DomainModel;
using Shared.Common.Infrastructure.Globalization;
using System;

namespace Desktop.Common.UI.Frontend.Helpers;

/// <summary>
///   Factory class, which encapsulates the creation of a <see cref="MultiSelectWithPersistenceProvider{T}" /> object.
/// </summary>
public class MultiSelectWithPersistenceProviderFactory
{
  #region Properties

  private ISizerGlobalization Globalization { get; }

  #endregion

  #region Constructors

  public MultiSelectWithPersistenceProviderFactory(ISizerGlobalization globalization)
  {
    Globalization = globalization;
  }

  #endregion

  #region Public methods

  /// <summary>
  ///   Create a <see cref="MultiSelectWithPersistenceProvider{T}" /> provider object or update existing provider.
  ///   These two steps are combined, because using the standard update process, the multi-select combobox would
  ///   not work reliably, because selection changed events could be lost on the UI thread.
  /// </summary>
  /// <typeparam name="T">A C# enum type.</typeparam>
  /// <param name="dimSpec">The dimension specification.</param>
  /// <param name="getTextIdDelegate">A delegate function which converts a C# enum type to a TextId for the UI.</param>
  /// <param name="textIdForItemAny">TextId for value 'Any'.</param>
  /// <param name="separatorForMultiSelect">Separator used in combobox view to separate multiple selected items.</param>
  /// <param name="provider">The current provider object.</param>
  /// <returns></returns>
  public MultiSelectWithPersistenceProvider<T> CreateOrUpdateMultiSelectDimSpecProvider<T>(
    MultiSelectWithPersistenceDimSpec<T> dimSpec, Func<T, string> getTextIdDelegate, string textIdForItemAny,
    string separatorForMultiSelect, MultiSelectWithPersistenceProvider<T> provider) where T : struct
  {
    // A null dim spec leaves the given provider unchanged, which may itself be null.
    if (dimSpec is not null)
    {
      // The item list is rebuilt on every call so it can be compared with the provider's current
      // list.
      var itemList = SelectableEnumItemFactory.CreateItemList(dimSpec.ValueList, getTextIdDelegate);

      // A new provider, and with it a new view model, is built only when the item list differs by
      // value; the same items in the same order reuse the existing provider, so its combo box
      // keeps pending selection events.
      if (provider is null || !itemList.SequenceEqualSafe(provider.ItemList))
      {
        // Provider is initially null or contains a different item list
        // -> Create new provider
        provider = new MultiSelectWithPersistenceProvider<T>(itemList, textIdForItemAny, separatorForMultiSelect,
                                                             dimSpec, Globalization);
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
