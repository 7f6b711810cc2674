/*
 * Maps a ControlMode value to the text id string that names it, so a caller can look up the
 * localized label for that mode.
 */
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Common.Infrastructure.Globalization.EnumTexts
{
    public static class ControlModeEnumExtension
    {
        #region Methods

        public static string GetTextId(this ControlMode controlMode)
        {
            switch (controlMode)
            {
                case ControlMode.Servo:
                    return "ID_CU_ControlMethod_Servo";
                case ControlMode.Vector:
                    return "ID_CU_ControlMethod_Vector";
                case ControlMode.Vector_FW64:
                    // Only the Vector_FW64 id carries the Sizer_ prefix, so its resource key must
                    // match this exact string.
                    return "Sizer_ID_CU_ControlMethod_Vector_FW64";
                case ControlMode.V_f:
                    return "ID_CU_ControlMethod_U_f";
                // Any value outside the four named modes falls back to the generic ID_Any id, so
                // the result is a non-empty id for every input.
                default:
                    return "ID_Any";
            }
        }

        #endregion
    }
}
