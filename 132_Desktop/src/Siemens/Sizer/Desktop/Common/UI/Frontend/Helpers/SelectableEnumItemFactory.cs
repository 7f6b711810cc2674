using Shared.Common.DomainModel.Commons.GuardClauses;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Common.UI.Frontend.Helpers;

/// <summary>
/// Builds items in the same order as the dim spec values; this order later decides whether two item
/// lists are sequence-equal.
/// </summary>
public static class SelectableEnumItemFactory
{
  /// <summary>
  /// Create a list of <see cref="SelectableEnumItem{T}"/> from a dimension specification list of enums.
  /// </summary>
  /// <param name="dimSpecValues">List of dimension specification values (e.g. DPFrame, HPFrame, say Possible Busbar Forms)</param>
  /// <param name="getTextIdDelegate">Delegate function to derive the textid from an enumerator</param>
  /// <typeparam name="T"></typeparam>
  /// <returns></returns>
  public static List<SelectableEnumItem<T>> CreateItemList<T>(IReadOnlyList<T> dimSpecValues, Func<T, string> getTextIdDelegate) where T : struct
  {
    if (dimSpecValues is null) { throw new ArgumentNullException(nameof(dimSpecValues)); }
    if (getTextIdDelegate is null) { throw new ArgumentNullException(nameof(getTextIdDelegate)); }
    
    var itemList = new List<SelectableEnumItem<T>>();
    foreach (var dimSpecValue in dimSpecValues)
    {
      // The delegate is called once per value, and its result must be non-empty or the item
      // constructor's precondition fails.
      itemList.Add(new SelectableEnumItem<T>(dimSpecValue, getTextIdDelegate(dimSpecValue)));
    }

    return itemList;
  }
}
