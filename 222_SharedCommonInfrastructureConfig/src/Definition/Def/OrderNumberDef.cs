/*
 * Definition of one order number: id, whether it is primary, its type, group text and line number,
 * plus a settable list of the option definitions that belong to it. ConfigEngineDataDef holds one
 * primary order number and a list of additional ones.
 */
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Enum;
using System.Collections.Generic;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Definition.Def
{
    public class OrderNumberDef
    {
        public OrderNumberDef(string id, bool isPrimary, OrderNumberType type, TextDef groupText, int lineNumber)
        {
            Id          = id;
            IsPrimary   = isPrimary;
            Type        = type;
            GroupText   = groupText;
            LineNumber  = lineNumber;
        }

        public string               Id          { get; }
        public bool                 IsPrimary   { get; }
        public OrderNumberType      Type        { get; }
        public TextDef              GroupText   { get; }
        public IList<OptionDef>     Options     { get; set; } = new List<OptionDef>();
        public int                  LineNumber  { get; }
    }
}
