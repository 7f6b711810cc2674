/*
 * A selectivity module: article number, an optional-string Option, OutputCurrent and
 * OutputCurrentPreChannel, and a settable OutputsCount held as a ValueWithUnit.
 */
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects
{
    public interface ISelectivityModule
    {
        string ArticleNumber { get; }

        UserSelectionConfiguratorOptionalString Option { get; set; }

        ValueWithUnit OutputCurrent { get; }

        ValueWithUnit OutputCurrentPreChannel { get; }

        ValueWithUnit OutputsCount { get; set; }
    }
}
