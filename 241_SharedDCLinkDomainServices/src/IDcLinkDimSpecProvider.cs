/*
 * Exposes the supply system, voltages, fluctuation flag, certificates, ambient conditions and line
 * module type used for DC link dimensioning. It also offers nullable voltage calculations and
 * lookups for cooling method, frame size and logical group, and can be cloned.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common.Enums;

namespace Shared.DCLink.DomainServices;

public interface IDcLinkDimSpecProvider : ICloneable<IDcLinkDimSpecProvider>
{
    StandardSupplySystem SupplySystem { get; }
    double? SupplySystemVoltage { get; }
    double? LineVoltage { get; }
    bool? ShortTermFluctuationEnabled { get; }
    ProductCertificates? ProductCertificates { get; }
    AmbientConditions AmbientConditions { get; }
    LineModule LineModuleType { get; }

    double? CalculateDcLinkVoltage();
    double? CalculateMinUnderVoltage();

    CoolingMethod GetCoolingMethod();
    string GetFrameSize();
    int GetLogicalGroup();
}
