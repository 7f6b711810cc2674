using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Converter.DomainServices.Interfaces.LineModule;

/// <summary>
/// Provides DC-bus related input data required by the line module DC-link capacitance calculation.
/// </summary>
public interface IDclinkDataForLineModule : ICloneable<IDclinkDataForLineModule>
{
    /// <summary>
    /// These ids are presumably the keys used in GetCapacitancesByAxis.
    /// </summary>
    IEnumerable<string> GetAssignedAxisIds();

    PowerRequirementsOnDcLink GetPowerRequirementsOnDcLink();

    IDcLinkDimSpecProviderForLineModule GetDimSpecProvider();
    DeviceCapacitancesOnDcLink GetDeviceCapacitancesOnDcLink();

    /// <summary>
    /// Maps an axis id to its capacitance value.
    /// </summary>
    Dictionary<string, double> GetCapacitancesByAxis();
    TypeOfConstruction[] GetMotorModuleConstructions();
    IEnumerable<string> GetCapacitorModules();
}
