/*
 * Pairs an order number with its 24 V consumption, held as an SZDouble, in a record that can be
 * copied through ICloneable.
 */
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common.Enums;

namespace Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModule24VConsumption
{
    public sealed record GetMotorModule24VConsumptionResult(
        string OrderNumber,
        SZDouble Consumption
        ) : ICloneable<GetMotorModule24VConsumptionResult>
    {
        /// <summary>
        /// Callable only through the interface; with { } yields a new record holding the same order
        /// number and consumption.
        /// </summary>
        GetMotorModule24VConsumptionResult ICloneable<GetMotorModule24VConsumptionResult>.Clone()
            => this with { };
    }
}
