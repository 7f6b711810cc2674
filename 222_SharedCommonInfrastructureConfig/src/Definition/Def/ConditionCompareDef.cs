/*
 * Leaf condition that compares one field of a target, named by id, against a typed value, and
 * holds the prepared comparer that performs the check. It always passes an empty sub-condition
 * list to the base class, so it has no children.
 */
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Enum;
using Shared.Common.Infrastructure.ConfigurationEngine.Interface;
using System.Collections.Generic;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Definition.Def
{
    public class ConditionCompareDef : ConditionDef
    {
        public ConditionCompareDef(Operation operation, ConditionTarget target, string targetId, ConditionField targetField, string value, DataType type, IConditionComparer comparer, int lineNumber) : base(operation, new List<ConditionDef>(), lineNumber)
        {
            Target     = target;
            TargetId   = targetId;
            Comparer   = comparer;
            Value      = value;
            Type       = type;
            TargetField = targetField;
        }

        // Reference properties
        public ConditionTarget  Target      { get; }
        public string           TargetId    { get; }
        public ConditionField   TargetField { get; }
        public string           Value       { get; }
        public DataType         Type        { get; }
        public IConditionComparer Comparer  { get; }
    }
}
