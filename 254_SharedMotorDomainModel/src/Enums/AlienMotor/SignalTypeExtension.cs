using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Motor.DomainModel.Enums.AlienMotor;

/// <summary>
///  Encapsulates the signal type
/// </summary>
public static class SignalTypeExtension
{
    /// <summary>
    /// Converts the motor <see cref="SignalType">signal type value</see> to the encoder type enum value if exists, otherwise returns <see cref="EncoderType.None"/>.
    /// </summary>
    /// <param name="signalType">The <see cref="SignalType"/> value to convert in <see cref="EncoderType"/>.</param>
    public static EncoderType ToEncoderType(this SignalType? signalType)
    {
        // Null or any unlisted signal type gives EncoderType.None; Dq gives EncoderType.DriveCLiQ
        // rather than None.
        return signalType switch
        {
            SignalType.Dq => EncoderType.DriveCLiQ,
            SignalType.Resolver => EncoderType.Resolver,
            SignalType.Htl => EncoderType.HTL,
            SignalType.Ttl => EncoderType.TTL,
            SignalType.SinCos => EncoderType.SinCos_1Vpp,
            SignalType.SinCos_NoCD => EncoderType.SinCos_1Vpp_Without_CD,
            SignalType.Endat2_1 => EncoderType.EnDat21,
            SignalType.Endat2_2_01 => EncoderType.EnDat22_01,
            SignalType.Endat2_2_02 => EncoderType.EnDat22_02,
            SignalType.Endat2_2_21 => EncoderType.EnDat22_21,
            SignalType.Endat2_2_22 => EncoderType.EnDat22_22,
            SignalType.Ssi => EncoderType.SSI,
            SignalType.Ssi_HtlTtl => EncoderType.SSI_with_HTL_TTL,
            SignalType.Ssi_SinCos => EncoderType.SSI_with_SinCos_1Vpp,
            _ => EncoderType.None
        };
    }
}
