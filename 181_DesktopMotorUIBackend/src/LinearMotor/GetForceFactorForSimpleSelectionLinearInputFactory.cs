/*
 * Assembles the service input for computing a linear motor force factor from a velocity factor
 * chosen by the caller. The axis supplies the portfolio selection settings and the linear
 * dimension specs, and the factories supply the converter data and configuration results
 * providers, all keyed by the axis id. A null axis leaves the axis-derived values null but still
 * requests both providers.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Motor.ApplicationServices.Common.ConfigurationResultsProviders;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetForceFactorForSimpleSelectionLinear;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Motor.UI.Backend.LinearMotor
{
    public static class GetForceFactorForSimpleSelectionLinearInputFactory
    {
        /// <summary>
        /// Gibt die Input-Daten zurück.
        /// </summary>
        public static GetForceFactorForSimpleSelectionLinearInput GetInputData(double velocityFactor,
                                                                               LinearMotorProductDataId motorProductDataId,
                                                                               IConverterDataProviderFactory converterDataProviderFactory,
                                                                               IConfigurationResultsProviderFactory configurationResultsProviderFactory,
                                                                               IAxis axis)
        {
            // This explicit null check gives the same result as a null-conditional chain: the
            // settings stay null when there is no axis.
            Shared.Motor.DomainModel.MotorPortfolioSelectionSettings minimalSelectionPortfolioSettings = null;
            if (axis != null)
            {
                minimalSelectionPortfolioSettings = axis.GetPortfolioSettings().GetMotorPortfolioSelectionSettings();
            }

            var linearMotorDimSpecs = axis?.GetMotor()?.GetLinearMotorDimSpecs();
            var converterDataProvider = converterDataProviderFactory.GetConverterDataProvider(axis?.Id);
            // Unlike the default-factors input, the results provider here is created from the axis
            // id alone, with no product id or order numbers.
            var configurationResultsProvider = configurationResultsProviderFactory.CreateForLinearMotor(axis?.Id);

            // The velocity factor is passed through unchanged as the third constructor argument,
            // between the settings and the dimension specs.
            return new GetForceFactorForSimpleSelectionLinearInput(motorProductDataId, minimalSelectionPortfolioSettings, velocityFactor, linearMotorDimSpecs, converterDataProvider, configurationResultsProvider);
        }
    }
}
