/*
 * Hands the base mapper a table for the two motor module types, Single and Double, each paired
 * with its text resource id.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.DCLink.UI.Backend.EnumMappers;

public class MotorModuleEnumMapper : EnumMapperBase<MotorModuleType>
{
    public MotorModuleEnumMapper()
        : base(new Dictionary<MotorModuleType, string>
        {
            { MotorModuleType.Single, "ID_MotorModule_Single" },
            { MotorModuleType.Double, "ID_MotorModule_Double" }
        })
    {
    }
}
