/*
 * Declares the axis-level supply, certification, ambient and line module data needed to dimension
 * the DC link. It also declares two calculations: the DC link voltage, and a minimum undervoltage
 * that may be null.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.DCLink.DomainServices.Interfaces;

public interface IAxisDataForDcLinkDimSpec : ICloneable<IAxisDataForDcLinkDimSpec>
{
    StandardSupplySystem SupplySystem { get; }

    double SupplySystemVoltage { get; }

    double PermanentlyDivergentSupplyVoltage { get; }

    ProductCertificates ProductCertificates { get; }

    bool ShortTermFluctuationEnabled { get; }

    AmbientConditions AmbientConditions { get; }

    LineModule LineModuleType { get; }

    double CalculateDcLinkVoltage();

    double? CalculateMinUnderVoltage();
}
