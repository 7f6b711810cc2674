using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cyravex.DragAndDrop;

namespace Cyravex.Windows.DragAndDrop
{
    /// <summary>
    /// What an <see cref="IDataReceiver"/> is handed on a drop: the dragged data (a sequence of objects; a single
    /// object or a collection given by the sender), the target's data context, where it goes relative to the
    /// target and the mouse position relative to the drop area.
    /// </summary>
    public class ReceiverData
    {
        public ReceiverData(object senderData)
            : this(null, InsertPositions.Undefined, (0d, 0d), senderData)
        {
        }

        public ReceiverData(object dropTarget, InsertPositions insertPosition, (double X, double Y) position, object senderData)
        {
            DropTarget = dropTarget;
            InsertPosition = insertPosition;
            Position = position;
            SenderData = senderData;
            Datas = senderData switch
            {
                null => new List<object>(),
                string text => new List<object> { text },
                IEnumerable enumerable => enumerable.Cast<object>().ToList(),
                _ => new List<object> { senderData }
            };
        }

        /// <summary>
        /// gets the dragged objects
        /// </summary>
        public IReadOnlyList<object> Datas { get; }

        public object SenderData { get; }

        public object DropTarget { get; }

        public InsertPositions InsertPosition { get; }

        public (double X, double Y) Position { get; }
    }
}
