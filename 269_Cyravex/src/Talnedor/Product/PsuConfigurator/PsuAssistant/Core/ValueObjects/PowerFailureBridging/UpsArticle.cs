/*
 * One UPS article with a quantity defaulting to 1, an initially empty accessory list and a sub
 * user selection.
 */
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects.PowerFailureBridging;

internal class UpsArticle : IUpsArticle
{
    public string ArticleNumber { get; set; }

    public int Count { get; set; } = 1;

    public IEnumerable<IUpsArticle> Accessories { get; set; } = new List<IUpsArticle>();

    public string SubUserSelection { get; set; }
}
