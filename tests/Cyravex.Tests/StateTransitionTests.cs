/*
 * Checks that cloning a MessageTransition keeps the filter expression it was built with.
 * SilentMessenger satisfies IMessenger with empty bodies, so the transition can be built without
 * any delivery. SpeedMessage carries the number the predicate reads.
 */
using Cyravex.Messaging;
using Cyravex.State;
using Xunit;

namespace Cyravex.Tests;

public class StateTransitionTests
{
    private sealed class SpeedMessage : Message
    {
        public SpeedMessage(int speed) : base(null) => Speed = speed;

        public int Speed { get; }
    }

    private sealed class SilentMessenger : IMessenger
    {
        public void Publish<TMessage>(TMessage message) { }

        public void Subscribe<TMessage>(Action<TMessage> action) { }

        public void Subscribe<TMessage>(Action<TMessage> action, Predicate<TMessage> filter) { }

        public void Unsubscribe<TMessage>(Action<TMessage> action) { }
    }

    [Fact]
    public void Cloned_message_transition_keeps_its_predicate()
    {
        var transition = new MessageTransition<SpeedMessage>(new State.State(), new State.State(), new SilentMessenger(), m => m.Speed > 5);

        var clone = (MessageTransition<SpeedMessage>)transition.Clone();

        // Compiling the clone's Expression gives the predicate back: speed 1 fails "> 5", and
        // speed 9 passes it.
        var accepts = clone.Expression.Compile();
        Assert.False(accepts(new SpeedMessage(1)));
        Assert.True(accepts(new SpeedMessage(9)));
    }
}
