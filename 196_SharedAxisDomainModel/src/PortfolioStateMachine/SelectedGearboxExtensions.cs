/*
 * Tells whether a chosen gearbox option is enabled by reading the matching flag from an
 * EnabledTiles instance.
 */
namespace Shared.Axis.DomainModel.PortfolioStateMachine
{
    public static class SelectedGearboxExtensions
    {
        public static bool IsSelectedGearboxEnabled(this SelectedGearbox gearbox, EnabledTiles enabledTiles)
        {
            // Any value not listed here, such as an undefined integer cast to the enum, falls to
            // the default arm and counts as disabled.
            return gearbox switch
            {
                SelectedGearbox.Without => enabledTiles.GearboxNo,
                SelectedGearbox.StandardDirect => enabledTiles.GearboxStandardDirect,
                SelectedGearbox.StandardAdapter => enabledTiles.GearboxStandardAdapter,
                SelectedGearbox.Planetary => enabledTiles.GearboxPlanetary,
                _ => false
            };
        }
    }
}
