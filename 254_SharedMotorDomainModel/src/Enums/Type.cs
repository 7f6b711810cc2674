using System;

namespace Shared.Motor.DomainModel.Enums;

/// <summary>
/// The requested inverter drive type(s)
/// </summary>
[Flags]
[TsDataDictionaryType(nameof(ITranslationData.Enum.DomainModel_Enums_Type))]
public enum Type
{
    /// <summary>
    /// Each member is one bit, so types combine. For example, Servo | ConverterDutyMotor = 5.
    /// </summary>
    None = 0,

    Servo = 1,

    MainsMotorAtConverter = 2,

    ConverterDutyMotor = 4,

    SpindleCompact = 8,

    SpindleBuiltIn = 16,

    TorqueComplete = 32,

    TorqueBuiltIn = 64,

    BrushlessDCMotor = 128,
    IntegratedDrive = 256,
    Alternative = 512,
    MPowerline = 1024,
    PerformanceSuperconductingMotor = 2048,
    AdditiveManufacturingSize = 4096,

    // motor types the dimensioning specification checks of 255 test
    FormWound = 8192,
    SynchronFormWound = 16384,
    SynchronReluctance = 32768,
    // linear motor type that 183's adapter-geared detail rows test
    Linear = 65536
}
