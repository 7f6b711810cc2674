/*
 * Builds an extended line module view from a line module property container, reading the module's
 * details through the DC link that holds it. Create copies item id, sampling time and the
 * first-on-CU flag from the container and takes the rest from the first line module info found for
 * that DC link. The performance comes from a provider created once per factory, keyed on type,
 * construction and frame size. IsInControlUnitScope climbs from the control unit to its parent and
 * then to that parent's group, collects every line module of every DC link in the group, and
 * checks membership.
 */
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainModel.Commons.ControlElectronics;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.CE.DomainModel;
using Shared.CE.DomainModel.Performances;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Shared.CE.Infrastructure.Factories;

public sealed class ExtendedLineModulePropertyContainerFactory : IExtendedLineModulePropertyContainerFactory
{
    private readonly IReadOnlyProject _project;
    private readonly IDCLinkForCuDataFactory _dcLinkDataFactory;
    private readonly ILineModuleDataFactory _lineModuleDataFactory;
    private readonly LineModulePerformanceProvider _performanceProvider;

    public ExtendedLineModulePropertyContainerFactory(
        IReadOnlyProject project,
        IDCLinkForCuDataFactory dcLinkDataFactory,
        ILineModuleDataFactory lineModuleDataFactory)
    {
        _project = project;
        _dcLinkDataFactory = dcLinkDataFactory;
        _lineModuleDataFactory = lineModuleDataFactory;
        _performanceProvider = new LineModulePerformanceProvider();
    }

    /// <summary>
    /// Returns null only for a null container. Without line module info the result has type
    /// Irrelevant, construction Unknown, no frame size, the StdSupplySystem__400V_3AC_50Hz supply,
    /// one parallel connection and an empty order number.
    /// </summary>
    public ExtendedLineModulePropertyContainer? Create(LineModulePropertyContainer? container)
    {
        if (container is null)
        {
            return null;
        }

        var lineModuleInfo = GetLineModuleInfo(container.ItemId);
        var lineModuleType = lineModuleInfo?.Type ?? Common.DomainModel.Commons.Enums.LineModule.Irrelevant;
        var lineModuleTypeOfConstruction = lineModuleInfo?.TypeOfConstruction ?? Common.DomainModel.Commons.Enums.TypeOfConstruction.Unknown;
        string? frameSize = lineModuleInfo?.FrameSize;

        return new ExtendedLineModulePropertyContainer
        {
            ItemId = container.ItemId,
            Type = lineModuleType,
            IsDriveCliqCompatible = lineModuleInfo?.IsDriveCliqCompatible ?? false,
            SamplingTime = container.SamplingTime,
            TypeOfConstruction = lineModuleTypeOfConstruction,
            IsFirstLineModuleOnCu = container.IsFirstLineModuleOnCu,
            StandardSupplySystem = lineModuleInfo?.StandardSupplySystem ?? Common.DomainModel.Commons.Enums.StandardSupplySystem.StdSupplySystem__400V_3AC_50Hz,
            FrameSize = frameSize,
            Performance = _performanceProvider.GetAvailable(lineModuleType, lineModuleTypeOfConstruction, frameSize),
            IsOutOfControlUnitScope = !IsInControlUnitScope(lineModuleInfo),
            NumberOfParallelConnections = lineModuleInfo?.NumberOfParallelConnections ?? 1,
            OrderNumber = lineModuleInfo?.OrderNumber ?? string.Empty
        };
    }

    /// <summary>
    /// Precondition: the device must sit on a DC link, since the link's Id is read from the lookup
    /// result directly. Only the first line module info entry is used; an empty sequence gives
    /// null.
    /// </summary>
    private LineModuleInfoForCU? GetLineModuleInfo(string lineModuleId)
    {
        var dcLink = _project.GetDCLinkByDevice(lineModuleId);
        var lineModuleInfo = _dcLinkDataFactory.GetLineModuleInfoForCU(dcLink!.Id, _lineModuleDataFactory);

        return lineModuleInfo.FirstOrDefault();
    }

    private bool IsInControlUnitScope(LineModuleInfoForCU? lineModule)
    {
        string? cuId = lineModule?.ControlUnitId;
        var controlUnit = _project.ControlElectronics.GetControlUnit(cuId);
        string? cegId = controlUnit?.ParentId; //Parent of control unit is always CE
        if (string.IsNullOrEmpty(cegId))
        {
            return false;
        }

        // One level above the control unit's parent: that parent's own ParentId names the group
        // whose DC links are searched, and an empty id at either level returns false.
        var controlElectronicsGroup = _project.ControlElectronics.GetControlElectronics(cegId);
        string controlElectronicsGroupId = (controlElectronicsGroup)?.ParentId!;
        if (string.IsNullOrEmpty(controlElectronicsGroupId))
        {
            return false;
        }

        var dcLinks = _project.GetDCLinksInGroup(controlElectronicsGroupId);
        // The line module counts as in scope when any DC link of the group lists a line module
        // with the same id.
        var lineModuleIds = dcLinks
            .SelectMany(dclink => dclink.GetLineModules())
            .Select(lm => lm.Id).ToList();

        return lineModuleIds.Contains(lineModule!.Id);
    }
}
