/*
 * Message that pairs an InputElement with a bool IsUpdated flag. The constructor stores both as
 * given, and both stay publicly settable.
 */
using Cyravex.Business.ProductDefinition.Model.BaseObjects;


namespace Cyravex.Business.ProductDefinition.Messages
{
    public class PersistentObjectUpdatedMessage
    {
        public PersistentObjectUpdatedMessage(InputElement persistentObject, bool isUpdated)
        {
            PersistentObject = persistentObject;
            IsUpdated = isUpdated;
        }

        public InputElement PersistentObject { get; set; }
        public bool IsUpdated { get; set; }
    }
}
