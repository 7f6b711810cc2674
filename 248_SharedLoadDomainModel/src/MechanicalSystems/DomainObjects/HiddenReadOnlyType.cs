/*
 * Four states with explicit values 0 to 3, with False and True as ordinary members.
 */
namespace Shared.Load.DomainModel.MechanicalSystems.DomainObjects
{
    public enum HiddenReadOnlyType
    {
        False =0,
        True =1,
        Depends = 2,
        ReadOnlyNecessary = 3
    }
}
