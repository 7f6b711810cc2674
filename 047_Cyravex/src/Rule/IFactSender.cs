/*
 * Pairs a fact with the rule that sent it; the extended form adds the change action.
 */
namespace Cyravex.Rule
{
    public interface IFactSender
    {
        object Fact { get; }

        IRule Sender { get; }
    }

    public interface IFactSenderWithAction : IFactSender
    {
        FactSenderAction Action { get; }
    }
}
