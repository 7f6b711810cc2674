/*
 * Announces a created solution as the message's single identifiable. Solution reads it back and
 * throws if the list is empty.
 */
namespace Cyravex.Business.SelectionTool.Messages
{
    using System.Diagnostics;
    using System.Linq;

    using Cyravex.Business.Messages;
    using Cyravex.Business.SelectionTool.Model;

    [DebuggerDisplay("Solution={Solution}")]
    public class SolutionCreatedMessage : IdentifiableCreatedMessage
    {
        public SolutionCreatedMessage(object sender, Solution solution)
            : base(sender, solution) { }

        public Solution Solution => Identifiables.First() as Solution;
    }
}
