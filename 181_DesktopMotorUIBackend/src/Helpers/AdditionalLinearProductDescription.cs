/*
 * Builds an additional product's article text for a linear-motor axis. It pairs the motor's
 * configuration order numbers with the linear-motor context parameters and passes both, with the
 * requested order number, to the shared extractor.
 */
using Desktop.Motor.UI.Backend.Helpers.interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend.Helpers
{
    public class AdditionalLinearProductDescription : IAdditionalLinearProductDescription
    {
        private readonly IAdditionalProductInfoExtractor _additionalProductInfoExtractor;


        public AdditionalLinearProductDescription(
            IAdditionalProductInfoExtractor additionalProductInfoExtractor
            )
        {
            _additionalProductInfoExtractor = additionalProductInfoExtractor;
        }

        public string GetArticleDescription(IReadOnlyAxis readOnlyAxis, string orderNumber)
        {
            // If the axis is null, both the context and the order numbers become null here rather
            // than throwing. Handling of those nulls is left to the extractor.
            var context = readOnlyAxis?.GetLinearMotorConfigContextParameters();

            return _additionalProductInfoExtractor.ExtractInfo(readOnlyAxis?.GetMotor().GetOrderNumbersForConfiguration(),
                orderNumber, context);
           
        }
    }
}
