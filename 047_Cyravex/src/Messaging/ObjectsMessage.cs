/*
 * A message that records its sender and exposes the changed objects of type T as a sequence.
 */
using System.Collections.Generic;

namespace Cyravex.Messaging
{
    public class ObjectsMessage<T> : Message
    {
        /// <summary>
        /// Wraps the single object in a one-element list and passes it on.
        /// </summary>
        public ObjectsMessage(object sender, T changedObject) : this(sender, new List<T>{changedObject})
        {
        }

        public ObjectsMessage(object sender, IEnumerable<T> changedObjects) : base(sender)
        {
            this.Objects = changedObjects;
        }

        #region Properties

        public IEnumerable<T> Objects { get; private set; }

        #endregion
    }
}
