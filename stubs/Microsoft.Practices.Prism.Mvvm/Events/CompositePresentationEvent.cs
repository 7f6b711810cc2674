// Stand-in for Prism's Microsoft.Practices.Prism.Events.CompositePresentationEvent<TPayload>, the older name of
// PubSubEvent<TPayload> that callers import under Microsoft.Practices.Prism.Events.
using Microsoft.Practices.Prism.PubSubEvents;

namespace Microsoft.Practices.Prism.Events
{
    public class CompositePresentationEvent<TPayload> : PubSubEvent<TPayload>
    {
    }
}
