/*
 * Keeps a checkbox multi-select combo-box view model and a multi-select dim spec in step,
 * translating between enum values and their text IDs through ItemList. Dim spec changes come in
 * through DimSpecChanged, which maps the selected enum values to text IDs and pushes them into the
 * view model. User changes go back through SelectionChangedHandler, which maps the checked text
 * IDs to enum values and writes them to the dim spec. The view model exists only after an
 * available dim spec has been seen, and Clear releases the view model, dim spec, strings and item
 * list.
 */
using Desktop.Common.UI.Backend.DimensionSpecification;
using Desktop.Common.UI.DataTypes;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Globalization;
using System;
using System.Collections.Generic;
using System.Linq;



namespace Desktop.Common.UI.Frontend.Helpers;

/// <summary>
///   Provider class for the controller of a checkbox-based multi-select combo-box.
/// </summary>
/// <typeparam name="T">A C# enum type.</typeparam>
public class MultiSelectWithPersistenceProvider<T> where T : struct
{
  #region Properties
  
  protected ISizerGlobalization Globalization { get; }
  public MultiSelectWithPersistenceDimSpec<T> MultiSelectDimSpec { get; private set; }
  public MultiSelectComboBoxViewModel ViewModel { get; private set; }
  public IReadOnlyList<SelectableEnumItem<T>> ItemList { get; private set; }
  public string TextIdForValueAny { get; private set; }
  public string SeparatorForSelectedValues { get; private set; }
  


  #endregion

  #region Constructors

  /// <summary>
  /// itemList sets the order and text IDs of the combo-box entries; the separator and any-text ID
  /// are passed unchanged to the view model.
  /// </summary>
  public MultiSelectWithPersistenceProvider(IReadOnlyList<SelectableEnumItem<T>> itemList,
                                            string textIdForValueAny,
                                            string separatorForSelectedValues,
                                            MultiSelectWithPersistenceDimSpec<T> multiSelectDimSpec,
                                            ISizerGlobalization globalization)
  {
    Precondition.IsNotNull(itemList);
    Precondition.IsNotNull(multiSelectDimSpec);
    Precondition.IsNotNull(globalization);
    
    this.ItemList                   = itemList;
    TextIdForValueAny               = textIdForValueAny;
    this.SeparatorForSelectedValues = separatorForSelectedValues;
    this.MultiSelectDimSpec         = multiSelectDimSpec;
    Globalization                   = globalization;

    // The view model is built only when the dim spec is available at construction; otherwise
    // it is built by the first DimSpecChanged call with an available dim spec.
    if (MultiSelectDimSpec.IsAvailable) { ViewModel = CreateViewModel(); }
  }

  #endregion
  
  #region Public methods

  public void DimSpecChanged(MultiSelectWithPersistenceDimSpec<T> dimSpec)
  {
    if (dimSpec is null) { throw new ArgumentNullException(nameof(dimSpec));}
    // An unavailable dim spec is ignored entirely, so the stored dim spec and the view model's
    // selection stay as they were.
    if (!dimSpec.IsAvailable) { return; }
    
    MultiSelectDimSpec = dimSpec;
    // On the first available dim spec the view model is built with its check states from this dim
    // spec; UpdateSelection below then applies the same selection again.
    ViewModel ??= CreateViewModel();

    // Map enum values to the textIds
    var textIds = new List<string>();
    foreach (var enumValue in MultiSelectDimSpec.SelectedValues)
    {
      // Enum values with no matching item are dropped silently. Example: ItemList A→ID_A, B→ID_B
      // with SelectedValues B, C gives textIds [ID_B].
      var item = ItemList.FirstOrDefault(x => x.EnumValue.Equals(enumValue));
      if (item is not null) { textIds.Add(item.TextId); }
    }
    
    // Update view model with new textIds
    ViewModel.UpdateSelection(textIds);

  }
  
  #endregion

  #region Helper methods
  
  /// <summary>
  /// Produces one entry per ItemList item, in ItemList order, checked when SelectedValues contains
  /// its enum value; it is used only when the view model is first built.
  /// </summary>
  private IReadOnlyList<MultiSelectComboBoxValue> CreateValueList()
  {
    var selectedValues = MultiSelectDimSpec.SelectedValues;
    var localList      = new List<MultiSelectComboBoxValue>();

    foreach (var dimSpecItem in ItemList)
    {
      var isSelected = selectedValues.Any(x => x.Equals(dimSpecItem.EnumValue));
      localList.Add(new MultiSelectComboBoxValue(dimSpecItem.TextId, isSelected));
    }

    return localList;
  }

  private MultiSelectComboBoxViewModel CreateViewModel()
  {
    var valueList = CreateValueList();
    var viewModel = new MultiSelectComboBoxViewModel(
      valueList, TextIdForValueAny, SeparatorForSelectedValues, SelectionChangedHandler, Globalization);
    return viewModel;
  }

  /// <summary>
  /// Called by the view model with the text IDs of all checked entries; the whole list replaces the
  /// dim spec's selection through Write.
  /// </summary>
  private void SelectionChangedHandler(IReadOnlyList<string> selectedTextIdValues)
  {
    // Map textIds to the enum values
    var selectedEnumValues = new List<T>();
    foreach (var selectedTextIdValue in selectedTextIdValues)
    {
      // First throws InvalidOperationException when a text ID matches no item; the view model's
      // entries come from ItemList text IDs via CreateValueList.
      var selectedEnumValue = ItemList.First(x => x.TextId == selectedTextIdValue).EnumValue;
      selectedEnumValues.Add(selectedEnumValue);
    }
    
    // Pass selected enum values to dim spec
    MultiSelectDimSpec.Write(selectedEnumValues);
  }
  
  #endregion

  #region Clear

  /// <summary>
  /// Clears the view model and dim spec before dropping the references, then drops the
  /// configuration strings and the item list.
  /// </summary>
  public void Clear()
  {
    ViewModel?.Clear();
    ViewModel = null;

    MultiSelectDimSpec?.Clear();
    MultiSelectDimSpec = null;

    SeparatorForSelectedValues = null;
    TextIdForValueAny          = null;
    ItemList                   = null;
  }
  #endregion
}
