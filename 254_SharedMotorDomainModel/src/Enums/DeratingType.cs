/*
 * Derating kind with UNKNOWN as zero, so an unset value reads UNKNOWN.
 */
namespace Shared.Motor.DomainModel.Enums;

public enum DeratingType
{
    UNKNOWN = 0,
    Shrinking = 1,
    Clipping = 2
}
