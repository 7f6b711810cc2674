/*
 * Carries a patch group's state: a message for its inverse action, a text id, and violation states
 * before and after.
 */
using Cyravex.Messaging;

namespace Cyravex.Base.ValueObjects.PatchGroups
{
    public class PatchGroupState
    {
        public IMessage InverseActionMessage { get; set; }
        public string TextId { get; set; }
        public string ViolationsStateBefore { get; set; }
        public string ViolationsStateAfter { get; set; }
    }
}
