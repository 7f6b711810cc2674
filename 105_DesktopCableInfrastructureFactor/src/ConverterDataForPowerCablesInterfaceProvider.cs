/*
 * Picks the converter power-cable data source for an axis. Drive-system axes go to the
 * drive-system factory and all other axes to the standard factory. An id the project does not
 * resolve to an axis gives null.
 */
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Cable.Infrastructure.Factories;

public class ConverterDataForPowerCablesInterfaceProvider : IConverterDataForPowerCablesInterfaceProvider
{
    private readonly IReadOnlyProject _project;

    /// <summary>
    /// Both factories are public getters, so callers can reach either one directly and skip the
    /// axis check.
    /// </summary>
    public IConverterDataForPowerCablesFactory ConverterDataForPowerCablesFactory { get; }

    public IConverterDataForDriveSystemPowerCablesFactory ConverterDataForDriveSystemPowerCablesFactory { get; }

    public ConverterDataForPowerCablesInterfaceProvider(IReadOnlyProject project,
        IConverterDataForPowerCablesFactory converterDataForPowerCablesFactory,
        IConverterDataForDriveSystemPowerCablesFactory converterDataForDriveSystemPowerCablesFactory)
    {
        _project = project;
        ConverterDataForPowerCablesFactory = converterDataForPowerCablesFactory;
        ConverterDataForDriveSystemPowerCablesFactory = converterDataForDriveSystemPowerCablesFactory;
    }

    public IConverterDataForPowerCables GetConverterDataForPowerCables(string axisId)
    {
        IReadOnlyAxis axis = _project.GetAxis(axisId);
        if (axis == null)
        {
            return null;
        }

        // Both branches pass the resolved axis's Id rather than the incoming string. The choice
        // depends only on IsAxis4DriveSystem.
        return !axis.IsAxis4DriveSystem()
            ? ConverterDataForPowerCablesFactory.GetConverterDataForPowerCables(axis?.Id)
            : ConverterDataForDriveSystemPowerCablesFactory.GetConverterDataForPowerCables(axis?.Id);
    }
}
