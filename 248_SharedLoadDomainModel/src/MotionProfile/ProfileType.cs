/*
 * Four profile kinds: asymmetric trapeze, symmetric trapeze, triangle and stepwise.
 */
namespace Shared.Load.DomainModel.MotionProfile
{
    public enum ProfileType
    {
        AsymmetricTrapeze,
        SymmetricTrapeze,
        Triangle,
        Stepwise,
    }
}
