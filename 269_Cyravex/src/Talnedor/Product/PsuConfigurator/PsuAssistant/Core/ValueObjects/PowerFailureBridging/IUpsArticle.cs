/*
 * An Ups article with number, count and a settable sub selection; its accessories are nested
 * articles of the same type.
 */
using System.Collections.Generic;
namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects.PowerFailureBridging
{
    public interface IUpsArticle
    {
        IEnumerable<IUpsArticle> Accessories { get; }

        string ArticleNumber { get; }

        int Count { get; }

        string SubUserSelection { get; set; }
    }
}
