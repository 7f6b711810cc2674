/*
 * Describes a load feeder device: display and ordering data, size, type and manufacturer, plus its
 * underlying device and article; only OrderCount can be set.
 */
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;

namespace Siemens.Dalrilin.CPD.Common.LoadFeederConfig;

public interface ICpdFeederDeviceProperties : INavigable
{
    string DisplayName { get; }
    string OrderNumber { get; }

    string DeviceSize { get; }

    FeederDeviceType FeederDeviceType { get; }

    string Manufacturer { get; }

    int OrderCount { get; set; }

    IReadOnlyDevice Device { get; }
    IReadOnlyArticle Article { get; }
}
