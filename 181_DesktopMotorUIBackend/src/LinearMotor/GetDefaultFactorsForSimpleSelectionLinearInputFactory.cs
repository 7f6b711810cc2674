/*
 * Gathers everything the default-factors service needs for one linear motor. The axis supplies the
 * portfolio selection settings and the motor's linear dimension specs, the converter data provider
 * comes from the axis id, and a configuration results provider is created for the given product
 * and order numbers. When the axis is null, the axis-derived values become null, but both
 * providers are still requested with a null axis id.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Motor.ApplicationServices.Common.ConfigurationResultsProviders;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetDefaultFactorsForSimpleSelectionLinear;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Motor.UI.Backend.LinearMotor
{
    /// <summary>
    /// Fabrik für GetDefaultFactorsForSimpleSelectionLinearInput.
    /// </summary>
    internal static class GetDefaultFactorsForSimpleSelectionLinearInputFactory
    {
        /// <summary>
        /// Gibt die Input-Daten zurück.
        /// </summary>
        public static GetDefaultFactorsForSimpleSelectionLinearInput GetInputData(LinearMotorProductDataId linearMotorProductDataId, IOrderNumbers orderNumbersFromConfiguration, IConverterDataProviderFactory converterDataProviderFactory, IConfigurationResultsProviderFactory configurationResultsProviderFactory, IReadOnlyAxis axis)
        {
            // The null-conditional skips the whole chain when the axis is null. A null return from
            // GetPortfolioSettings would still throw.
            var minimalSelectionPortfolioSettings = axis?.GetPortfolioSettings().GetMotorPortfolioSelectionSettings();
            // GetMotor is also null-guarded, so an axis without a motor yields null dimension
            // specs instead of an exception.
            var linearMotorDimSpecs = axis?.GetMotor()?.GetLinearMotorDimSpecs();
            var converterDataProvider = converterDataProviderFactory.GetConverterDataProvider(axis?.Id);

            // This variant binds the results provider to the current configuration through the
            // product data id and the order numbers. That differs from the force-factor input
            // factory, which passes only the axis id.
            var configurationResultsProvider = configurationResultsProviderFactory.CreateForLinearMotor4CurrentConfig(axis?.Id, linearMotorProductDataId, orderNumbersFromConfiguration);

            return new GetDefaultFactorsForSimpleSelectionLinearInput(linearMotorProductDataId, minimalSelectionPortfolioSettings, linearMotorDimSpecs, converterDataProvider, configurationResultsProvider);
        }
    }
}
