/*
 * A list option of article type whose values start with a default count of one. It adds a
 * persisted ShowTechnicalCompare flag, written after the base data and read back at the same
 * position. On reset, each option value that ends up selected by default rather than by the user
 * has the Count of its outgoing shared CountAssociation edges set back to 1.
 */
using System.Diagnostics;
using Cyravex.Business.ProductDefinition.Debugging.Attributes;
using Cyravex.Business.ProductDefinition.Model.Associations;
using Cyravex.Graph;
using Cyravex.Runtime.Serialization;

namespace Cyravex.Business.ProductDefinition.Model.Structure;

[DebuggerDisplay("ArticleOption, Name={Name}, Text={Text}, Count={Count}, Value={Value}")]
public class ArticleOption : ListOptionBase
{
  private bool _showTechnicalCompare;

  public ArticleOption(IDeserializationContext context) : base(context)
  {
    // Read after the base constructor has consumed its fields, the same position Serialize writes
    // it.
    _showTechnicalCompare = context.ReadBool();
  }

  public ArticleOption(string name) : base(name)
  {
    Init();
  }

  public ArticleOption(string name, string typeName, bool initializeId) : base(name, typeName, initializeId)
  {
    Init();
  }

  public ArticleOption(string name, bool active, bool visible) : base(name, active, visible)
  {
    Init();
  }

  #region PropertiesFromContext

  [PersistentAttribute]
  public bool ShowTechnicalCompare
  {
    get => _showTechnicalCompare;
    set => SetPropertyValue(nameof(ShowTechnicalCompare), value, ref _showTechnicalCompare);
  }

  #endregion PropertiesFromContext

  /// <inheritdoc />
  public override void ResetToUserOrDefault()
  {
    base.ResetToUserOrDefault();

    foreach (var child in GetOptionValues())
    {
      // Skips unselected values and values the user picked, so counts on user choices survive a
      // reset.
      if (!child.Selected || child.UserSelected) continue;

      foreach (var countAssociation in child.GetOutgoingEdges(AggregationType.Shared).OfType<CountAssociation>())
        countAssociation.Count = 1;
    }
  }

  /// <inheritdoc />
  public override void Serialize(ISerializationContext context)
  {
    base.Serialize(context);
    context.Write(_showTechnicalCompare);
  }

  private void Init()
  {
    // Only the name-based constructors call Init; the deserializing constructor skips it and takes
    // its state from the stream.
    DefaultCount = 1;
    OptionType = OptionTypes.Article;
  }
}
