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
        // Null or any unlisted signal type gives EncoderType.None; Dq gives EncoderType.DEFAULT
        // rather than None.
        return signalType switch
        {
            SignalType.Dq => EncoderType.DEFAULT,
            SignalType.Resolver => EncoderType.Resolver,
            SignalType.Htl => EncoderType.Incremental_HTL,
            SignalType.Ttl => EncoderType.Incremental_TTL,
            SignalType.SinCos => EncoderType.Sin_Cos,
            SignalType.SinCos_NoCD => EncoderType.Sin_Cos_1Vpp,
            SignalType.Endat2_1 => EncoderType.EnDat_21,
            SignalType.Endat2_2_01 => EncoderType.EnDat_22_control_unit_takes_first_signal_stage,
            SignalType.Endat2_2_02 => EncoderType.EnDat_22_control_unit_takes_second_signal_stage,
            SignalType.Endat2_2_21 => EncoderType.EnDat_22_control_unit_takes_first_and_second_signal_stage_with_sin_cos_tracks_on_same_channel,
            SignalType.Endat2_2_22 => EncoderType.EnDat_22_control_unit_takes_first_and_second_signal_stage_with_sin_cos_tracks_on_different_channels,
            SignalType.Ssi => EncoderType.SSI,
            SignalType.Ssi_HtlTtl => EncoderType.SSI_with_incremental_HTL,
            SignalType.Ssi_SinCos => EncoderType.SSI_with_incremental_SINCOS,
            _ => EncoderType.None
        };
    }
}
