/*
 * Motor types as flags; the first seven bits match MotorSolutionDb, but 128 here is
 * BrushlessDCMotor, where it is Linear there, so numeric casts between the two differ above 64.
 */
using System;
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;
[Flags]
public enum MotorTypeDb
{
    [DbString("Servo")] Servo = 1,
    [DbString("MainsMotorAtConverter")] MainsMotorAtConverter = 2,
    [DbString("ConverterDutyMotor")] ConverterDutyMotor = 4,
    [DbString("SpindleCompact")] SpindleCompact = 8,
    [DbString("SpindleBuiltIn")] SpindleBuiltIn = 16,
    [DbString("TorqueComplete")] TorqueComplete = 32,
    [DbString("TorqueBuiltin")] TorqueBuiltIn = 64,
    [DbString("BrushlessDCMotor")] BrushlessDCMotor = 128
}
