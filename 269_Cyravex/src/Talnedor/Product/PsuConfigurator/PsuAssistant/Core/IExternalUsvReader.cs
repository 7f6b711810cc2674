/*
 * Reads one IUpsArticle through a parameterless GetArticle.
 */
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects.PowerFailureBridging;
namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core
{
    internal interface IExternalUsvReader
    {
        IUpsArticle GetArticle();
    }
}
