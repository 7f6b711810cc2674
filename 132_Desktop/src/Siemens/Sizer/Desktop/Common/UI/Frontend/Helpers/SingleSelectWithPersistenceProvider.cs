/*
 * Connects a single-select combo-box view model to a single-select dim spec that stores the chosen
 * enum value. The view model is built in the constructor from the dim spec's availability, enabled
 * state and selected value. DimSpecChanged copies a new dim spec into the held one and refreshes
 * the view model. A user selection is mapped back from text ID to enum value and written straight
 * to the dim spec.
 */
using Desktop.Common.UI.Backend.DimensionSpecification;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Globalization;
using System;
using System.Collections.Generic;

namespace Desktop.Common.UI.Frontend.Helpers;

/// <summary>
///   Provider class for the controller of a single-select combo-box.
/// </summary>
/// <typeparam name="T">A C# enum type.</typeparam>
public class SingleSelectWithPersistenceProvider<T> : SingleSelectProviderBase<T> where T : struct
{
  #region Properties

  /// <summary>
  /// Same instance for the provider's lifetime until Clear; DimSpecChanged updates it in place.
  /// </summary>
  public SingleSelectWithPersistenceDimSpec<T> SingleSelectDimSpec { get; private set; }

  

  #endregion

  #region Constructors

  public SingleSelectWithPersistenceProvider(IReadOnlyList<SelectableEnumItem<T>> itemList,
                                             SingleSelectWithPersistenceDimSpec<T> singleSelectDimSpec,
                                             ISizerGlobalization globalization)
    : base(itemList, globalization)
  {
    Precondition.IsNotNull(singleSelectDimSpec, nameof(SingleSelectDimSpec));

    ItemList = itemList;

    SingleSelectDimSpec = singleSelectDimSpec;

    ViewModel = CreateViewModel();
  }
  
  #endregion
 
  #region Public methods

  public void DimSpecChanged(SingleSelectWithPersistenceDimSpec<T> dimSpec)
  {
    if (dimSpec is null) { throw new ArgumentNullException(nameof(dimSpec));}
    
    // Update comes before CreateValueList and GetTextId so both see the new state; a selected
    // value that is null or not in ItemList is shown as ID_Any.
    SingleSelectDimSpec.Update(dimSpec);

    var valueList = CreateValueList();
    // Values come from the provider's existing ItemList; for a changed value list the factory
    // builds a new provider instead.
    ViewModel.Update(dimSpec.IsAvailable, dimSpec.IsEnabled, valueList, GetTextId(SingleSelectDimSpec.SelectedValue));
  
  }
  
  #endregion

  #region Helper methods
  
  /// <summary>
  /// Map itemList to textIds
  /// </summary>
  private IReadOnlyList<string> CreateValueList()
  {
    // When the dim spec is unavailable the combo-box gets an empty list; otherwise the entries
    // follow ItemList order.
    if (!SingleSelectDimSpec.IsAvailable)
    {
      return new List<string>();
    }

    var localList = new List<string>();
    foreach (var dimSpecItem in ItemList)
    {
      localList.Add(dimSpecItem.TextId);
    }

    return localList;
  }

  private DataTypes.SingleSelectComboBoxViewModel CreateViewModel()
  {
    var valueList = CreateValueList();
    var viewModel = new DataTypes.SingleSelectComboBoxViewModel(
      SingleSelectDimSpec.IsAvailable, SingleSelectDimSpec.IsEnabled, valueList,  
      GetTextId(SingleSelectDimSpec.SelectedValue), SelectionChangedHandler, Globalization);
    return viewModel;
  }

  /// <summary>
  /// Unlike the update-article provider, the selection is written with no pop-up or controller step
  /// in between.
  /// </summary>
  private void SelectionChangedHandler(string? selectedTextIdValue)
  {
    // First throws InvalidOperationException when the text ID matches no item.
    var selectedEnumValue = GetEnumValue(selectedTextIdValue);
    
    // Pass selected enum value to dim spec
    SingleSelectDimSpec.Write(selectedEnumValue);
  }
  #endregion

  #region Clear

  /// <summary>
  /// Clears the view model and dim spec before dropping the references, then drops ItemList.
  /// </summary>
  public void Clear()
  {
    ViewModel?.Clear();
    ViewModel = null;

    SingleSelectDimSpec?.Clear();
    SingleSelectDimSpec = null;

    ItemList = null;
  }
  #endregion
}
