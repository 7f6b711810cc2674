/*
 * Power cable variant choices, numbered from 0 in declaration order, so NONE takes value 6.
 */
namespace Shared.Motor.DomainModel.Enums.AlienMotor
{
    public enum PowerCableVariant
    {
        UseOrderNumber,
        OCC,
        WithBrake,
        WithoutBrake,
        LinearSeparate,
        LinearCombi,

        // no variant selected (255 ConnectionHelper / AlienRotaryBaseResultsCalculator)
        NONE
    }
}
