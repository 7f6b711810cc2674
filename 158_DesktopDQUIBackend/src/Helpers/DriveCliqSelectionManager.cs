/*
 * Holds the DRIVE-CLiQ adapter currently selected in the project and raises
 * SelectedDQAdapterChanged when a different device id is selected.
 */
using Desktop.DQ.UI.Backend.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.DQ.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.DQ.UI.Backend.Helpers;

public sealed class DriveCliqSelectionManager : IDriveCliqSelectionManager
{
    private readonly IProject _project;

    public IDriveCliqAdapter? SelectedDQAdapter { get; private set; }
    public event EventHandler? SelectedDQAdapterChanged;

    public DriveCliqSelectionManager(IProject project)
    {
        _project = project;
    }

    public void SelectDQAdapter(string deviceId)
    {
        // Reselecting the current id does nothing. With no selection, the comparison is against
        // null, so a null deviceId is ignored too.
        if (deviceId == SelectedDQAdapter?.Id)
        {
            return;
        }

        SelectedDQAdapter = _project.GetDriveCliqAdapter(deviceId);
        SelectedDQAdapterChanged?.Invoke(this, EventArgs.Empty);
    }
}
