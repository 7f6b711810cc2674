/*
 * Message that hands a newly added article group to whatever code receives it.
 */
using Cyravex.Business.ProductDefinition.Model.Article;

namespace Cyravex.Business.ProductDefinition.Messages;

public class ArticleGroupAddedMessage
{
    public ArticleGroupAddedMessage(ArticleGroup newGroup)
    {
        NewGroup = newGroup;
    }

    public ArticleGroup NewGroup { get; set; }
}
