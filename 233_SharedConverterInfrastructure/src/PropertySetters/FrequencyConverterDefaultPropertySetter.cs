/*
 * Writes the starting property values onto a new frequency converter object through the converter
 * persistence. SetDefaultProperties first applies the inverter part. That part sets both extra 24
 * V currents to zero amperes, turns the stall current check on, clears the overload flag and
 * stamps the current sizer version. It then sets the pulse frequency to 0 and both dimensioning
 * flags to false.
 */
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.Infrastructure.Interfaces.Persistence;
using Shared.Converter.Infrastructure.Interfaces.Persistence.DataModels;
using Shared.Converter.Infrastructure.Interfaces.ProjectNavigation;
using Shared.Converter.Infrastructure.Interfaces.PropertySetters;
using Siemens.Sizer.UnitHandling.Ids;
using SZDouble = Siemens.Sizer.Significance.SZDouble;

namespace Shared.Converter.Infrastructure.PropertySetters;

public class FrequencyConverterDefaultPropertySetter : IFrequencyConverterDefaultPropertySetter
{
    private readonly IConverterPersistence _converterPersistence;
    private readonly IWriteVersionInfo _writeVersionInfo;

    public FrequencyConverterDefaultPropertySetter(IConverterPersistence converterPersistence, IWriteVersionInfo writeVersionInfo)
    {
        _converterPersistence = converterPersistence;
        _writeVersionInfo = writeVersionInfo;
    }

    public void SetDefaultProperties(SizerFrequencyConverter sizerConverter)
    {
        SetDefaultPropertiesForInverter(sizerConverter);
        _converterPersistence.SetRequiredPulseFrequency(sizerConverter, 0);
        // ConverterDimSpecs(false, false) is converted to its persisted form first, because the
        // persistence layer takes PersistedConverterDimSpecs.
        _converterPersistence.SetDimensioningSpecifications(sizerConverter, new ConverterDimSpecs(false, false).ToPersisted());
    }

    private void SetDefaultPropertiesForInverter(SizerFrequencyConverter sizerConverter)
    {
        // One input value, zero in amperes, serves for both the rated and the peak 24 V current.
        var extraCurrUserUnit = new PersistedConverterNumericInputValue
        {
            DomainValue = new SZDouble(0, 3),
            UserUnitId = UnitId.A.ToPersisted()
        };
        _converterPersistence.SetExtraRatedCurrentFor24V(sizerConverter, extraCurrUserUnit);
        _converterPersistence.SetExtraPeakCurrentFor24V(sizerConverter, extraCurrUserUnit);
        _converterPersistence.SetRequiredCheckAgainstStallCurrent(sizerConverter, true);
        _converterPersistence.SetIsOverloadValuesChecked(sizerConverter, false);
        _writeVersionInfo.SetCurrentSizerVersion(sizerConverter);
    }
}
