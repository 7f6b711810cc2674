/*
 * Motor solutions as ten single-bit flags from 1 to 512, so a set forms one OR-ed value; for
 * example, Servo and Linear give 129. TorqueBuiltIn is tagged TorqueBuiltin, with a lower-case i.
 */
using System;
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;
[Flags]
public enum MotorSolutionDb
{
    [DbString("Servo")] Servo = 1,
    [DbString("MainsMotorAtConverter")] MainsMotorAtConverter = 2,
    [DbString("ConverterDutyMotor")] ConverterDutyMotor = 4,
    [DbString("SpindleCompact")] SpindleCompact = 8,
    [DbString("SpindleBuiltIn")] SpindleBuiltIn = 16,
    [DbString("TorqueComplete")] TorqueComplete = 32,
    [DbString("TorqueBuiltin")] TorqueBuiltIn = 64,
    [DbString("Linear")] Linear = 128,
    [DbString("Alien")] Alien = 256,
    [DbString("BrushlessDCMotor")] BrushlessDcMotor = 512
}
