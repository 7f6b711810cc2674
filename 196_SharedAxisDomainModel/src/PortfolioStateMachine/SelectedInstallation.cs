/*
 * Installation choices with explicit values 0 to 5; the default value is SingleCabinet.
 */
namespace Shared.Axis.DomainModel.PortfolioStateMachine
{
    public enum SelectedInstallation
    {
        SingleCabinet = 0,
        SingleDistributedMotorMounted = 1,
        SingleDistributedWallMountedSystem = 2,
        SingleDistributedWallMountedModular = 3,
        Multi = 4,
        CoupledSingleAxis = 5,
    }
}
