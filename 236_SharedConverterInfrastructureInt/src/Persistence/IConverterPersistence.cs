/*
 * Write side of converter persistence: each method stores or removes one value tied to the given
 * SizerConverter, or to a SizerArticleContainer for the DQ participant values. Many values come as
 * Set and Delete pairs. Others, such as the name, the 24V extra currents and the max DC link
 * voltage, have only a setter here. IReadOnlyConverterPersistence reads these values back through
 * nullable return types.
 */
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Converter.Infrastructure.Interfaces.Persistence.DataModels;
using Shared.Converter.Infrastructure.Interfaces.ProjectNavigation;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling;

namespace Shared.Converter.Infrastructure.Interfaces.Persistence
{
    public interface IConverterPersistence
    {
        /// <summary>
        /// A Set and Delete pair like this one lets a caller store a value or remove it, and
        /// GetProductFamilyBasetype reads it back as string?.
        /// </summary>
        void SetProductFamilyBasetype(SizerConverter sizerConverter, string productFamilyBasetype);

        void DeleteProductFamilyBasetype(SizerConverter sizerConverter);

        void SetOrderNumberBasetype(SizerConverter sizerConverter, string orderNumber);

        void DeleteOrderNumberBasetype(SizerConverter sizerConverter);

        void SetSeriesIdBasetype(SizerConverter sizerConverter, int seriesId);

        void DeleteSeriesIdBasetype(SizerConverter sizerConverter);

        void SetRequiredPulseFrequency(SizerConverter sizerConverter, int pulseFrequency);

        void DeleteRequiredPulseFrequency(SizerConverter sizerConverter);

        /// <summary>
        /// The dimensioning specifications are stored as one PersistedConverterDimSpecs object, and
        /// GetDimensioningSpecifications returns that whole object as a nullable value.
        /// </summary>
        void SetDimensioningSpecifications(SizerConverter sizerConverter, PersistedConverterDimSpecs dimensioningSpecs);

        void DeleteDimensioningSpecifications(SizerConverter sizerConverter);

        void SetBrakingResistorCustomSolution(SizerConverter sizerConverter, bool isCustom);

        void DeleteBrakingResistorCustomSolution(SizerConverter sizerConverter);

        /// <summary>
        /// Unlike the other members, the two DQ participant setters take a SizerArticleContainer,
        /// and neither has a Delete counterpart in this interface.
        /// </summary>
        void SetDqParticipantType(SizerArticleContainer sizerConverter, string dqParticipantTypeName);

        void SetDqParticipantId(SizerArticleContainer sizerConverter, string dqParticipantId);

        void DeleteDataIdBasetype(SizerConverter sizerConverter);

        void SetExtraRatedCurrentFor24V(SizerConverter sizerConverter, PersistedConverterNumericInputValue inputValue);

        void SetExtraPeakCurrentFor24V(SizerConverter sizerConverter, PersistedConverterNumericInputValue inputValue);

        void SetName(SizerConverter sizerConverter, string deviceName);

        /// <summary>
        /// This setter pairs with DeleteDataIdBasetype, declared further up, and GetDataIdBasetype
        /// reads the value back.
        /// </summary>
        void SetDataIdBasetype(SizerConverter sizerConverter, string dataIdBaseType);

        void SetMaxDCLinkVoltage(SizerConverter sizerConverter, double maxDcLinkVoltage);

        /// <summary>
        /// SetOverloadValuesChecked and SetIsOverloadValuesChecked have the same signature, and the
        /// read side has only IsOverloadValuesChecked.
        /// </summary>
        void SetOverloadValuesChecked(SizerConverter sizerConverter, bool isOverloadValuesChecked);

        void SetRequiredMaxCurrent(SizerConverter sizerConverter, SZDouble requiredMaxCurrent);

        void DeleteRequiredMaxCurrent(SizerConverter sizerConverter);

        void SetRequiredMaxPower(SizerConverter sizerConverter, SZDouble requiredMaxPower);

        void DeleteRequiredMaxPower(SizerConverter sizerConverter);

        void SetRequiredRMSCurrent(SizerConverter sizerConverter, SZDouble requiredRMSCurrent);

        void DeleteRequiredRMSCurrent(SizerConverter sizerConverter);

        void SetRequiredMeanPower(SizerConverter sizerConverter, SZDouble requiredMeanPower);

        void DeleteRequiredMeanPower(SizerConverter sizerConverter);

        void SetRequiredCheckAgainstStallCurrent(SizerConverter sizerConverter, bool isRequiredCheckAgainstStallCurrent);

        void SetIsOverloadValuesChecked(SizerConverter sizerConverter, bool isOverloadValuesChecked);
    }
}
