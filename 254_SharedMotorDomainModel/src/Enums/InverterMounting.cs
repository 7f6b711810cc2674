namespace Shared.Motor.DomainModel.Enums;

[TsDataDictionaryType(nameof(ITranslationData.Enum.Motor_AdviceZero_InverterMounting_Title))]
public enum InverterMounting
{
    /// <summary>
    /// Unknown is 0, so it is what an unset mounting reads as.
    /// </summary>
    Unknown,
    MotorMounted,
    WallMounted,

    // inverter mounted in the control cabinet (not integrated), as 255 reads it
    ControlCabinet,

    // The name 180's motor gives an inverter mounted on the motor.
    Internal = MotorMounted,

    // An inverter in an extended enclosure (125's migration from 2024_12 maps it to that FC mounting); explicit, as the alias above resets the count.
    HybridInverter = 4
}
