/*
 * Describes a rule message: its ids, its type, its related business objects and whether it can be
 * acknowledged.
 */
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.RulePrototype
{
    using Model;

    public interface IMessage : IMessageBase
    {
        string Id { get; }
        string TextId { get; }
        IBusinessObject AssociatedObject { get; }
        IBusinessObject ParentObject { get; }
        bool CanBeAcknowledged { get; }
        IEnumerable<object> InvolvedObjects { get; }
        MessageType Type { get; }

        /// <summary>
        /// The same OldRuleId property also appears on IInvestigator and IEnforcer.
        /// </summary>
        string OldRuleId { get; }
    }
}
