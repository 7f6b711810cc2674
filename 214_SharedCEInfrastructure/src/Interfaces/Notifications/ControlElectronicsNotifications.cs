/*
 * Integer notification ids for control electronics events, starting at 15000. Names such as
 * ControlUnitCreatedOrRemoved also exist in ControlElectronicsGroupNotifications with other
 * values, so the class qualifier matters.
 */
namespace Shared.CE.Infrastructure.Interfaces.Notifications;

public static class ControlElectronicsNotifications
{
    public const int ControlElectronicsGroupCreatedOrRemoved = 15000;
    public const int ControlElectronicsGroupNameChanged = 15001;
    public const int ControlUnitCreatedOrRemoved = 15002;
    public const int ControlUnitAssignmentChanged = 15003;
    public const int ControlUnitProjectRepresentationPathChanged = 15004;
    public const int ControlUnitCombiAssignmentChanged = 15005;
}
