/*
 * Supplies EnumMapperBase<ControlMode> with a fixed table from four control modes to text
 * identifiers. Identifiers need not echo enum names: V_f maps to a key ending in U_f, and only
 * Vector_FW64 uses the Sizer-prefixed form.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Common.Infrastructure.Globalization
{
    public class ControlModeEnumMapper : EnumMapperBase<ControlMode>
    {
        public ControlModeEnumMapper()
            : base(
                new Dictionary<ControlMode, string>
                {
                    { ControlMode.Servo, "ID_CU_ControlMethod_Servo" },
                    { ControlMode.Vector, "ID_CU_ControlMethod_Vector" },
                    { ControlMode.Vector_FW64, "Sizer_ID_CU_ControlMethod_Vector_FW64" },
                    { ControlMode.V_f, "ID_CU_ControlMethod_U_f" },
                })
        { }
    }
}
