/*
 * Holds the designer's detection, evaluation and reaction update data as a node that model
 * visitors can dispatch on.
 */
using System.Collections.Generic;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

public class DesignerState : ModelBase
{
    public Dictionary<string, UpdateInformation> Detection { get; set; }
    public SubSystemUpdate Evaluation { get; set; }
    public Dictionary<string, SubSystemUpdate> Reaction { get; set; }

    public override void Accept(IModelBaseVisitor visitor)
    {
        visitor.Visit(this);
    }
}
