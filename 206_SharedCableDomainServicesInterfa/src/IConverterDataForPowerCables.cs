/*
 * Supplies the converter terminal voltage, DC link voltage, series id and relevant current that
 * power cable current checks need.
 */
using Shared.Common.DomainModel;
using Siemens.Sizer.Significance;

namespace Shared.Cable.DomainServices.Interfaces;

public interface IConverterDataForPowerCables: ICloneable<IConverterDataForPowerCables>
{
    double GetTerminalVoltage();
    double GetDcLinkVoltage();
    int? GetSelectedConverterSeriesId();
    SZDouble? GetRelevantConverterCurrent();
}
