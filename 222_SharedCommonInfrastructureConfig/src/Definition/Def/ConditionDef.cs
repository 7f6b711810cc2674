/*
 * Base condition node holding an operation, child conditions and a line number;
 * ConditionCompareDef derives from it with an empty child list.
 */
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Enum;
using System.Collections.Generic;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Definition.Def
{
    public class ConditionDef
    {
        public ConditionDef(Operation operation, IList<ConditionDef> subConditions, int lineNumber)
        {
            Operation   = operation;
            LineNumber  = lineNumber;    
            SubConditions = subConditions;
        }

        // Reference properties
        public Operation                    Operation       { get; }
        public IList<ConditionDef>          SubConditions   { get; }
        public int                          LineNumber      { get; }

       
    }
}
