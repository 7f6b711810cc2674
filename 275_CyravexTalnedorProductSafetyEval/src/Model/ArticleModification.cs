/*
 * Carries one article change as the article data, an action and notification text.
 */
using System;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

public class ArticleModification
{
    public ArticleUpdate? Article { get; set; }

    public string? Action { get; set; }

    public string? Notifications { get; set; }
}
