using System;
using System.Runtime.Serialization;

namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// An article that connects other articles at their ports (target of an <see cref="ArticleConnection"/>).
    /// </summary>
    [Serializable]
    public class ConnectorArticle : Article
    {
        public ConnectorArticle(string mlfb)
            : base(mlfb)
        {
            Type = nameof(ConnectorArticle);
        }

        protected ConnectorArticle(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override object Clone()
        {
            var clone = SolutionFactory.CreateConnectorArticle(Mlfb);
            CopyPropertiesTo(clone);
            return clone;
        }
    }
}
