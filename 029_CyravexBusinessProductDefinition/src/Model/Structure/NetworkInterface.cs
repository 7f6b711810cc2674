/*
 * A product-definition element holding a network type and display text as plain persisted
 * auto-properties. The name constructor sets DefaultActive, DefaultVisible and Delivery to true.
 * The type-name constructor uses an empty name and does not set those defaults.
 */
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Runtime.Serialization;

namespace Cyravex.Business.ProductDefinition.Model.Structure;

public class NetworkInterface : ProductDefinitionElement
{
  public NetworkInterface(string name) : base(name)
  {
    DefaultActive = true;
    DefaultVisible = true;
    Delivery = true;
  }

  public NetworkInterface(string typeName, bool initializeId) : base(string.Empty, typeName, initializeId)
  {
  }

  #region PropertiesFromContext

  [PersistentAttribute]
  public string NetworkType { get; set; }

  [PersistentAttribute]
  public string Text { get; set; }

  #endregion PropertiesFromContext
}
