/*
 * Holds rule message counts and the rule type, and derives a text key from the type and an
 * acknowledgement flag from the count.
 */
using Cyravex.ComponentModel;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core.ValueObjects
{
    public class RuleInfoValueObject : NotificationObject
    {
        public int AcknowledgementCount { get; set; }
        public int ExistRuleCount { get; set; }

        /// <summary>
        /// The three known types share one key and null gets a no-warning key. Any other string,
        /// including different letter case, throws when read.
        /// </summary>
        public string ExistRuleText => ExistRuleType switch
        {
            "Warning" or "Info" or "Error" => "MDC.DeviceDetails.Messages",
            null => "MDC.DO.NoWarning",
            _ => throw new ModularDeviceConfiguratorException("No correct RuleType"),
        };

        public string ExistRuleType { get; set; }

        public bool HasAcknowledgement => AcknowledgementCount > 0;
    }
}
