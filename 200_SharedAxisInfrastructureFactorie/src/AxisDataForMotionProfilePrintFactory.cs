/*
 * Assembles what a motion profile printout needs for one axis: converter data provider, motor
 * portfolio settings, selected frequency-converter series, motor and gearbox configuration
 * context, and whether load distribution is active. Each part comes from a dedicated factory or
 * from the axis itself, keyed by the axis id. Returns null for an unknown axis.
 */
using Shared.Axis.DomainServices;
using Shared.Axis.DomainServices.IAxisDomainServicesImplementation;
using Shared.Axis.DomainServices.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Shared.Axis.Infrastructure.Factories
{
    public class AxisDataForMotionProfilePrintFactory : IAxisDataForMotionProfilePrintFactory
    {
        /// <summary>
        /// Only read, through GetAxis.
        /// </summary>
        private readonly IProject _project;
        private readonly IConverterDataProviderFactory _converterDataProviderFactory;
        private readonly IConfigContextBuilderFactory _configContextBuilderFactory;

        public AxisDataForMotionProfilePrintFactory(IProject project, IConverterDataProviderFactory converterDataProviderFactory, IConfigContextBuilderFactory configContextBuilderFactory)
        {
            _project = project;
            _converterDataProviderFactory = converterDataProviderFactory;
            _configContextBuilderFactory = configContextBuilderFactory;
        }

        public IAxisDataForMotionProfilePrint GetAxisDataForMotionProfilePrint(string axisId)
        {
            IReadOnlyAxis axis = _project?.GetAxis(axisId);
            if (axis is null)
                return null;

            // Created per call for this axis and used once, to get the motor and gearbox config
            // context.
            IConfigContextBuilder configContextBuilder = _configContextBuilderFactory.Create(axis.Id);

            IReadOnlyLoadDistributionSettings loadDistributionSettings = axis.GetLoadDistributionSettings();
            // True for gantry, main/sub, or more than one motor. A plain axis with one motor gives
            // false; the same axis with two motors gives true.
            bool isLoadDistributionActive = loadDistributionSettings.IsGantry() || loadDistributionSettings.IsMainSub()
                                                                               || loadDistributionSettings.GetNumberOfMotors() > 1;

            var axisDataForMotionProfilePrint = new AxisDataForMotionProfilePrint
            {
                ConverterDataProvider = _converterDataProviderFactory.GetConverterDataProvider(axis.Id),
                MotorPortfolioSelectionSettings = axis.GetPortfolioSettings().GetMotorPortfolioSelectionSettings(),
                SelectedFreqConvSeriesId = axis.GetSelectedFreqConvSeriesId(),
                MotorAndGearBoxConfigContext = configContextBuilder.GetMotorAndGearBoxConfigContext(),
                IsLoadDistributionActive = isLoadDistributionActive
            };

            return axisDataForMotionProfilePrint;
        }
    }
}
