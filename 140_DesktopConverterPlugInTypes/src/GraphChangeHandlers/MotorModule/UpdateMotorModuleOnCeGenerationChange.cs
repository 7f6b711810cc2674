/*
 * When a control unit generation changes, the handler renames the motor module device on each
 * affected axis. For each axis id in the change, it gets the axis's motor module from the project
 * and finds the matching device in the change's graph. It then renames that device in a
 * transaction. The new name is built from the factory's data for the axis: the double-module flag,
 * the short series name, and the rated and maximum currents. The injected project and factory are
 * the only state it keeps.
 */
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.PlugIn.Types.GraphChangeHandlers.MotorModule;

/// <summary>
/// Handles motor module name update on a control unit generation change
/// </summary>
public class UpdateMotorModuleOnCeGenerationChange : IGraphChangeHandler<ControlUnitGenerationChanged>
{
    #region Members

    private readonly IProject _project;
    private readonly IMotorModuleDataFactory _motorModuleDataFactory;

    #endregion

    #region Constructor

    /// <summary>
    /// Creates a new <see cref="UpdateMotorModuleOnCeGenerationChange"/> instance
    /// </summary>
    /// <param name="motorModuleDataFactory">to create IMotorModuleData</param>
    /// <param name="project">to access model elements</param>
    public UpdateMotorModuleOnCeGenerationChange(IProject project, IMotorModuleDataFactory motorModuleDataFactory)
    {
        _project = project;
        _motorModuleDataFactory = motorModuleDataFactory;
    }

    #endregion Constructor

    #region IGraphChangeHandler<ControlUnitGenerationChanged>

    /// <inheritdoc />
    public void Handle(ControlUnitGenerationChanged graphChange)
    {
        // A null change is ignored, so nothing is renamed.
        if (graphChange == null)
        {
            return;
        }

        graphChange.axisIds.ForEach(axisId =>
        {
            // The factory is asked for data before the null checks below, so it is also called for
            // axes that end up skipped.
            var motorModuleData = _motorModuleDataFactory.GetMotorModuleData(axisId);

            IMotorModule? motorModule = _project.GetAxis(axisId)?.GetMotorModule();
            // An axis with no motor module, or a module with no Id, is skipped. The return leaves
            // only this lambda, so the remaining axes are still processed.
            if (motorModule == null || motorModule.Id == null)
            {
                return; 
            }

            var behindMotorDevice = graphChange.Graph.GetDevice(motorModule?.Id);

            motorModule?.UpdateDeviceNameInTransaction(behindMotorDevice,
                motorModuleData.IsDoubleMotorModule(),
                motorModuleData.GetSeriesNameShort(),
                motorModuleData.GetRatedCurrent(),
                motorModuleData.GetMaxCurrent());
        });
    }

    #endregion IGraphChangeHandler<ControlUnitGenerationChanged>
}
