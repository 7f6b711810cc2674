using Cyravex.ComponentModel;
using Cyravex.Collections.Specialized;

namespace Cyravex.Business.Model
{
  /// <summary>
  /// An orderable article, identified by its Mlfb and carrying key-value properties, change
  /// notification and clone support.
  /// </summary>
  public interface IArticle : IBusinessObject, 
                              Cyravex.Graph.IGraphElement,
                              IIdentifiableKeyValueContainer<string, string, object>, 
                              INotifyObjectChanged, 
                              ICloneableAndUpdateable, 
                              INotificationSwitchable
  {
    /// <summary>
    /// Get the Mlfb number of the IArticle object.
    /// </summary>
    string Mlfb { get; }

    /// <summary>
    /// Get or set the proposed order quantity for the article item.
    /// </summary>
    int ProposedOrderQuantity { get; set; }
  }
}
