using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Cyravex.Business.Messages;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.Messages
{
    /// <summary>
    /// Announces one or more removed articles.
    /// </summary>
    [DebuggerDisplay("Article={" + nameof(Article) + "}")]
    public class ArticleRemovedMessage : IdentifiableRemovedMessage
    {
        public ArticleRemovedMessage(object sender, Article article) : base(sender, article)
        {
        }

        public ArticleRemovedMessage(object sender, IEnumerable<Article> articles) : base(sender, articles)
        {
        }

        /// <summary>
        ///     The article where
        ///     <see cref="IdentifiableRemovedMessage.Identifiables" /> return the
        ///     article as first element. To be aware of multiple sender if
        ///     <see cref="IdentifiableRemovedMessage.Identifiables" /> will contains multiple items.
        /// </summary>
        public Article Article => Identifiables.First() as Article;
    }
}
