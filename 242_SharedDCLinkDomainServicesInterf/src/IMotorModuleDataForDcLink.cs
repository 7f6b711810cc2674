/*
 * Extends the converter data with motor module type, series type and whether the module is
 * internal on a combi.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common.Enums;

namespace Shared.DCLink.DomainServices.Interfaces;

public interface IMotorModuleDataForDcLink: IConverterDataForDclink , ICloneable<IConverterDataForDclink>
{
    MotorModuleType GetMotorModuleType();
    SeriesType GetSeriesType();
    bool IsInternalOnCombi();
}
