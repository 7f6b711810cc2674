/*
 * Daisy-chain flag with UNKNOWN as zero, so an unset value reads UNKNOWN.
 */
namespace Shared.Motor.DomainModel.Enums;

//prettier-ignore
public enum DaisyChain
{
    UNKNOWN = 0,
    No = 1,
    Yes = 2
}
