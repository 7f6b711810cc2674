/*
 * An option with no data of its own. Its name-based constructors set OptionType to Header, and the
 * deserializing constructor leaves all reading to the base class.
 */
using System.Diagnostics;
using Cyravex.Runtime.Serialization;

namespace Cyravex.Business.ProductDefinition.Model.Structure;

[DebuggerDisplay("OptionType={OptionType}, Name={Name}, Text={Text}")]
public class HeaderOption : Option
{
  public HeaderOption(IDeserializationContext context) : base(context)
  {
  }

  public HeaderOption(string name) : base(name)
  {
    Init();
  }

  public HeaderOption(string name, string typeName, bool initializeId) : base(name, typeName, initializeId)
  {
    Init();
  }

  public HeaderOption(string name, bool active, bool visible) : base(name, active, visible)
  {
    Init();
  }

  private void Init()
  {
    OptionType = OptionTypes.Header;
  }
}
