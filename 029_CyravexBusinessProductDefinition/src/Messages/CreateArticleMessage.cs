/*
 * Message asking for an article to be created; the article cannot be changed once the message is
 * built.
 */
using Cyravex.Business.ProductDefinition.Model.Article;

namespace Cyravex.Business.ProductDefinition.Messages;

public class CreateArticleMessage
{
    public CreateArticleMessage(Model.Article.Article article)
    {
        Article = article;
    }

    public Model.Article.Article Article { get; private set; }
}
