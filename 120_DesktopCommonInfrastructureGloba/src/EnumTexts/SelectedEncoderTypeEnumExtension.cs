/*
 * Maps an EncoderType value to the text id for its label. Most ids are ID_MotorEncoder followed by
 * the member name. The versioned EnDat members use an ID_Encoder prefix instead. Unknown has its
 * own undefined id. Values with no case return a diagnostic string holding the value.
 */
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Common.Infrastructure.Globalization.EnumTexts
{
    public static class SelectedEncoderTypeEnumExtension
    {
        public static string GetTextId(this EncoderType selectedEncoderType)
        {
            switch (selectedEncoderType)
            {
                // Unknown maps to an explicit undefined id, which is separate from the diagnostic
                // text that default builds for values without a case.
                case EncoderType.Unknown:
                    return "ID_EncoderTypeUndefined";
                case EncoderType.DriveCLiQ:
                    return "ID_MotorEncoderDriveCLiQ";
                case EncoderType.Resolver:
                    return "ID_MotorEncoderResolver";
                case EncoderType.HTL:
                    return "ID_MotorEncoderHTL";
                case EncoderType.TTL:
                    return "ID_MotorEncoderTTL";
                case EncoderType.SinCos_1Vpp:
                    return "ID_MotorEncoderSinCos_1Vpp";
                case EncoderType.SinCos_1Vpp_Without_CD:
                    return "ID_MotorEncoderSinCos_1Vpp_Without_CD";
                // The member that is unspecified from configuration maps to the plain EnDat id,
                // without a version suffix.
                case EncoderType.EnDat_UnspecifiedFromConfig:
                    return "ID_MotorEncoderEnDat";
                case EncoderType.SSI:
                    return "ID_MotorEncoderSSI";
                case EncoderType.SSI_with_HTL_TTL:
                    return "ID_MotorEncoderSSI_with_HTL_TTL";
                case EncoderType.SSI_with_SinCos_1Vpp:
                    return "ID_MotorEncoderSSI_with_SinCos_1Vpp";
                // The EnDat 2.1 and 2.2 variants use the ID_Encoder prefix, not ID_MotorEncoder.
                case EncoderType.EnDat21:
                    return "ID_EncoderEnDat21";
                case EncoderType.EnDat22_01:
                    return "ID_EncoderEnDat22_01";
                case EncoderType.EnDat22_02:
                    return "ID_EncoderEnDat22_02";
                case EncoderType.EnDat22_21:
                    return "ID_EncoderEnDat22_21";
                case EncoderType.EnDat22_22:
                    return "ID_EncoderEnDat22_22";
                case EncoderType.PreparedForMounting:
                    return "ID_MotorEncoderPreparedForMounting";
                // ToString gives the member name, or the number for an unnamed value, so a raw
                // value of 99 yields "<unknown selectedEncoderType: 99".
                default:
                    return "<unknown selectedEncoderType: " + selectedEncoderType.ToString();
            }
        }
    }
}
