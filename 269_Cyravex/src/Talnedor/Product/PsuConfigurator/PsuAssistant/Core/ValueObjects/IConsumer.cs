/*
 * A consumer with a settable current consumption and a list element Option.
 */
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects
{
    public interface IConsumer
    {
        ValueWithUnit CurrentConsumption { get; set; }

        UserSelectionConfiguratorListElement Option { get; set; }
    }
}
