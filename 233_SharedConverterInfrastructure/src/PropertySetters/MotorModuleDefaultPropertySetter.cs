/*
 * Writes the starting property values onto a new motor module object: it stamps the current sizer
 * version, clears the overload flag, and sets the pulse frequency to 0 and both dimensioning flags
 * to false. Unlike the frequency converter defaults, it sets no extra 24 V currents and no stall
 * current check.
 */
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.Infrastructure.Interfaces.Persistence;
using Shared.Converter.Infrastructure.Interfaces.Persistence.DataModels;
using Shared.Converter.Infrastructure.Interfaces.ProjectNavigation;
using Shared.Converter.Infrastructure.Interfaces.PropertySetters;

namespace Shared.Converter.Infrastructure.PropertySetters;

public class MotorModuleDefaultPropertySetter : IMotorModuleDefaultPropertySetter
{
    private readonly IConverterPersistence _converterPersistence;
    private readonly IWriteVersionInfo _writeVersionInfo;

    public MotorModuleDefaultPropertySetter(IConverterPersistence converterPersistence, IWriteVersionInfo writeVersionInfo)
    {
        _converterPersistence = converterPersistence;
        _writeVersionInfo = writeVersionInfo;
    }

    public void SetDefaultProperties(SizerMotorModule sizerConverter)
    {
        // The version is stamped first here, whereas the frequency converter setter stamps it
        // after its other inverter defaults.
        _writeVersionInfo.SetCurrentSizerVersion(sizerConverter);
        _converterPersistence.SetIsOverloadValuesChecked(sizerConverter, false);
        _converterPersistence.SetRequiredPulseFrequency(sizerConverter, 0);
        _converterPersistence.SetDimensioningSpecifications(sizerConverter, new ConverterDimSpecs(false, false).ToPersisted());
    }
}
