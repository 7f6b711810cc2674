/*
 * Motor-side connector wiring as star or delta; Unknown is zero, the default.
 */
namespace Shared.Cable.DomainModel
{
    public enum CableConnectorMotorSideStarDelta
    {
        Unknown,

        Star,

        Delta
    }
}
