using System;


namespace Cyravex.Windows.DragAndDrop
{
    /// <summary>
    /// Delegates drag and drop operations to a supplied Action.
    /// </summary>
    public interface IDropTargetReceiver
    {

        /// <summary>
        /// Fired when a behavior tries to alow a drop event.
        /// Provides the sender and the receiver of the event.
        /// </summary>
        event Func<object, object, bool> AllowDrop;


        /// <summary>
        /// Fired when some object has been dropped into an receiver.
        /// Provides the sender who has been dropped and the receiver element.
        /// </summary>
        event Action<object, object> SenderHasDropped;

    }
}
