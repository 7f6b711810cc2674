/*
 * Builds an IUpdatedMotorBaseTypeProvider for one axis. It collects the inputs of the injected
 * get-updated-selected-motor-base-type service from the axis, its motor and its portfolio
 * settings, then hands both the service and that input to the provider, so no calculation happens
 * in this factory.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Converter.DomainServices.Interfaces;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Motor.ApplicationServices.SS_GetUpdatedSelectedMotorBaseType;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.Infrastructure.Factories
{
    public class UpdatedMotorBaseTypeProviderFactory : IUpdatedMotorBaseTypeProviderFactory
    {
        private readonly IReadOnlyProject _project;
        /// <summary>
        /// The service whose input is assembled in Create; it is handed to each provider created
        /// here.
        /// </summary>
        private readonly IServiceBase<GetUpdatedSelectedMotorBaseTypeInput, GetUpdatedSelectedMotorBaseTypeResult> _getUpdatedSelectedMotorBaseType;
        private readonly IAxisDataForMotorFactory _axisDataForMotorFactory;

        public UpdatedMotorBaseTypeProviderFactory(IReadOnlyProject project,
            IServiceBase<GetUpdatedSelectedMotorBaseTypeInput, GetUpdatedSelectedMotorBaseTypeResult>
                getUpdatedSelectedMotorBaseType, IAxisDataForMotorFactory axisDataForMotorFactory)
        {
            _project = project;
            _getUpdatedSelectedMotorBaseType = getUpdatedSelectedMotorBaseType;
            _axisDataForMotorFactory = axisDataForMotorFactory;
        }

        public IUpdatedMotorBaseTypeProvider Create(string axisId, int fcSeriesId,
            IConverterDataProvider converterDataProvider)
        {
            // An axis id the project cannot resolve gives null instead of a provider.
            IReadOnlyAxis axis = _project.GetAxis(axisId);

            if (axis == null)
            {
                return null;
            }

            IReadOnlyMotor motor = axis.GetMotor();
            // The input combines the currently selected base type id, the caller's converter
            // series id and converter provider, and the dimensioning specifications for the axis's
            // selected control mode. It adds the motor portfolio selection settings, the standard
            // supply system and the axis data fetched by axis id.
            var input = new GetUpdatedSelectedMotorBaseTypeInput(motor.GetSelectedBaseTypeDataId(),
                fcSeriesId,
                motor.GetMotorDimensioningSpecifications(axis.GetSelectedControlMode()),
                axis.GetPortfolioSettings().GetMotorPortfolioSelectionSettings(),
                axis.GetPortfolioSettings().GetStandardSupplySystem(),
                converterDataProvider,
                _axisDataForMotorFactory.GetAxisDataForMotor(axis.Id));

            return new UpdatedMotorBaseTypeProvider(_getUpdatedSelectedMotorBaseType, input);
        }
    }
}
