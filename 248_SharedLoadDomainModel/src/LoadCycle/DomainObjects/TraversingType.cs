/*
 * Two traversing kinds: Rotary at ordinal 0 and Linear at ordinal 1.
 */
namespace Shared.Load.DomainModel.LoadCycle.DomainObjects;

public enum TraversingType
{
    Rotary,
    Linear
}
