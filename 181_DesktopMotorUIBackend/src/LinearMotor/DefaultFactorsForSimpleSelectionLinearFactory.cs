/*
 * Turns a linear motor product and an axis into the default load factors used by simple selection.
 * GetDefaultFactorsForSimpleSelectionLinearInputFactory builds the service input from the axis and
 * the two injected provider factories. The injected service is then called synchronously, and its
 * four raw doubles are wrapped as SZDouble values in a LoadFactorsForSimpleSelection.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetDefaultFactorsForSimpleSelectionLinear;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Significance;

namespace Desktop.Motor.UI.Backend.LinearMotor
{
    public class DefaultFactorsForSimpleSelectionLinearFactory
    {
        /// <summary>
        /// Service
        /// </summary>
        public IServiceBase<GetDefaultFactorsForSimpleSelectionLinearInput, GetDefaultFactorsForSimpleSelectionLinearResult> GetDefaultFactorsForSimpleSelectionLinear { get; }

        /// <summary>
        /// Das IConverterDataProviderFactory-Objekt.
        /// </summary>
        public IConverterDataProviderFactory ConverterDataProviderFactory { get; }

        /// <summary>
        /// Das IConfigurationResultsProviderFactory-Objekt.
        /// </summary>
        private IConfigurationResultsProviderFactory ConfigurationResultsProviderFactory { get; }
        /// <summary>
        /// Only stores the three dependencies. Nothing is checked here, so a null dependency shows
        /// up only when GetLoadFactorsForSimpleSelection first uses it.
        /// </summary>
        public DefaultFactorsForSimpleSelectionLinearFactory(IServiceBase<GetDefaultFactorsForSimpleSelectionLinearInput, GetDefaultFactorsForSimpleSelectionLinearResult> getDefaultFactorsForSimpleSelectionLinear,
                                                             IConverterDataProviderFactory converterDataProviderFactory,
                                                             IConfigurationResultsProviderFactory configurationResultsProviderFactory)
        {
            this.GetDefaultFactorsForSimpleSelectionLinear = getDefaultFactorsForSimpleSelectionLinear;
            this.ConverterDataProviderFactory = converterDataProviderFactory;
            this.ConfigurationResultsProviderFactory=configurationResultsProviderFactory;
        }

        /// <summary>
        /// Factorsloadvalues
        /// </summary>
        public LoadFactorsForSimpleSelection GetLoadFactorsForSimpleSelection(LinearMotorProductDataId linearMotorProductDataId, IOrderNumbers orderNumberFromConfiguration, IReadOnlyAxis axis)
        {
            // The axis may be null, because the input factory treats every axis-derived value with
            // null-conditional access. The order numbers are passed through so that the
            // configuration results provider reflects the current configuration.
            var input = GetDefaultFactorsForSimpleSelectionLinearInputFactory.GetInputData(linearMotorProductDataId, orderNumberFromConfiguration, ConverterDataProviderFactory, ConfigurationResultsProviderFactory, axis);
            // This is a blocking call, so the caller waits until the service has computed the
            // factors.
            GetDefaultFactorsForSimpleSelectionLinearResult output = this.GetDefaultFactorsForSimpleSelectionLinear.RequestSync(input);

            
            // The argument order must match the LoadFactorsForSimpleSelection constructor: base
            // load velocity, base load force, overload velocity, then overload force. Swapping any
            // two would silently mix up velocity and force factors.
            return new LoadFactorsForSimpleSelection(new SZDouble(output.BaseLoadVelocityFactor), new SZDouble(output.BaseLoadForceFactor), new SZDouble(output.OverloadVelocityFactor), new SZDouble(output.OverloadForceFactor));
        }
    }
}
