/*
 * A list option whose only addition is setting OptionType to Graphic in its name-based
 * constructors. The deserializing constructor adds no fields and leaves all reading to the base
 * class.
 */
using System.Diagnostics;
using Cyravex.Runtime.Serialization;

namespace Cyravex.Business.ProductDefinition.Model.Structure;

[DebuggerDisplay("OptionType={OptionType}, Name={Name}")]
public class GraphicOption : ListOptionBase
{
  public GraphicOption(IDeserializationContext context) : base(context)
  {
  }

  public GraphicOption(string name) : base(name)
  {
    Init();
  }

  public GraphicOption(string name, string typeName, bool initializeId) : base(name, typeName, initializeId)
  {
    Init();
  }

  public GraphicOption(string name, bool active, bool visible) : base(name, active, visible)
  {
    Init();
  }

  private void Init()
  {
    OptionType = OptionTypes.Graphic;
  }
}
