/*
 * Holds the order number and control unit generation of a motor module 24 V consumption request in
 * a record that can be copied through ICloneable.
 */
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common.Enums;

namespace Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModule24VConsumption
{
    public sealed record GetMotorModule24VConsumptionInput(
        string OrderNumber,
        ControlUnitGeneration ControlUnitGeneration
        ) : ICloneable<GetMotorModule24VConsumptionInput>
    {
        /// <summary>
        /// Explicit, so it is callable only through the interface; with { } builds a new record
        /// carrying the same two values.
        /// </summary>
        GetMotorModule24VConsumptionInput ICloneable<GetMotorModule24VConsumptionInput>.Clone()
            => this with { };
    }
}
