/*
 * A model node with a name, a type and a string-keyed mapping to ControlEffectMapping entries. Its
 * visitor hook visits only this node.
 */
using System.Collections.Generic;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

public class OutputFunction : ModelBase
{
    public OutputFunction()
    {
        // Starts empty, so callers can add entries without a null check.
        FunctionMapping = new Dictionary<string, ControlEffectMapping>();
    }

    public string Name { get; set; }

    public string Type { get; set; }

    public IDictionary<string, ControlEffectMapping> FunctionMapping { get; set; }

    public override void Accept(IModelBaseVisitor visitor)
    {
        visitor.Visit(this);
    }
}
