using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Cyravex.Business.Messages;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.Messages
{
    /// <summary>
    /// Announces one or more selected articles.
    /// </summary>
    [DebuggerDisplay("Article={" + nameof(Article) + "}")]
    public class ArticleSelectedMessage : IdentifiableSelectedMessage
    {
        public ArticleSelectedMessage(object sender, Article article) : base(sender, article)
        {
        }

        public ArticleSelectedMessage(object sender, IEnumerable<Article> articles) : base(sender, articles)
        {
        }

        /// <summary>
        ///     The article where
        ///     <see cref="IdentifiableSelectedMessage.Identifiables" /> return the
        ///     article as first element. To be aware of multiple sender if
        ///     <see cref="IdentifiableSelectedMessage.Identifiables" /> will contains multiple items.
        /// </summary>
        public Article Article => Identifiables.First() as Article;
        /// <summary>
        /// Items that are not articles are skipped.
        /// </summary>
        public IEnumerable<Article> Articles => Identifiables.OfType<Article>();
    }
}
