/*
 * Gathers the assignment entries of one control unit by building an axis collector and a
 * line-module collector for it on each Collect call and joining their results. Both collectors get
 * the project and the DC-link factory. Only the axis collector gets the globalization and
 * converter factory, and only the line-module collector gets the line-module factory.
 */
using System.Diagnostics.CodeAnalysis;
using Desktop.CE.UI.Backend.Interfaces;
using Shared.CE.DomainModel.Assignment;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.CE.Infrastructure.Interfaces;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Globalization;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.CE.UI.Backend.ControlUnitControllers.Assignment;

public sealed class AssignmentDataCollector(IReadOnlyProject project, IAxisDataForCuFactory axisDataForCuFactory, IDCLinkForCuDataFactory dcLinkDataFactory, ILineModuleDataFactory lineModuleDataFactory, ISizerGlobalization globalization,
    IConverterForControlUnitFactory converterForControlUnitFactory) : IAssignmentDataCollector
{
    public IEnumerable<ControlUnitAssignmentInfo> Collect(IReadonlyControlUnitAdapter controlUnit)
    {

        AxisDataCollector axisDataCollector = CreateAxisDataCollector(controlUnit);
        LineModuleDataCollector lineModuleDataCollector = CreateLineModuleDataCollector(controlUnit);

        // Axis entries come first, then line-module entries. ToArray hands back a fixed-size copy
        // rather than the working list.
        List<ControlUnitAssignmentInfo> info = [];
        info.AddRange(axisDataCollector.Collect());
        info.AddRange(lineModuleDataCollector.Collect());

        return info.ToArray();
    }

    private AxisDataCollector CreateAxisDataCollector(IReadonlyControlUnitAdapter controlUnit)
    {
        return new AxisDataCollector(project, axisDataForCuFactory,
            dcLinkDataFactory, globalization, controlUnit, converterForControlUnitFactory);
    }

    private LineModuleDataCollector CreateLineModuleDataCollector(IReadonlyControlUnitAdapter controlUnit)
    {
        return new LineModuleDataCollector(project, dcLinkDataFactory,
            lineModuleDataFactory, controlUnit);
    }
}
