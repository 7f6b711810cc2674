using System.ComponentModel;

namespace Cyravex.ComponentModel
{
    /// <summary>
    /// Provides an eventhandler for notification to an instance about changes traced via <see cref="PropertyChangedEventHandler" />.
    /// </summary>
    public interface INotifyObjectChanged
    {
        /// <summary>
        /// Ocurrs when an Property change is tracked within the object.
        /// </summary>
        event ObjectChangedEventHandler ObjectChanged;
    }
}
