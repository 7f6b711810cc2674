/*
 * Where a navigation can go: the load configurator, a load feeder group or an infeed group.
 */
namespace Siemens.Dalrilin.CPD.Common
{
    public enum NavigationTarget
    {
        None,
        ElectricalLoadConfigurator,
        LoadFeederGroup,
        InfeedGroup
    }
}
