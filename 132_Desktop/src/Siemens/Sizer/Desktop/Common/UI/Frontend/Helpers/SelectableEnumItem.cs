using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.GuardClauses;
using System;

namespace Desktop.Common.UI.Frontend.Helpers;

/// <summary>
///   Data type representing an item of C# enum type T in the UI which is:
///   - selectable (e.g. dimension specification which offers possible enum values)
/// </summary>
/// <typeparam name="T">A C# enum type.</typeparam>
public class SelectableEnumItem<T> : EqualityComparerBase<SelectableEnumItem<T>> where T : struct
{
  #region Properties
  
  public T EnumValue { get; }
  public string TextId { get; }
  
  #endregion

  #region Constructors

  public SelectableEnumItem(T enumValue, string textId)
  {
    // An empty text id is rejected because items are looked up by text id.
    Precondition.IsNotNull(textId);
    Precondition.IsNotEmpty(textId, nameof(textId));
    
    EnumValue = enumValue;
    TextId = textId;
  }
  #endregion

  #region Overrides of EqualityComparerBase<SelectableEnumItem<T>>

  /// <inheritdoc />
  public override int GetHashCode(SelectableEnumItem<T> obj)
  {
    if (obj is null) { throw new ArgumentNullException(nameof(obj)); }
    // Delegates to the instance hash, so two items with equal enum value and text id hash alike.
    return obj.GetHashCode();
  }

  #endregion

  #region Overrides of Object

  /// <inheritdoc />
  public override bool Equals(object obj)
  {
    if (obj is null) { return false; }
    if (ReferenceEquals(this, obj)) { return true; }
    // An exact type check, so an instance of a subclass never equals a base-class item.
    if (obj.GetType() != GetType()) { return false; }

    return obj is SelectableEnumItem<T> other && 
           EnumValue.Equals(other.EnumValue) && 
           TextId == other.TextId;
  }

  /// <inheritdoc />
  public override int GetHashCode() => HashCode.Combine(EnumValue, TextId);
  #endregion
}
