/*
 * Product business-object contract: graph element, identifiable key-value container, change
 * notifier, cloneable and updateable, with notifications switchable; adds only ProductType.
 */
using Cyravex.ComponentModel;
using Cyravex.Collections.Specialized;

namespace Cyravex.Business.Model
{
  public interface IProduct : IBusinessObject, 
                              Cyravex.Graph.IGraphElement,
                              IIdentifiableKeyValueContainer<string, string, object>, 
                              INotifyObjectChanged, 
                              ICloneableAndUpdateable,
                              INotificationSwitchable
  {
    /// <summary>
    /// Get the product type.
    /// </summary>
    string ProductType { get; }
  }
}
