/*
 * Applies default property sets to a SizerAxis: marks it single or multi from an AxisDriveType,
 * fills common, multi, coupled-single or constellation defaults, and copies every portfolio
 * setting between two axes.
 */
using Shared.Axis.Infrastructure.Interfaces.Navigators;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Axis.Infrastructure.Interfaces.Portfolio;

public interface IAxisDefaultPropertySetter
{
    void SetAxisIsSingleOrMulti(SizerAxis axis, AxisDriveType axisDriveType);
    void SetCommonDefaultPropertiesForGroup(SizerAxis axis);
    void SetMultiDefaults(SizerAxis axis);
    void SetCoupledSingleDefaults(SizerAxis axis);
    void SetConstellationAxisDefaults(SizerAxis axis);
    void CopyAllPortfolio(SizerAxis source, SizerAxis target);
}
