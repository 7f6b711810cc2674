using Cyravex.ComponentModel;
using Cyravex.Collections.Specialized;

namespace Cyravex.Business.Model
{
  /// <summary>
  /// A family of products (groups product types, see <see cref="IProductType"/>).
  /// </summary>
  public interface IProductFamily : IBusinessObject,
                              Cyravex.Graph.IGraphElement,
                              IIdentifiableKeyValueContainer<string, string, object>,
                              INotifyObjectChanged,
                              ICloneableAndUpdateable,
                              INotificationSwitchable
  {
  }
}
