/*
 * Tells the cable overview toolbar whether any axis of the project is filtered out of the
 * overview.
 */
using Desktop.Common.UI.Backend.Controller;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Cable.UI.Backend;

public class CableOverviewToolbarController : IController
{
    private readonly IProject _project;

    public CableOverviewToolbarController(IProject project)
    {
        _project = project;
    }

    /// <summary>
    /// Re-evaluated on every read. A null project or one with no axes gives false.
    /// </summary>
    public bool IsFilterActive => _project is not null && _project.GetAxes().Any(d => d.GetAxisIsFilteredInOverview());


    public void Initialize() { }
    public void Deinitialize() { }
}
