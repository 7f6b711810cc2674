/*
 * Has the same bases and single ProductType member as IProduct, but is an unrelated type: a
 * reference of one is not assignable to the other.
 */
using Cyravex.ComponentModel;
using Cyravex.Collections.Specialized;

namespace Cyravex.Business.Model
{
  public interface IProductType : IBusinessObject, 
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
