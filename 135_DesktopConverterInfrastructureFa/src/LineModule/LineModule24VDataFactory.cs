/*
 * Turns the active interface modules and voltage sensing modules that the 24V adapter reports for
 * a line module into DC link records that carry only an id and an order number. Both public
 * methods follow the same order: they check the id, look up the construction type through the
 * project, and only then query the adapter. For line modules of chassis construction they yield
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Converter.Infrastructure.Factories.LineModule;

public sealed class LineModule24VDataFactory : ILineModule24VForDcLinkDataFactory
{
    private readonly IReadOnlyProject _project;
    private readonly ILineModule24VAdapter _lineModule24VAdapter;

    public LineModule24VDataFactory(IReadOnlyProject project, ILineModule24VAdapter lineModule24VAdapter)
    {
        _project = project;
        _lineModule24VAdapter = lineModule24VAdapter;
    }

    public IEnumerable<LineModule24VAimForDcLink> GetActiveInterfaceModulesForDcLink(string lineModuleId)
    {
        ArgumentException.ThrowIfNullOrEmpty(lineModuleId, nameof(lineModuleId));
        if (IsChassis(lineModuleId))
        {
            yield break; // no 24V-IM allowed for chassis line modules
        }

        // These are iterator methods, so the id check and the chassis lookup run only when the
        // caller starts enumerating, not when the method is called. ToArray reads the whole
        // adapter result before the first item is yielded.
        var aimsFrom24V = _lineModule24VAdapter.GetActiveInterfaceModules(lineModuleId).ToArray();
        foreach (var aim in aimsFrom24V)
        {
            yield return new LineModule24VAimForDcLink(aim.Id, aim.OrderNumber);
        }
    }
    
    public IEnumerable<LineModule24VVsmForDcLink> GetVoltageSensingModulesForDcLink(string lineModuleId)
    {
        ArgumentException.ThrowIfNullOrEmpty(lineModuleId, nameof(lineModuleId));
        if (IsChassis(lineModuleId))
        {
            yield break; // no VSM allowed for chassis line modules
        }
        
        var vsmsFrom24V = _lineModule24VAdapter.GetVoltageSensingModules(lineModuleId).ToArray();
        foreach (var vsm in vsmsFrom24V)
        {
            yield return new LineModule24VVsmForDcLink(vsm.Id, vsm.OrderNumber);
        }
    }
    
    /// <summary>
    /// A line module that cannot be found counts as not chassis, so the adapter is still queried
    /// for it. This happens when no DC link holds the device or when that link has no line module
    /// with this id.
    /// </summary>
    private bool IsChassis(string lineModuleId)
    {
        var lineModule = _project.GetDCLinkByDevice(lineModuleId)?.GetLineModuleById(lineModuleId);
        return lineModule != null && lineModule.GetTypeOfConstruction().IsChassis();
    }
}
