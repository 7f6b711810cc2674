/*
 * Immutable definition of one consequence: an id, a value with its data type, whether it is
 * primary, and a line number. Value is kept as object, so its runtime type depends on what the
 * caller passes.
 */
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Enum;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Definition.Def
{
    public class ConsequenceDef
    {
        public ConsequenceDef(string id, object value, DataType type, bool isPrimary, int lineNumber)
        {          
            Id          = id;
            Value       = value;
            Type        = type;            
            LineNumber  = lineNumber;            
            IsPrimary   = isPrimary;
        }

        // Reference properties
        public string       Id          { get;  }
        public object       Value       { get;  }
        public DataType     Type        { get; }
        public bool         IsPrimary   { get; }
        public int          LineNumber  { get; }
    }
}
