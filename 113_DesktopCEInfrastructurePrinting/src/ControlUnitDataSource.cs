/*
 * Control unit data source that adds the device's group name and device name to the general labels
 * the base class builds. Everything else comes from BaseDataSource unchanged.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Cyravex.Plugin;

namespace Desktop.CE.Infrastructure.Printing;

public class ControlUnitDataSource : BaseDataSource, IControlUnitDataSource, IBaseDataSource
{
    public ControlUnitDataSource(
        IFormatHelper formatHelper,
        ISizerStatusCalculationService statusCalculationService,
        ISizerLogging sizerLogging)
        : base(formatHelper, statusCalculationService, sizerLogging)
    {
    }

    /// <summary>
    /// A null base result is returned as is. When the accessor is not an IReadOnlyDevice, both
    /// labels are set to null, replacing anything the base had filled in.
    /// </summary>
    public override GeneralLabelsData GetGeneralLabels( IReadOnlyAccessor accessor)
    {
        GeneralLabelsData generalLabels = base.GetGeneralLabels(accessor);
        if (generalLabels != null)
        {
            generalLabels.GroupName = (accessor as IReadOnlyDevice)?.GetGroup().GetName();
            generalLabels.DeviceNameText = (accessor as IReadOnlyDevice)?.GetName();
        }

        return generalLabels;
    }
}
