/*
 * Assembles the motor module data for a line module combi from the axes assigned to it. It
 * combines expansion slot data from the expansion factory, one CombiSlotData per assigned axis
 * that has a slot entry, and the motor module data of the first multi-axis axis. Axis ids are
 * resolved through the project, and unknown ids are dropped.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.LineModule;
using Shared.Converter.DomainServices.Interfaces.Internal;
using Shared.Converter.DomainServices.Interfaces.LineModule.Combi;
using Shared.Converter.DomainServices.MotorModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.Infrastructure.Factories.MotorModule;

public class MotorModuleDataForLineModuleCombiFactory : IMotorModuleDataForLineModuleCombiFactory
{
    private readonly IReadOnlyProject _project;
    private readonly IMotorDataForLineModuleFactory _motorDataForLineModuleFactory;
    private readonly IExpansionMotorModuleDataFactory _expansionMotorModuleDataFactory;
    private readonly IMotorModuleDataFactory _motorModuleDataFactory;
    public MotorModuleDataForLineModuleCombiFactory(IReadOnlyProject project, IMotorDataForLineModuleFactory motorDataForLineModuleFactory, IExpansionMotorModuleDataFactory expansionMotorModuleDataFactory, IMotorModuleDataFactory motorModuleDataFactory)
    {
        _project = project;
        _motorDataForLineModuleFactory = motorDataForLineModuleFactory;
        _expansionMotorModuleDataFactory = expansionMotorModuleDataFactory;
        _motorModuleDataFactory = motorModuleDataFactory;
    }

    public IMotorModuleDataForLineModuleCombi GetMoMoDataForLineModuleCombi(IEnumerable<string>? assignedAxes, Dictionary<string, CombiSlotType> combiAssignedAxesInformation)
    {
        // With no axes the result is empty, with no slot data and a null motor module. Past this
        // point the slot map is dereferenced, so it must not be null.
        if (assignedAxes == null || !assignedAxes.Any())
        {
            return new MotorModuleDataForLineModuleCombi(ExpansionMotorModuleDataInput.Empty, new List<ICombiSlotData>(), null);
        }
        
        var axisList = assignedAxes.Select(x => _project.GetAxis(x)).Where(x => x != null).ToArray();
        // An empty slot map skips the expansion factory entirely and uses Empty.
        var expansionInfo = combiAssignedAxesInformation.Count > 0 ? _expansionMotorModuleDataFactory.CreateExpansionMotorModuleDataInput(combiAssignedAxesInformation) : ExpansionMotorModuleDataInput.Empty;
        var combiSlotData = axisList.Where(x => combiAssignedAxesInformation.ContainsKey(x.Id)).Select(x =>
        {
            var moMoData = _motorDataForLineModuleFactory.GetMotorDataForLineModuleCombi(x.Id);
            // The selected base type order number is preferred, with a fallback to the original
            // motor module info, the same rule ExpansionMotorModuleDataFactory applies.
            var moMoType = x.GetMotorModule()?.GetSelectedBaseTypeOrderNumber() ?? x.GetOriginalMotorModuleInfo()?.OrderNumber;
            return new CombiSlotData(moMoData, moMoType, combiAssignedAxesInformation.First(y => y.Key == x.Id).Value);
        }).ToList();
        
        // This takes the first resolved axis, in assignedAxes order, whose portfolio drive type is
        // MultiAxis. If there is none, a null id is passed on together with null settings.
        var motorModuleForTempCircuitBreaker = _motorModuleDataFactory.GetMotorModuleData(axisList.FirstOrDefault(x => x.GetPortfolioSelectionData().AxisDriveType == AxisDriveType.MultiAxis)?.Id, null);
        return new MotorModuleDataForLineModuleCombi(expansionInfo, combiSlotData, motorModuleForTempCircuitBreaker);
    }
}
