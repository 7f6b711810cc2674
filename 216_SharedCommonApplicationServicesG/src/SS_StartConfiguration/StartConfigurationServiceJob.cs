/*
 * Starts a configuration from the order numbers, context and culture built by the input's builder.
 * Execute throws on a null input and returns an empty result if the builder or the built config
 * input is missing. Before calling the configurator, it may replace the order numbers with ones
 * built from the base type order number alone.
 */
using System;
using System.Threading;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;

namespace Shared.Common.ApplicationServices.General.SS_StartConfiguration
{
    public class StartConfigurationServiceJob : ServiceJobExBase<StartConfigurationInput, StartConfigurationResult>
    {
        private readonly IConfigurator _configurator;

        public StartConfigurationServiceJob(IServiceInfrastructure serviceInfrastructure, IConfigurator configurator)
            : base(serviceInfrastructure)
        {
            _configurator = configurator;
        }

        public override StartConfigurationResult Execute(StartConfigurationInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            if (input is null)
                throw new ArgumentNullException(nameof(input));

            var outputParameter = new StartConfigurationResult();

            if (!CheckInputParameters(input))
                return outputParameter;

            progress?.Report(1, cancelToken);

            var configInput = input.ConfigInputBuilder.CreateConfigInput();

            if (configInput is null)
                return outputParameter;

            IOrderNumbers orderNumbers = configInput.OrderNumbers;
            // A reset, or a config input without a primary order number, starts from the base
            // type. The base type order number goes into the first and third positions and the
            // second is null. For example, a Reset request whose primary order number is set still
            // starts from the base type alone. configInput.OrderNumbers must be non-null on both
            // paths, since it is read either way.
            if (input.UseCase is ConfigurationUseCase.Reset
                || string.IsNullOrEmpty(configInput.OrderNumbers.PrimaryOrderNumber))
            {
                orderNumbers = new OrderNumbers(configInput.OrderNumbers.BaseTypeOrderNumber, null, configInput.OrderNumbers.BaseTypeOrderNumber);
            }

            outputParameter.Configuration = _configurator.StartConfiguration(orderNumbers, configInput.ConfigContext, configInput.CultureInfo, cancelToken);

            progress?.Report(100, cancelToken);

            return outputParameter;
        }

        private bool CheckInputParameters(StartConfigurationInput input)
        {
            return input.ConfigInputBuilder is not null;
        }
    }
}
