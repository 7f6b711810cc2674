using Desktop.Common.UI.Backend.DimensionSpecification;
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
      // The item list is built on every call but only used when a new provider is created.
      var itemList = SelectableEnumItemFactory.CreateItemList(dimSpec.ValueList, getTextIdDelegate);

      // An existing provider is only updated, never rebuilt, even if the dim spec's value list has
      // changed.
      if (provider is null)
      {
        // Provider is initially null -> Create new provider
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
