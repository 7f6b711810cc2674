/*
 * Sorts encoder types by whether a real motor encoder is present and whether it qualifies for
 * single- or dual-encoder safety. The dual-encoder set contains the whole single-encoder set.
 */
namespace Shared.Common.DomainModel.Commons.Enums;

public static class SelectedMotorEncoderExtension
{
    /// <summary>
    /// Rejects only Unknown, None and PreparedForMounting; any other value counts as a real
    /// encoder.
    /// </summary>
    public static bool IsRealMotorEncoder(this EncoderType selection)
    {
        return selection switch
        {
            EncoderType.Unknown => false,
            EncoderType.None => false,
            EncoderType.PreparedForMounting => false,
            _ => true
        };
    }

    public static bool CanBeUsedForSingleEncoderSafety(this EncoderType selection)
    {
        return selection switch
        {
            EncoderType.DriveCLiQ => true,
            EncoderType.SinCos_1Vpp => true,
            EncoderType.SinCos_1Vpp_Without_CD => true,
            EncoderType.SSI_with_SinCos_1Vpp => true,
            EncoderType.EnDat_UnspecifiedFromConfig => true,
            EncoderType.EnDat21 => true,
            EncoderType.EnDat22_01 => true,
            EncoderType.EnDat22_02 => true,
            EncoderType.EnDat22_21 => true,
            EncoderType.EnDat22_22 => true,
            _ => false
        };
    }

    /// <summary>
    /// Starts from the single-encoder answer and checks the extra list only when that answer is
    /// false. For example, DriveCLiQ qualifies through the first check and HTL through the second.
    /// </summary>
    public static bool CanBeUsedForDualEncoderSafety(this EncoderType selection)
    {
        var result = CanBeUsedForSingleEncoderSafety(selection);

        if (!result) result = selection switch
        {
            EncoderType.HTL => true,
            EncoderType.TTL => true,
            EncoderType.SSI => true,
            EncoderType.SSI_with_HTL_TTL => true,
            _ => false
        };

        return result;
    }
}
