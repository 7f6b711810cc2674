/*
 * Links an Article end point, through a named port, to a ConnectorArticle. The association stores
 * the article as its Source, the connector as its Target and the port as a property under the key
 * Port.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Cyravex.Graph;

namespace Cyravex.Business.SelectionTool.Model
{
    public class ArticleConnection : IdentifiableAssociation, IEndToConnectorConnection<Article, string, ConnectorArticle>
    {
        #region Constructor

        public ArticleConnection(Article article, string port, ConnectorArticle connector)
        {
            if (null == article)
            {
                throw new ArgumentNullException("article");
            }

            // An empty port string is rejected too, and it also gets an ArgumentNullException.
            if (string.IsNullOrEmpty(port))
            {
                throw new ArgumentNullException("port");
            }

            if (null == connector)
            {
                throw new ArgumentNullException("connector");
            }

            Connector = connector;
            EndPoint = article;
            Port = port;
        }

    	#endregion Constructor

        #region Properties

        public ConnectorArticle Connector
        {
            // This is a direct cast: a Target that is not a ConnectorArticle throws
            // InvalidCastException, while null is returned as null.
            get { return (ConnectorArticle)Target; }
            private set { Target = value; }
        }

        public Article EndPoint
        {
            get { return (Article) Source; }
            private set { Source = value; }
        }

        public string Port
        {
            get
            {
                // The value is read with as, so a missing or non-string value yields null instead
                // of throwing.
                return this["Port"] as string;
            }
            private set
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new PropertyIsNullException(() => Port);
                }

                this["Port"] = value;
            }
        }

        #endregion
    }
}
