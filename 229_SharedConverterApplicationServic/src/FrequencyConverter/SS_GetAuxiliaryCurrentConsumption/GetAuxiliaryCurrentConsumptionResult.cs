using Siemens.Sizer.Significance;
using Shared.Common.DomainModel;
using Shared.Converter.DomainModel.FrequencyConverter;

namespace Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetAuxiliaryCurrentConsumption
{
    /// <summary>
    /// The auxiliary current needs of the consumer (with its sub consumptions and secondary consumers) and the total
    /// rated and peak currents (consumer needs plus the extra currents of the input). As a record it compares by value.
    /// </summary>
    public sealed record GetAuxiliaryCurrentConsumptionResult(
        AuxiliaryCurrentConsumerNeeds ConsumerNeeds,
        SZDouble? TotalRatedCurrentNeeds,
        SZDouble? TotalPeakCurrentNeeds
        ) : ICloneable<GetAuxiliaryCurrentConsumptionResult>
    {
        GetAuxiliaryCurrentConsumptionResult ICloneable<GetAuxiliaryCurrentConsumptionResult>.Clone()
            => this with { ConsumerNeeds = ConsumerNeeds?.Clone() };
    }
}
