/*
 * Pairs a fact with the rule that sent it; Sender may be null.
 */
using System.Diagnostics;

namespace Cyravex.Rule
{
    [DebuggerDisplay("Fact={Fact}, Sender={Sender.Name}")]
    public class FactSender : IFactSender
    {
        public object Fact { get; set; }

        public IRule Sender { get; set; }
    }
}
