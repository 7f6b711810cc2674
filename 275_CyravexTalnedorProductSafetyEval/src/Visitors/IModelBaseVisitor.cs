/*
 * Extends IGroupBaseVisitor, so an implementer handles both group overloads plus six more, for
 * Root, Area, DesignerState, Function, OutputFunction and Channel. The overload called is chosen
 * by the argument's static type.
 */
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors
{
    public interface IModelBaseVisitor : IGroupBaseVisitor
    {
        void Visit(Root root);

        void Visit(Area area);

        void Visit(DesignerState designerState);

        void Visit(Function function);

        void Visit(OutputFunction outputFunction);

        void Visit(Channel channel);
    }
}
