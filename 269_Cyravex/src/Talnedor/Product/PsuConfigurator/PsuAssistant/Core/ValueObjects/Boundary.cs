/*
 * Four boundary kinds; Open is the default value.
 */
namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects
{
    public enum Boundary
    {
        Open,
        Closed,
        RightOpen,
        LeftOpen
    }
}
