using Shared.Common.Infrastructure.Globalization;
using Shared.DQ.DomainModel.Enums;

namespace Desktop.DQ.UI.Backend.EnumMappers;

public class ProductEnumMapper : EnumMapperBase<DriveCliqAccessoryType>
{
    /// <summary>
    /// Keys without an entry have no text id in this mapper (this tree has one cabinet-bushing kind: the
    /// RJ45 text).
    /// </summary>
    public ProductEnumMapper() : base(new Dictionary<DriveCliqAccessoryType, string>(5)
    {
        { DriveCliqAccessoryType.CabinetBushing, "ID_DriveCliqConnector_CabinetBushingRJ45" },
        { DriveCliqAccessoryType.Coupler, "ID_DriveCliqConnector_DqCouplingRJ45" },
        { DriveCliqAccessoryType.HighFrequencyClamp, "ID_DriveCliqConnector_HighFrequencyClamp" },
        { DriveCliqAccessoryType.MountingFlange, "ID_DriveCliqConnector_MountingFlangeM17" }
    })
    {
    }
}
