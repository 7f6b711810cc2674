/*
 * Read side of converter persistence: each getter returns one value for a SizerConverter, or for a
 * SizerArticleContainer in the DQ participant getters. Every return type is nullable, including
 * int, double and bool, so a value can read back as absent. Most getters match a setter in
 * IConverterPersistence.
 */
using Shared.Converter.Infrastructure.Interfaces.Persistence.DataModels;
using Shared.Converter.Infrastructure.Interfaces.ProjectNavigation;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.Converter.Infrastructure.Interfaces.Persistence
{
    public interface IReadOnlyConverterPersistence
    {
        string? GetProductFamilyBasetype(SizerConverter sizerConverter);

        string? GetOrderNumberBasetype(SizerConverter sizerConverter);

        int? GetSeriesIdBasetype(SizerConverter sizerConverter);

        int? GetRequiredPulseFrequency(SizerConverter sizerConverter);

        PersistedConverterDimSpecs? GetDimensioningSpecifications(SizerConverter sizerConverter);

        bool? GetBrakingResistorCustomSolution(SizerConverter sizerConverter);

        string? GetDataIdBasetype(SizerConverter sizerConverter);

        double? GetMaxDCLinkVoltage(SizerConverter sizerConverter);

        /// <summary>
        /// Like their setters, the two DQ participant getters take a SizerArticleContainer rather
        /// than a SizerConverter.
        /// </summary>
        string? GetDqParticipantType(SizerArticleContainer sizerConverter);

        string? GetDqParticipantId(SizerArticleContainer sizerConverter);

        PersistedConverterNumericInputValue? GetExtraRatedCurrentFor24V(SizerConverter sizerConverter);

        PersistedConverterNumericInputValue? GetExtraPeakCurrentFor24V(SizerConverter sizerConverter);

        string? GetName(SizerConverter sizerConverter);

        /// <summary>
        /// The bool? result gives three states: true, false, or no value.
        /// </summary>
        bool? IsOverloadValuesChecked(SizerConverter sizerConverter);

        SZDouble? GetRequiredRMSCurrent(SizerConverter sizerConverter);

        SZDouble? GetRequiredMeanPower(SizerConverter sizerConverter);

        SZDouble? GetRequiredMaxCurrent(SizerConverter sizerConverter);

        SZDouble? GetRequiredMaxPower(SizerConverter sizerConverter);
    }
}
