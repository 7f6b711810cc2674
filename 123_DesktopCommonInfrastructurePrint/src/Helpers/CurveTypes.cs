/*
 * Fixed string keys naming five chart curves: motion profile, two load transmission stages, geared
 * motor output and motor output.
 */
namespace Desktop.Common.Infrastructure.PrintingModule.Helpers
{
    public static class CurveTypes
    {
        public const string MotionProfileCurve = "MotionProfile";
        public const string LoadTransmission1Curve = "LoadTransmission1";
        public const string LoadTransmission2Curve = "LoadTransmission2";
        public const string MotorGearOutputCurve = "GearedMotorOutput";
        public const string MotorOutputCurve = "MotorOutput";
    }
}
