/*
 * Turns each axis assigned to a DC link into an ArrangementItemInput of type MotorModule. Each
 * input combines axis data from the project, terminal adapter positions stored on the DC link and
 * the control unit connected to the axis. GetMotorModuleInputs is a lazy iterator, so project
 * lookups happen on enumeration and are repeated if the sequence is enumerated again. The two
 * private helpers supply the display name and the control electronics label.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.DCLink.DomainModel.DcLink24V;
using Shared.DCLink.DomainModel.Enums;
using Shared.DCLink.DomainServices.Arrangement;
using Shared.DCLink.DomainServices.IDcLinkDomainServicesImplementation;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.DCLink.Infrastructure.Factories;

public sealed class MotorModuleInputCollector
{
    private readonly IReadOnlyProject _project;
    private readonly IReadOnlyDCLink _dcLink;

    public MotorModuleInputCollector(IReadOnlyProject project, IReadOnlyDCLink dcLink)
    {
        _project = project;
        _dcLink = dcLink;
    }

    public IEnumerable<ArrangementItemInput> GetMotorModuleInputs()
    {
        // Select is deferred, so each axis is fetched from the project only when the loop reaches
        // it.
        IEnumerable<IReadOnlyAxis> axes = _dcLink.GetAssignedAxes().Select(axisId => _project.GetAxis(axisId));
        IReadOnlyDictionary<string, TerminalAdapterPosition> terminalAdapters = _dcLink.GetTerminalAdapters();

        foreach (IReadOnlyAxis axis in axes)
        {
            string? connectedAxisId = _project.GetConnectedAxisId(axis);
            string? baseTypeOrderNumber = axis.GetMotorModule()?.GetSelectedBaseTypeOrderNumber();
            string name = CreateMotorModuleName(axis.Name, connectedAxisId);
            // A missing combi slot type becomes UNKNOWN.
            CombiSlotType combiSlotType = axis.GetCombiSlotType() ?? CombiSlotType.UNKNOWN;

            // Axes without an entry in the terminal adapter map get a null position.
            bool hasTerminalAdapterPosition = terminalAdapters.TryGetValue(axis.Id, out TerminalAdapterPosition position);

            yield return new ArrangementItemInputBuilder()
                .WithMainType(ArrangementItemType.MotorModule)
                .WithId(axis.Id)
                .WithName(name)
                .WithBaseTypeOrderNumber(baseTypeOrderNumber)
                .WithCombiSlotType(combiSlotType)
                .WithControlElectronics(FindConnectedControlElectronics(axis.Id))
                .WithConnectedId(connectedAxisId)
                .WithTerminalAdapterPosition(hasTerminalAdapterPosition ? position : null)
                .WithTypeOfConstruction(axis.GetMotorModuleTypeOfConstruction())
                .Build();
        }
    }

    /// <summary>
    /// A null or empty connected id returns the main name unchanged; otherwise the names are
    /// joined, so main "Axis1" with a connected axis named "Axis2" gives "Axis1 / Axis2".
    /// </summary>
    private string CreateMotorModuleName(string mainAxisName, string? connectedAxisId)
    {
        if (string.IsNullOrEmpty(connectedAxisId))
        {
            return mainAxisName;
        }

        IReadOnlyAxis connectedAxis = _project.GetAxis(connectedAxisId);

        return $"{mainAxisName} / {connectedAxis.Name}";
    }


    /// <summary>
    /// Searches every control unit of every control electronics group and returns the first whose
    /// logical connections target driveObjectId, formatted "group name / device name". This
    /// string.Equals overload compares ordinally and case-sensitively.
    /// </summary>
    private string FindConnectedControlElectronics(string driveObjectId)
    {
        foreach (IControlElectronicsGroup controlElectronicsGroup in _project.ControlElectronics.GetControlElectronicsGroups())
        {
            foreach (Cyravex.Plugin.IReadOnlyDevice device in controlElectronicsGroup.GetControlUnits())
            {
                bool isConnected = device.GetLogicalConnections().Any(lc => string.Equals(lc.Target.Id, driveObjectId));

                if (isConnected)
                {
                    return $"{controlElectronicsGroup.Name} / {device.GetName()}";
                }
            }
        }

        // An empty string, not null, means no control unit is connected.
        return string.Empty;
    }
}
