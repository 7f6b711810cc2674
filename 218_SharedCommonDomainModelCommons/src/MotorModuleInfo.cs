/*
 * Groups a required article number, an optional series id and an order numbers object, each set
 * once at creation.
 */
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Common.DomainModel.Commons
{
    public class MotorModuleInfo
    {
        public required string OrderNumber { get; init; }

        public required int? SeriesId { get; init; }

        public required IOrderNumbers OrderNumbers { get; init; }
    }
}
