/*
 * Says whether an item cannot be assigned, is unassigned, or is assigned.
 */
namespace Desktop.DriveOverview.UI.Backend.DeviceModels
{
    public enum AssignableState
    {
        NotAssignable,

        NotAssigned,

        Assigned
    }
}
