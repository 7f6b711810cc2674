/*
 * Two string keys, Name1 and Name2, each equal to its identifier.
 */
namespace Shared.Load.DomainModel.MechanicalSystems.Constants;

public static class TransmissionElementConstants
{
    public const string Name1 = "Name1";
    public const string Name2 = "Name2";
}
