using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Common.Infrastructure.Globalization.EnumTexts
{
    public static class ControlModeEnumExtension
    {
        #region Methods

        /// <summary>
        /// Returns a text ID, not display text; the caller resolves it through the translation
        /// layer. Any value without its own case, including Undetermined, maps to the generic
        /// "ID_Any".
        /// </summary>
        public static string GetTextId(this ControlMode controlMode)
        {
            switch (controlMode)
            {
                case ControlMode.ServoFC:
                    return "ID_CU_ControlMethod_Servo";
                case ControlMode.VectorControlFC:
                    return "ID_CU_ControlMethod_Vector";
                // FW64 vector control has its own "Sizer_" ID rather than sharing the plain vector
                // ID.
                case ControlMode.VectorControlFW64:
                    return "Sizer_ID_CU_ControlMethod_Vector_FW64";
                case ControlMode.U_F:
                    return "ID_CU_ControlMethod_U_f";
                case ControlMode.Undetermined:
                    return "ID_Any";
                default:
                    return "ID_Any";
            }
        }

        #endregion
    }
}
