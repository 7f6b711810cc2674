/*
 * Extends feeder device data for fuses with the fuse holder's order number and order count, and a
 * settable fuse current with unit and operating class.
 */
using Cyravex.Plugin;
using Cyravex.Shared.Units;

namespace Siemens.Dalrilin.CPD.Common.LoadFeederConfig;

public interface IFeederFuseDeviceProperties : ICpdFeederDeviceProperties, INavigable
{
    string FuseHolderOrderNumber { get; }

    int FuseHolderArticleOrderCount { get; }

    ValueWithUnit FuseCurrent { get; set; }

    string FuseOperatingClass { get; set; }
}
