using Shared.Common.Infrastructure.Globalization;
using Shared.DQ.DomainModel.Enums;

namespace Desktop.DQ.UI.Backend.EnumMappers;

public class ProductEnumMapper : EnumMapperBase<DriveCliqAccessoryType>
{
    /// <summary>
    /// Keys without an entry have no text id in this mapper.
    /// </summary>
    public ProductEnumMapper() : base(new Dictionary<DriveCliqAccessoryType, string>(5)
    {
        { DriveCliqAccessoryType.CabinetBushingM12, "ID_DriveCliqConnector_CabinetBushingM12" },
        { DriveCliqAccessoryType.CabinetBushingRJ45, "ID_DriveCliqConnector_CabinetBushingRJ45" },
        { DriveCliqAccessoryType.DqCouplingRJ45, "ID_DriveCliqConnector_DqCouplingRJ45" },
        { DriveCliqAccessoryType.HighFrequencyClamp, "ID_DriveCliqConnector_HighFrequencyClamp" },
        { DriveCliqAccessoryType.MountingFlangeM17, "ID_DriveCliqConnector_MountingFlangeM17" }
    })
    {
    }
}
