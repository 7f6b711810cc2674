using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Common.Infrastructure.Globalization
{
    /// <summary>
    /// Maps control modes to resource keys. VectorControlFW64 uses its own "Sizer_" prefixed key,
    /// separate from the plain vector control key.
    /// </summary>
    public class ControlModeEnumMapper : EnumMapperBase<ControlMode>
    {
        public ControlModeEnumMapper()
            : base(
                new Dictionary<ControlMode, string>
                {
                    { ControlMode.ServoControl, "ID_CU_ControlMethod_Servo" },
                    { ControlMode.VectorControl, "ID_CU_ControlMethod_Vector" },
                    { ControlMode.VectorControlFW64, "Sizer_ID_CU_ControlMethod_Vector_FW64" },
                    { ControlMode.V_f_Control, "ID_CU_ControlMethod_U_f" },
                })
        { }
    }
}
