/*
 * Exposes the project's axis groups and lets callers read and replace the axis IDs flagged as
 * filtered in the drive overview, delegating to the project adapter. Initialize and Deinitialize
 * do nothing.
 */
using System.Collections.Generic;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Common.UI.Backend.Controller;

public class AxisGroupFilterController : IController
{
    private readonly IProject _adapter;

    public AxisGroupFilterController(IProject adapter)
    {
        _adapter = adapter;
    }

    public void Initialize()
    {
    }

    public void Deinitialize()
    {
    }

    public IEnumerable<GroupInfo> GetAxisGroupsInformations()
    {
        // With no adapter, both queries return a new empty list and the setter returns without
        // effect.
        if (_adapter == null)
        {
            return new List<GroupInfo>();
        }

        return _adapter.GetGroups();
    }

    public List<string> GetFilteredAxisIDs()
    {
        if (_adapter == null)
        {
            return new List<string>();
        }

        var axisIds = new List<string>();
        // Collects, in adapter order, the IDs of axes whose overview filter flag is set.
        foreach (var axis in _adapter.GetAxes())
        {
            if (axis.GetAxisIsFilteredInOverview())
            {
                axisIds.Add(axis.Id);
            }
        }

        return axisIds;
    }

    public void SetFilteredAxisIDs(List<string> filteredIDs)
    {
        if (_adapter == null)
        {
            return;
        }

        _adapter.SetDriveOverviewFilter(filteredIDs);
    }
}
