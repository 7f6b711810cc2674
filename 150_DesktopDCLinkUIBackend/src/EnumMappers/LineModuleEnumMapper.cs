/*
 * Gives the base mapper a table from line module kinds to resource ids, where Irrelevant is kept
 * as an entry mapped to an empty string.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.DCLink.UI.Backend.EnumMappers;

public class LineModuleEnumMapper : EnumMapperBase<LineModule>
{
    public LineModuleEnumMapper()
        : base(new Dictionary<LineModule, string>
        {
            { LineModule.Irrelevant, string.Empty },
            { LineModule.Active, "ID_LineModule_ALM" },
            { LineModule.Basic, "ID_LineModule_BLM" },
            { LineModule.Smart, "ID_LineModule_SLM" }
        })
    {
    }
}
