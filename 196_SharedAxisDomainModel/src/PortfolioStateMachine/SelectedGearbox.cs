/*
 * Gearbox choices with explicit values 0 to 3; the default value is Without.
 */
namespace Shared.Axis.DomainModel.PortfolioStateMachine
{
    public enum SelectedGearbox
    {
        Without             = 0,
        StandardDirect      = 1,
        StandardAdapter     = 2,
        Planetary           = 3,
    }
}
