/*
 * Encoder roles numbered from 1, so default zero matches no member.
 */
namespace Shared.Cable.DomainModel
{
    public enum SignalConnectionEncoderType
    {
        MotorEncoder = 1,
        FirstMachineEncoder = 2,
        SecondMachineEncoder = 3
    }
}
