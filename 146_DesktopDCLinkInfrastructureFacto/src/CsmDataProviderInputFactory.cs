/*
 * Builds the input for the CSM data provider from a DC link and one of its control supply modules.
 * The input holds the CSM's base type order number plus an installation altitude derived from the
 * DC link's axes.
 */
using System;
using System.Linq;
using Shared.Axis.Infrastructure.Factories;
using Shared.DCLink.DomainServices;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.DCLink.Infrastructure.Factories;

public sealed class CsmDataProviderInputFactory : ICsmDataProviderInputFactory
{
    private readonly IReadOnlyProject _project;
    private readonly IAxisDataForDcLinkFactory _axisDataForDcLinkFactory;

    public CsmDataProviderInputFactory(IReadOnlyProject project, IAxisDataForDcLinkFactory axisDataForDcLinkFactory)
    {
        _project = project;
        _axisDataForDcLinkFactory = axisDataForDcLinkFactory;
    }

    public CsmDataProviderInput Create(string dcLinkId, string csmId)
    {
        var dcLink = _project.GetDCLinkById(dcLinkId) ?? throw new InvalidOperationException("Could not find dcLink");
        // A missing control supply module group is treated like a missing CSM.
        var csm = dcLink.GetControlSupplyModuleGroup()?.GetControlSupplyModuleById(csmId) ?? throw new InvalidOperationException("Could not find control supply module");
        // Only the first assigned axis is used, and with no assigned axes, null is passed to the
        // altitude lookup.
        var assignedAxis = dcLink.GetAssignedAxes().FirstOrDefault();
        var installationAltitude = _axisDataForDcLinkFactory.GetInstallationAltitudeForCsm(assignedAxis);

        return new CsmDataProviderInput
        {
            InstallationAltitude = installationAltitude,
            OrderNumber = csm.GetBaseTypeOrderNumber()
        };
    }
}
