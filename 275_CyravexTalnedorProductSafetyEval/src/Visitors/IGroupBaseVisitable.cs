/*
 * A double-dispatch pair: the visitor has one Visit overload each for Group and TwoChannelGroup,
 * and a visitable group exposes Accept for such a visitor.
 */
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors;

public interface IGroupBaseVisitor
{
    void Visit(Group group);

    void Visit(TwoChannelGroup twoChannelGroup);
}

public interface IGroupBaseVisitable
{
    void Accept(IGroupBaseVisitor visitor);
}
