/*
 * Looks up an additional product's article text. The configurator is asked for a configuration of
 * the given order numbers and context in the current culture. The text is then taken from the
 * first secondary order number that equals the normalized requested order number. The result is
 * null when there is no configurator, no configuration or no match.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Globalization;
using static Shared.Common.DomainModel.Commons.Formatting;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Desktop.Motor.UI.Backend.Helpers.interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Siemens.Sizer.Logging.Interfaces;
using static Desktop.Motor.UI.Backend.Helpers.MotorOrderListHelperCommonFunctions;

namespace Desktop.Motor.UI.Backend.Helpers
{
    public class AdditionalProductInfoExtractor : IAdditionalProductInfoExtractor
    {
        private readonly ISizerGlobalization _globalization;
        private readonly Siemens.Sizer.Logging.Interfaces.ISizerLogger _logger;
        private readonly IConfigurator _configurator;
        private readonly IFeatureToggleState _featureToggleState;

        public AdditionalProductInfoExtractor(ISizerGlobalization globalization, ISizerLogging logger, IConfigurator configurator, IFeatureToggleState featureToggleState)
        {
            _globalization = globalization;
            _logger = logger?.GetLogger("AdditionalProductDescription");
            _configurator = configurator;
            _featureToggleState = featureToggleState;
        }

        public string ExtractInfo(IOrderNumbers orderNumbers, string orderNumber, Dictionary<string, object> ctx)
        {
            IConfiguration configuration;
            // The token source exists only for this synchronous call and is never cancelled; it is
            // disposed as soon as the configuration returns.
            using (var tokenSource = new CancellationTokenSource())
            {
                configuration =
                    _configurator?.GetConfiguration(orderNumbers, new ConfigContext(ctx), _globalization.GetCurrentCulture(), tokenSource.Token);
            }

            // The requested number is reduced to its short-options form and stripped of hyphens so
            // it can be matched to configured secondary numbers. The match uses exact,
            // case-sensitive string equality.
            var orderNumberCasted = new OrderNumberOperations(orderNumber);
            var orderNumberAdditional = orderNumberCasted.GetOrderNumberWithShortOptionsAsString();
            orderNumberAdditional = ArticleWithQuantity.RemoveHyphens(orderNumberAdditional);

            // If several secondary entries share the number, the first one's ArticleText wins.
            var text = configuration?.OrderNumbers?.SecondaryOrderNumbers
                .FirstOrDefault(o => o.OrderNumber.Equals(orderNumberAdditional))?.ArticleText;

            if (_featureToggleState?.EnableArticleTextLogging ?? false)
            {
                // The log line shows the order number as the caller passed it, not the normalized
                // form used for matching.
                LogIfNeeded(_logger, $"ArticleText - Additional product ({orderNumber}) (ConfigEngine) - {text}");
            }

            return text;
        }
    }
}
