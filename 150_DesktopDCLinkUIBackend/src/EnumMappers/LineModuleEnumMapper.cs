using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.DCLink.UI.Backend.EnumMappers;

public class LineModuleEnumMapper : EnumMapperBase<LineModule>
{
    /// <summary>
    /// NotAvailable maps to an empty key, so no text is looked up for it.
    /// </summary>
    public LineModuleEnumMapper()
        : base(new Dictionary<LineModule, string>
        {
            { LineModule.NotAvailable, string.Empty },
            { LineModule.ALM, "ID_LineModule_ALM" },
            { LineModule.BLM, "ID_LineModule_BLM" },
            { LineModule.SLM, "ID_LineModule_SLM" }
        })
    {
    }
}
