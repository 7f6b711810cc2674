/*
 * An option value carrying an integer Count, appended to the base serialized data and read back in
 * the same order. Resetting to user or default always sets Count to 0, and ToString returns just
 * the Name.
 */
using System.Diagnostics;
using Cyravex.Business.ProductDefinition.Debugging.Attributes;
using Cyravex.Runtime.Serialization;

namespace Cyravex.Business.ProductDefinition.Model.Structure;

[DebuggerDisplay("ArticleOptionValue, Name={Name}, Count={Count}, Selected={Selected}, UserSelected={UserSelected}")]
public class ArticleOptionValue : OptionValue
{
  private int _count;

  public ArticleOptionValue(IDeserializationContext context) : base(context)
  {
    // Read right after the base fields, matching where Serialize writes it.
    _count = context.ReadInt();
  }

  public ArticleOptionValue(string name) : base(name)
  {
  }

  public ArticleOptionValue(string name, string typeName, bool initializeId) : base(name, typeName, initializeId)
  {
  }

  public ArticleOptionValue(string name, bool active, bool visible) : base(name, active, visible)
  {
  }


  #region PropertiesFromContext

  [Variable]
  public int Count
  {
    get => _count;
    set => SetPropertyValue(nameof(Count), value, ref _count);
  }

  #endregion PropertiesFromContext

  /// <inheritdoc />
  public override void ResetToUserOrDefault()
  {
    base.ResetToUserOrDefault();

    // Count has no stored default, so any reset leaves it at 0.
    Count = 0;
  }

  /// <inheritdoc />
  public override void Serialize(ISerializationContext context)
  {
    base.Serialize(context);
    context.Write(_count);
  }

  /// <inheritdoc />
  public override string ToString() => Name;
}
