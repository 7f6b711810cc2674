/*
 * An option value with four optional coordinates X1, Y1, X2 and Y2, a background color, and a
 * hidden flag that can be reset to a stored default. Each coordinate is written as a presence flag
 * followed by the value only when present. The deserializing constructor reads the fields back in
 * exactly the order Serialize writes them. ResetToUserOrDefault restores IsHidden from
 * DefaultIsHidden.
 */
using System.Diagnostics;
using Cyravex.Business.ProductDefinition.Debugging.Attributes;
using Cyravex.Runtime.Serialization;

namespace Cyravex.Business.ProductDefinition.Model.Structure;

[DebuggerDisplay("Name={Name}, X1={X1}, Y1={Y1}, X2={X2}, Y2={Y2}, Selected={Selected}")]
public class GraphicArea : OptionValue
{
  private string _backgroundColor;
  private bool _defaultIsHidden;
  private bool _isHidden;
  private double? _x1;
  private double? _x2;
  private double? _y1;
  private double? _y2;

  public GraphicArea(IDeserializationContext context) : base(context)
  {
    _backgroundColor = context.ReadString();
    _defaultIsHidden = context.ReadBool();
    _isHidden = context.ReadBool();
    // Each coordinate is preceded by a bool. When it is false, no double follows in the stream and
    // the field stays null.
    if (context.ReadBool())
      _x1 = context.ReadDouble();

    if (context.ReadBool())
      _x2 = context.ReadDouble();

    if (context.ReadBool())
      _y1 = context.ReadDouble();

    if (context.ReadBool())
      _y2 = context.ReadDouble();
  }


  public GraphicArea(string name) : base(name)
  {
    DefaultIsHidden = false;
  }

  public GraphicArea(string name, string typeName, bool initializeId) : base(name, typeName, initializeId)
  {
    DefaultIsHidden = false;
  }

  /// <summary>
  /// Does not touch DefaultIsHidden, which keeps the field default of false without going through
  /// the setter.
  /// </summary>
  public GraphicArea(string name, bool active, bool visible) : base(name, active, visible)
  {
  }

  /// <summary>
  /// Chains to the three-argument constructor, then sets the default hidden state. IsHidden only
  /// takes this value on ResetToUserOrDefault.
  /// </summary>
  public GraphicArea(string name, bool active, bool visible, bool isHidden) : this(name, active, visible)
  {
    DefaultIsHidden = isHidden;
  }

  #region PropertiesFromContext

  [PersistentAttribute]
  public string BackgroundColor
  {
    // A null or empty stored color reads as "#ffffff". Serialize writes the raw field, so an unset
    // color stays unset after a round trip.
    get => string.IsNullOrEmpty(_backgroundColor) ? "#ffffff" : _backgroundColor;
    set => SetPropertyValue(nameof(BackgroundColor), value, ref _backgroundColor);
  }

  [PersistentAttribute]
  public bool DefaultIsHidden
  {
    get => _defaultIsHidden;
    set => SetPropertyValue(nameof(DefaultIsHidden), value, ref _defaultIsHidden);
  }

  [PersistentAttribute]
  [Variable]
  public bool IsHidden
  {
    get => _isHidden;
    set => SetPropertyValue(nameof(IsHidden), value, ref _isHidden);
  }

  [PersistentAttribute]
  public double? X1
  {
    get => _x1;
    set => SetPropertyValue(nameof(X1), value, ref _x1);
  }

  [PersistentAttribute]
  public double? X2
  {
    get => _x2;
    set => SetPropertyValue(nameof(X2), value, ref _x2);
  }

  [PersistentAttribute]
  public double? Y1
  {
    get => _y1;
    set => SetPropertyValue(nameof(Y1), value, ref _y1);
  }

  [PersistentAttribute]
  public double? Y2
  {
    get => _y2;
    set => SetPropertyValue(nameof(Y2), value, ref _y2);
  }

  #endregion PropertiesFromContext

  /// <inheritdoc />
  public override void ResetToUserOrDefault()
  {
    base.ResetToUserOrDefault();

    // Runs after the base reset. For example, with DefaultIsHidden true, an area that was shown
    // becomes hidden again.
    IsHidden = DefaultIsHidden;
  }

  /// <inheritdoc />
  public override void Serialize(ISerializationContext context)
  {
    base.Serialize(context);
    context.Write(_backgroundColor);
    context.Write(_defaultIsHidden);
    context.Write(_isHidden);

    // Per coordinate a flag, then the value if present, in the order X1, X2, Y1, Y2, which must
    // match the deserializing constructor.
    context.Write(_x1.HasValue);
    if (_x1.HasValue)
      context.Write(_x1.Value);

    context.Write(_x2.HasValue);
    if (_x2.HasValue)
      context.Write(_x2.Value);

    context.Write(_y1.HasValue);
    if (_y1.HasValue)
      context.Write(_y1.Value);

    context.Write(_y2.HasValue);
    if (_y2.HasValue)
      context.Write(_y2.Value);
  }
}
