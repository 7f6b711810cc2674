/*
 * Fetches a configuration for the order numbers, context and culture that the input's builder
 * produces. Execute throws on a null input. It returns an empty result when the builder or the
 * built config input is missing. Otherwise it calls the configurator and stores the answer.
 */
using System;
using System.Threading;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;

namespace Shared.Common.ApplicationServices.General.SS_GetConfiguration
{
    public class GetConfigurationServiceJob : ServiceJobExBase<GetConfigurationInput, GetConfigurationResult>
    {
        private readonly IConfigurator _configurator;

        public GetConfigurationServiceJob(IServiceInfrastructure serviceInfrastructure, IConfigurator configurator)
            : base(serviceInfrastructure)
        {
            _configurator = configurator;
        }

        public override GetConfigurationResult Execute(GetConfigurationInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            if (input is null)
                throw new ArgumentNullException(nameof(input));

            var outputParameter = new GetConfigurationResult();

            // Without a builder nothing is built, so the result comes back with Configuration null
            // and no progress reported.
            if (!CheckInputParameters(input))
                return outputParameter;

            progress?.Report(1, cancelToken);

            var configInput = input.ConfigInputBuilder.CreateConfigInput();

            // A null config input ends the job after progress 1 was already reported, so callers
            // can see 1 without ever seeing 100.
            if (configInput is null)
                return outputParameter;

            outputParameter.Configuration = _configurator.GetConfiguration(configInput.OrderNumbers, configInput.ConfigContext, configInput.CultureInfo, cancelToken);

            progress?.Report(100, cancelToken);

            return outputParameter;
        }

        private bool CheckInputParameters(GetConfigurationInput input)
        {
            return input.ConfigInputBuilder is not null;
        }
    }
}
