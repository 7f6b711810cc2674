/*
 * Builds an additional product's article text for a rotary-motor axis. It passes the motor's
 * configuration order numbers, the general motor context parameters and the requested order number
 * to the shared extractor.
 */
using Desktop.Motor.UI.Backend.Helpers.interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend.Helpers
{
    public class AdditionalProductDescription : IAdditionalProductDescription
    {
        private readonly IAdditionalProductInfoExtractor _additionalProductInfoExtractor;


        public AdditionalProductDescription(
            IAdditionalProductInfoExtractor additionalProductInfoExtractor
            )
        {
            _additionalProductInfoExtractor = additionalProductInfoExtractor;
        }

        public string GetArticleDescription(IReadOnlyAxis readOnlyAxis, string orderNumber)
        {
            // Unlike the linear variant, this uses GetMotorConfigContextParameters. A null axis
            // yields null context and order numbers instead of an exception.
            var context = readOnlyAxis?.GetMotorConfigContextParameters();

            return _additionalProductInfoExtractor.ExtractInfo(readOnlyAxis?.GetMotor().GetOrderNumbersForConfiguration(),
                orderNumber, context);
           
        }
    }
}
