using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Cyravex.Business.Messages;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.Messages
{
    /// <summary>
    /// Announces one or more created articles.
    /// </summary>
    [DebuggerDisplay("Article={" + nameof(Article) + "}")]
    public class ArticleCreatedMessage : IdentifiableCreatedMessage
    {
        public ArticleCreatedMessage(object sender, Article article) : base(sender, article)
        {
        }

        public ArticleCreatedMessage(object sender, IEnumerable<Article> articles) : base(sender, articles)
        {
        }

        /// <summary>
        ///     The article where
        ///     <see cref="IdentifiableCreatedMessage.Identifiables" /> return the
        ///     article as first element. To be aware of multiple sender if
        ///     <see cref="IdentifiableCreatedMessage.Identifiables" /> will contains multiple items
        /// </summary>
        public Article Article => Identifiables.First() as Article;
    }
}
