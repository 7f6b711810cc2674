/*
 * Runs a single configuration change. Execute copies the input and checks that it carries enough
 * data for a change. Only then does it ask the injected configurator to apply the change, storing
 * the returned configuration in the result. Invalid input gives back a result whose Configuration
 * is left unset, with no progress reported.
 */
using System;
using System.Threading;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;

namespace Shared.Common.ApplicationServices.General.SS_ChangeConfiguration
{
    public class ChangeConfigurationServiceJob : ServiceJobExBase<ChangeConfigurationInput, ChangeConfigurationResult>
    {
        private readonly IConfigurator _configurator;

        public ChangeConfigurationServiceJob(IServiceInfrastructure serviceInfrastructure, IConfigurator configurator)
            : base(serviceInfrastructure)
        {
            _configurator = configurator;
        }

        public override ChangeConfigurationResult Execute(ChangeConfigurationInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            if (input == null)
                throw new ArgumentNullException(nameof(input));

            // All later reads use this clone, not the caller's object.
            var tmpInput = input.Clone();

            var outputParameter = new ChangeConfigurationResult();

            if (CheckInputParameters(tmpInput))
            {
                // Progress goes to 1 before the configurator call and to 100 after it, with no
                // values in between.
                progress?.Report(1, cancelToken);

                outputParameter.Configuration = _configurator.ChangeConfiguration(tmpInput.OrderNumbers, tmpInput.Context, tmpInput.CultureInfo, tmpInput.AffectedOption, tmpInput.ChangedValue, cancelToken);

                progress?.Report(100, cancelToken);
            }

            return outputParameter;
        }

        private bool CheckInputParameters(ChangeConfigurationInput input)
        {
            // A checkbox option is accepted even with a null ChangedValue. Any other render type
            // needs a non-null value, and so does a null AffectedOption, which is rejected below
            // anyway.
            var validChanges = (input.AffectedOption?.RenderType == RenderTypes.Checkbox) ||
                               input.ChangedValue != null;

            return (input.Context != null && input.OrderNumbers != null && input.AffectedOption != null) && validChanges;
        }
    }
}
