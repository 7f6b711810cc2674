/*
 * Assembles the motor data needed by a control unit for one axis. It combines three inputs:
 * converter-dimensioning motor data, converter presettings and the selected frequency converter
 * series. The first two come from injected factories keyed by the same axis id. The series id
 * comes from the axis itself.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices;
using Shared.Motor.DomainServices.IMotorDomainServicesImplementation;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Factories.Interfaces;

namespace Desktop.Motor.Infrastructure.Factories
{
    public class MotorDataProviderForCuFactory : IMotorDataForControlUnitFactory
    {
        private readonly IReadOnlyProject _project;
        private readonly IMotorData4ConverterDimensioningFactory _motorDataFactory;
        private readonly IConverterDataProviderFactory _converterDataFactory;

        public MotorDataProviderForCuFactory(
            IReadOnlyProject project,
            IMotorData4ConverterDimensioningFactory motorDataFactory,
            IConverterDataProviderFactory converterDataFactory
            )
        {
            _project = project;
            _motorDataFactory = motorDataFactory;
            _converterDataFactory = converterDataFactory;
        }

        public Shared.CE.DomainServices.Interfaces.IMotorDataForControlUnit Create(string axisId)
        {
            IReadOnlyAxis? axis = _project.GetAxis(axisId);
            // An unknown axis id gives null, and neither injected factory is called.
            if (axis is null) return null;

            int? freqConvSeriesId = axis.GetSelectedFreqConvSeriesId();
            // The value -1 is treated the same as no series selected and becomes null. For
            // example, -1 becomes null, while 3 stays 3.
            if (freqConvSeriesId == -1) freqConvSeriesId = null;

            IMotorData4ConverterDimensioning motorData = _motorDataFactory.GetMotorData4ConverterDimensioning(axisId);
            IConverterDataProvider motorPreSettings = _converterDataFactory.GetConverterDataProvider(axisId);
            // The converter data provider is passed on as the presettings argument.
            return new MotorDataProviderForCu(motorData, motorPreSettings, freqConvSeriesId);
        }
    }
}
