/*
 * Exposes Accept taking an IModelBaseVisitor, whose overloads cover the model node types.
 */
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors;

public interface IModelBaseVisitable
{
    void Accept(IModelBaseVisitor visitor);
}
