/*
 * Drives a single-select combo-box whose selection change can open the update-article pop-up
 * before the choice is written to the dim spec. The base class supplies the text-ID and enum
 * lookups over ItemList. This class builds the view model at construction and refreshes it in
 * DimSpecChanged. On a user selection it asks the dim spec for an update-article controller, shows
 * the modal pop-up, and writes the selected value together with the updated articles.
 */
using Desktop.Common.UI.Backend.DimensionSpecification;
using Desktop.Common.UI.Frontend.ViewModels;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Globalization;
using System;
using System.Collections.Generic;

namespace Desktop.Common.UI.Frontend.Helpers;

/// <summary>
/// Provider class for the controller of a new update article pop-up single-select combo-box.
/// </summary>
/// <typeparam name="T">A C# enum type.</typeparam>
public class SingleSelectWithNewUpdateArticleProvider<T> : SingleSelectProviderBase<T> where T : struct
{
  #region Properties

  /// <summary>
  /// Kept as one instance across DimSpecChanged calls, which copy incoming state into it via Update
  /// instead of replacing it.
  /// </summary>
  public SingleSelectWithNewUpdateArticleDimSpec<T> SingleSelectDimSpec { get; private set; }
  public Desktop.Common.UI.Controls.SizerPluginPopUpService.ISizerPluginPopUpService       PopupService      { get; }



  #endregion

  #region Constructors

  public SingleSelectWithNewUpdateArticleProvider(
    IReadOnlyList<SelectableEnumItem<T>> itemList,
    SingleSelectWithNewUpdateArticleDimSpec<T> singleSelectDimSpec,
    Desktop.Common.UI.Controls.SizerPluginPopUpService.ISizerPluginPopUpService popupService,
    ISizerGlobalization globalization)
    : base(itemList, globalization)
  {
    Precondition.IsNotNull(singleSelectDimSpec, nameof(SingleSelectDimSpec));
    Precondition.IsNotNull(globalization);
    
    SingleSelectDimSpec = singleSelectDimSpec;
    PopupService        = popupService;
    ViewModel           = CreateViewModel();
  }
  
  #endregion
 
  #region Public methods

  public void DimSpecChanged(SingleSelectWithNewUpdateArticleDimSpec<T> dimSpec)
  {
    if (dimSpec is null) { throw new ArgumentNullException(nameof(dimSpec));}
    
    // Update runs before CreateValueList and GetTextId so both read the new availability and
    // selected value; the view model's availability and enabled state come from the argument.
    SingleSelectDimSpec.Update(dimSpec);

    var valueList = CreateValueList();
    ViewModel.Update(dimSpec.IsAvailable, dimSpec.IsEnabled, valueList, GetTextId(SingleSelectDimSpec.SelectedValue));
  
  }
  
  #endregion

  #region Helper methods
  
  /// <summary>
  /// Map itemList to textIds
  /// </summary>
  private IReadOnlyList<string> CreateValueList()
  {
    // An unavailable dim spec shows no entries at all, while ItemList itself is kept.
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
  /// Example: the user picks ID_B and GetEnumValue maps it to B; only when the dim spec returns a
  /// controller is the pop-up shown and B written, otherwise nothing is written.
  /// </summary>
  private void SelectionChangedHandler(string? selectedTextIdValue)
  {
    // GetEnumValue uses First, so a null or unknown text ID throws InvalidOperationException.
    var selectedEnumValue = GetEnumValue(selectedTextIdValue);
    
    var (createController, controller) = SingleSelectDimSpec.CreateUpdateArticleController(selectedEnumValue);
    if (!createController) { return; }
    
    // Call new update article pop-up
    var updatedObjectIds = NewUpdateArticlePopUpViewModel.UpdateArticleModal(controller, PopupService, true, false);
    
    // Pass selected enum value and updated object ids to dim spec
    SingleSelectDimSpec.Write(selectedEnumValue, updatedObjectIds?.UpdatedArticles);
  }
  #endregion

  #region Clear

  /// <summary>
  /// Clears the view model, then the dim spec, then drops ItemList, which GetTextId and
  /// GetEnumValue both read.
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
