/*
 * Gives the motor currents and technology used in power cable checks. The terminal voltage, DC
 * link voltage and series id parameters match the values IConverterDataForPowerCables returns.
 */
using Shared.Common.DomainModel.Commons.Enums; 
using Shared.Common.DomainModel;
using Siemens.Sizer.Significance;

namespace Shared.Cable.DomainServices.Interfaces;

public interface IMotorDataForPowerCables: ICloneable<IMotorDataForPowerCables>
{
    SZDouble? GetRelevantMotorCurrent(double terminalVoltage, int? converterSeriesId);
    double? GetRMSLoadCurrent(double terminalVoltage, double dcLinkVoltage, int? converterSeriesId);
    MotorTechnology GetMotorTechnology();
}
