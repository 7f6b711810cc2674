/*
 * Integer notification ids for control electronics group events, numbered consecutively from
 * 90000. Keep new ids distinct from these and from the 15000 range, which reuses several of the
 * same event names.
 */
namespace Shared.CE.Infrastructure.Interfaces.Notifications;

public static class ControlElectronicsGroupNotifications
{
    public const int CpuAssignmentChanged = 90000;
    public const int ControlUnitCreatedOrRemoved = 90001;
    public const int ControlUnitPropertyChanged = 90002;
    public const int ValidationResultChanged = 90003;
    public const int ControlUnitProjectRepresentationPathChanged = 90004;
    public const int ControlUnitAssignmentChanged = 90005;
    public const int NameChanged = 90006;
    public const int DriveCliqConnectableEndpointsChanged = 90007;
}
