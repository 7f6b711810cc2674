/*
 * An option that adds an IconType, persisted after the base data and read back at the same
 * position. When built by name, it sets OptionType to Information. It has no constructor taking
 * active and visible flags.
 */
using System.Diagnostics;
using Cyravex.Runtime.Serialization;

namespace Cyravex.Business.ProductDefinition.Model.Structure;

[DebuggerDisplay("OptionType={OptionType}, Name={Name}, Text={Text}")]
public class InformationOption : Option
{
  private IconTypes _iconType;

  public InformationOption(IDeserializationContext context) : base(context)
  {
    // Read right after the base fields, matching where Serialize writes it.
    _iconType = context.ReadEnum<IconTypes>();
  }

  public InformationOption(string name) : base(name)
  {
    Init();
  }

  public InformationOption(string name, string typeName, bool initializeId) : base(name, typeName, initializeId)
  {
    Init();
  }

  #region PropertiesFromContext

  [PersistentAttribute]
  public IconTypes IconType
  {
    get => _iconType;
    set => SetPropertyValue(nameof(IconType), value, ref _iconType);
  }

  #endregion PropertiesFromContext

  /// <inheritdoc />
  public override void Serialize(ISerializationContext context)
  {
    base.Serialize(context);
    context.Write(_iconType);
  }

  private void Init()
  {
    OptionType = OptionTypes.Information;
  }
}
