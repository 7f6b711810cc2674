// CalculationNodeRelationAttribute: ties a filter class to the calculation node (by id) it serves (missing from the first commit).
using System;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories.AccessoryType;

public enum RelationTypes
{
    AccessoryTypeToPlaceholderFilter
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class CalculationNodeRelationAttribute : Attribute
{
    public CalculationNodeRelationAttribute(string nodeId, RelationTypes relationType)
    {
        NodeId = nodeId;
        RelationType = relationType;
    }

    public string NodeId { get; }

    public RelationTypes RelationType { get; }
}
