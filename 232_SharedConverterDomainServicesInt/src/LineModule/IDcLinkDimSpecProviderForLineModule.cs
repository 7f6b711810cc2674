/*
 * Supplies the supply system, voltages, ambient conditions, certificates, line module type and
 * cooling method that DC-link calculations for a line module read. The provider can be cloned.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common.Enums;

namespace Shared.Converter.DomainServices.Interfaces.LineModule;

/// <summary>
/// Dimensioning specification provider for DC-link calculations in line module
/// </summary>
public interface IDcLinkDimSpecProviderForLineModule: ICloneable<IDcLinkDimSpecProviderForLineModule>
{
    StandardSupplySystem SupplySystem { get; }
    double? SupplySystemVoltage { get; }
    double? LineVoltage { get; }
    AmbientConditions AmbientConditions { get; }
    ProductCertificates? ProductCertificates { get; }
    /// <summary>
    /// The type is written with global:: because LineModule also names an imported namespace.
    /// </summary>
    global::Shared.Common.DomainModel.Commons.Enums.LineModule LineModuleType { get; }
    double? CalculateMinUnderVoltage();
    CoolingMethod GetCoolingMethod();
}
