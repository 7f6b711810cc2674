/*
 * Builds the controller configuration input used for axis assignment on one control unit. Both
 * Create overloads resolve the control unit, read its selected article id and collect one control
 * mode per axis. They then pass the article id, the control modes and the database adapter to
 * ConfigInput4AxisAssignment. They differ only in how the list of control modes is assembled.
 */
using Shared.CE.DomainModel;
using Shared.CE.DomainServices.UpdateArticles;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.CE.Infrastructure.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Shared.CE.Infrastructure.Factories;

public sealed class ControlUnitConfigInput4AxisAssignmentFactory : IControlUnitConfigInput4AxisAssignmentFactory
{
    private readonly IReadOnlyProject _project;
    private readonly IDBAdapterForControlElectronics _dbAdapter;
    private readonly IExtendedAxisPropertyContainerFactory _extendedAxisPropertyContainerFactory;

    public ControlUnitConfigInput4AxisAssignmentFactory(IReadOnlyProject project,
        IDBAdapterForControlElectronics dbAdapter, IExtendedAxisPropertyContainerFactory extendedAxisPropertyContainerFactory)
    {
        _project = project;
        _dbAdapter = dbAdapter;
        _extendedAxisPropertyContainerFactory = extendedAxisPropertyContainerFactory;
    }

    /// <summary>
    /// Modes for axisIdsToInclude come first, taken from each project axis's selected mode,
    /// followed by the modes of the unit's remaining axes from the extended container factory.
    /// Unknown axis ids and containers the factory returns as null contribute null entries, and
    /// duplicate ids add duplicate entries.
    /// </summary>
    public IConfigInputFromController Create(string controlUnitId, params string[] axisIdsToInclude )
    {
        var controlUnitAdapter = _project.ControlElectronics.GetControlUnit(controlUnitId);
        if (controlUnitAdapter is null)
        {
            throw new InvalidOperationException($"Could not find control unit with id '{controlUnitId}'");
        }

        var controlUnitArticleId = controlUnitAdapter.GetSelectedControlUnitId();
        var controlModesForOtherAxes = controlUnitAdapter.GetAxisPropertyContainers()
            .Where(x => !axisIdsToInclude.Contains(x.ItemId))
            .Select(x => _extendedAxisPropertyContainerFactory.Create(x)?.ControlMode);
        var controlModesForAxes = axisIdsToInclude.Select(x => _project.GetAxis(x)?.GetSelectedControlMode())
            .Concat(controlModesForOtherAxes).ToArray();

        return new ConfigInput4AxisAssignment(_dbAdapter, controlUnitArticleId, controlModesForAxes);
    }
    
    /// <summary>
    /// Lists every axis of the unit except axisIdToExclude and appends controlModeToInclude last;
    /// for axes A, B and C, excluding B with mode M gives A, C, M.
    /// </summary>
    public IConfigInputFromController Create(string controlUnitId, string axisIdToExclude, ControlMode controlModeToInclude )
    {
        var controlUnitAdapter = _project.ControlElectronics.GetControlUnit(controlUnitId);
        if (controlUnitAdapter is null)
        {
            throw new InvalidOperationException($"Could not find control unit with id '{controlUnitId}'");
        }

        var controlUnitArticleId = controlUnitAdapter.GetSelectedControlUnitId();
        var controlModesForAxes = controlUnitAdapter.GetAxisPropertyContainers().Where(x =>  x.ItemId != axisIdToExclude)
            .Select(_extendedAxisPropertyContainerFactory.Create).Select(x => x?.ControlMode).Append(controlModeToInclude).ToArray();

        return new ConfigInput4AxisAssignment(_dbAdapter, controlUnitArticleId, controlModesForAxes);
    }
}
