/*
 * Holds one named property of a graphic area as raw strings, and exposes the property name parsed
 * into an AreaPropertyKeys value.
 */
using System;
using System.Diagnostics;
using Cyravex.Base.SelectionTool.Services;

namespace Cyravex.Base.Services.Graphics
{
    [DebuggerDisplay("AreaName={AreaName}, Property={Property}, Value={Value}")]
    public class GraphicAreaProperty
    {
        public string AreaName { get; set; }
        public string Property { get; set; }

        public AreaPropertyKeys PropertyEnum
        {
            get
            {
                // Null, empty or unparsable names all map to Undefined; Enum.TryParse here is
                // case-sensitive and also accepts numeric strings.
                if (string.IsNullOrEmpty(Property))
                {
                    return AreaPropertyKeys.Undefined;
                }

                if (Enum.TryParse(Property, out AreaPropertyKeys key))
                {
                    return key;
                }

                return AreaPropertyKeys.Undefined;
            }
        }

        public string Value { get; set; }
    }
}
