using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Globalization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Common.UI.Frontend.Helpers;

/// <summary>
///   Base class for the controller of a single-select combo-box.
/// </summary>
/// <typeparam name="T">A C# enum type.</typeparam>
public abstract class SingleSelectProviderBase<T> where T : struct
{
  #region Properties

  protected ISizerGlobalization          Globalization { get; }
  public    DataTypes.SingleSelectComboBoxViewModel ViewModel     { get; protected set; }
  public    IReadOnlyList<SelectableEnumItem<T>>    ItemList      { get; protected set; }

  #endregion

  #region Constructors
  
  protected SingleSelectProviderBase(IReadOnlyList<SelectableEnumItem<T>> itemList,
                                     ISizerGlobalization                  globalization)
  {
    Precondition.IsNotNull(itemList);
    Precondition.IsNotNull(globalization);
    
    ItemList = itemList;
    Globalization = globalization;
  }

  #endregion

  #region Protected methods
  
  /// <summary>
  /// Convert enum value to textId.
  /// </summary>
  protected string GetTextId(T? enumValue)
  {
    // A null value, and also a value missing from ItemList, both map to "ID_Any".
    if (enumValue == null) { return "ID_Any"; }

    return ItemList.FirstOrDefault(x => x.EnumValue.Equals(enumValue))?.TextId ?? "ID_Any";
  }
  
  /// <summary>
  /// Convert textId to enum value.
  /// </summary>
  protected T GetEnumValue(string selectedTextIdValue)
  {
    // First throws when the text id is not in ItemList, including for "ID_Any" and for null.
    var selectedEnumValue = ItemList.First(x => x.TextId == selectedTextIdValue).EnumValue;
    return selectedEnumValue;
  }
  #endregion
}
