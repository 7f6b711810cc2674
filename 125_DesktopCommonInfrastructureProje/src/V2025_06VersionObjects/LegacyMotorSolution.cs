namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_06VersionObjects;

// [Xml structure] - DEPRECATED: MotorSegmentType was mapped to MotorDesignType, which now handles motor design modifications
public enum LegacyMotorSolution
{
    /// <summary>
    /// Explicit 0 on the first member only; the rest count up, so ExtraLowVoltageBrushless is 9.
    /// </summary>
    MainsMotorAtConverter = 0,
    Servo,
    ConverterDutyMotor,
    SpindleCompact,
    SpindleBuiltIn,
    TorqueComplete,
    TorqueBuiltin,
    Linear,
    Alien,
    ExtraLowVoltageBrushless
}
