/*
 * A creation message for one article, built on the identifiable-created base. Its debugger view
 * shows the whole Identifiables list rather than a single article.
 */
using System.Diagnostics;
using Cyravex.Business.Messages;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.Messages
{
    [DebuggerDisplay("Article={" + nameof(Identifiables) + "}")]
    public class CreateArticleToArticleContainerMessage : IdentifiableCreatedMessage
    {
        public CreateArticleToArticleContainerMessage(object sender, Article article) : base(sender, article)
        {
        }
    }
}
