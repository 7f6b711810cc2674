// The rest of UpdateAssignmentOnComponentChange: when added converters decide the DC link's assignment properties.
using System.Collections.Generic;
using System.Linq;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;

namespace Desktop.DCLink.PlugIn.Types.GraphChangeHandlers;

public sealed partial class UpdateAssignmentOnComponentChange
{
    /// <summary>
    /// The DC link takes its assignment properties from its axes. They are updated from the added converters only when
    /// those converters drive every axis that the DC link holds (e.g. the one axis of a coupled single-axis DC link); a
    /// converter changed among other axes of the DC link leaves them as they are.
    /// </summary>
    private bool ShouldUpdateAssignmentProperties(IDCLink dcLink, IEnumerable<string> addedConverters)
    {
        var axesOfAddedConverters = addedConverters.Select(converterId => _project.GetAxisByDevice(converterId)?.Id)
            .Where(id => !string.IsNullOrEmpty(id))
            .ToHashSet();
        return axesOfAddedConverters.Count > 0 && dcLink.GetAssignedAxes().All(axesOfAddedConverters.Contains);
    }
}
