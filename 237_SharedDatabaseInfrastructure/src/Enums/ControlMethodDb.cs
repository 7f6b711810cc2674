/*
 * Control method flags written as binary literals, one bit each from 1 to 64, with DbString codes;
 * the FW6.4 variants take their own bits, so V/f | VC is 5.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;

[Flags]
public enum ControlMethodDb
{
    [DbString("V/f")]
    FrequencyControlled = 0b0000_0001,
    [DbString("SLVC")]
    SpeedControlledSensorless = 0b0000_0010,
    [DbString("VC")]
    SpeedControlledWithEncoderVector = 0b0000_0100,
    [DbString("SC")]
    SpeedControlledWithEncoderServo = 0b0000_1000,
    [DbString("Block")]
    BlockControlled = 0b0001_0000,
    [DbString("SLVC_FW6.4")]
    SpeedControlledSensorless_FW64 = 0b0010_0000,
    [DbString("VC_FW6.4")]
    SpeedControlledWithEncoderVector_FW64 = 0b0100_0000
}
